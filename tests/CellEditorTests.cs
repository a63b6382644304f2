using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace PridaLix.Tests
{
    // A cell editor shown by a click on the step list, under Mono, where the list draws its rows in
    // a child window of its own (its item_control): the editor's X window is stacked above that one.
    public partial class MainWindowTests
    {
        [DllImport("libX11")]
        static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")]
        static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [Fact]
        public void StepNameEditorShownOnTopOfTheList()
        {
            Start();
            Click(0, 2);
            Application.DoEvents();
            IntPtr display = XOpenDisplay(IntPtr.Zero), root, parent, children;
            int count;
            // XQueryTree lists the list's child windows bottom to top; each control's client window
            // sits in one of them.
            XQueryTree(display, list.Handle, out root, out parent, out children, out count);
            var stack = new List<IntPtr>();
            for (int i = 0; i < count; i++)
            {
                stack.Add(Marshal.ReadIntPtr(children, i * IntPtr.Size));
            }
            Func<Control, int> level = c =>
            {
                XQueryTree(display, c.Handle, out root, out parent, out children, out count);
                return stack.IndexOf(parent);
            };
            Control items = (Control)typeof(ListView).GetField("item_control", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            Assert.True(level((Control)Field("cbxStepName")) > level(items));
            win.Dispose();
        }
    }
}
