using System.Runtime.CompilerServices;

// The tests and the host stand-in (stubs/host) reach the internal step-plan, channel and device types.
[assembly: InternalsVisibleTo("PridaLix.Tests")]
[assembly: InternalsVisibleTo("BtsClientHost")]
