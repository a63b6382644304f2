using System.Runtime.CompilerServices;

// The tests reach the internal step-plan, channel and device types.
[assembly: InternalsVisibleTo("PridaLix.Tests")]
