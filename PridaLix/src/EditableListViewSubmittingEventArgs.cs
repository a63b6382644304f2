/*
 * Event data that pairs a located ListViewCell with the text value submitted for it.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public class EditableListViewSubmittingEventArgs : EventArgs
    {
        public ListViewCell Cell { get; set; }
        public string Value { get; set; }
    }
}
