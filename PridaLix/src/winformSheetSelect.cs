/*
 * Builds a fixed-size dialog in code from the given names. OK, Enter or a double-click copies the
 * selected name into strSheetName and, when the dialog is shown modally, closes it with
 * DialogResult.OK. Cancel or Escape closes it with Cancel and leaves strSheetName empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// Lets the user pick one worksheet of a workbook that holds several (winFormAddSIMLoad);
    /// the choice comes back in strSheetName.
    /// </summary>
    public class winformSheetSelect : Form
    {
        /// <summary>
        /// Stays "" unless OK ran with a row selected.
        /// </summary>
        public string strSheetName = "";
        private ListBox listBox_Sheet;
        private Button button_OK;
        private Button button_Cancel;

        public winformSheetSelect(List<string> sheetNameList)
        {
            listBox_Sheet = new ListBox();
            button_OK = new Button();
            button_Cancel = new Button();
            listBox_Sheet.SetBounds(12, 12, 260, 160);
            listBox_Sheet.Items.AddRange(sheetNameList.ToArray());
            // Preselecting the first name lets Enter confirm at once; an empty list leaves nothing
            // selected.
            if (listBox_Sheet.Items.Count > 0)
            {
                listBox_Sheet.SelectedIndex = 0;
            }
            // Double-clicking a row confirms it through the same path as OK.
            listBox_Sheet.DoubleClick += button_OK_Click;
            button_OK.SetBounds(116, 182, 75, 25);
            button_OK.Text = "OK";
            button_OK.Click += button_OK_Click;
            button_Cancel.SetBounds(197, 182, 75, 25);
            button_Cancel.Text = "Cancel";
            // Cancel needs no handler, because its DialogResult closes a modal dialog.
            button_Cancel.DialogResult = DialogResult.Cancel;
            ClientSize = new System.Drawing.Size(284, 219);
            Controls.Add(listBox_Sheet);
            Controls.Add(button_OK);
            Controls.Add(button_Cancel);
            AcceptButton = button_OK;
            CancelButton = button_Cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Sheet";
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // With nothing selected, as on an empty list, the dialog stays open and strSheetName
            // keeps its value.
            if (listBox_Sheet.SelectedItem == null)
            {
                return;
            }
            strSheetName = listBox_Sheet.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }
    }
}
