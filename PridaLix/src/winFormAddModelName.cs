/*
 * Lets the user pick a name from a caller-supplied list or type a new one in an editable
 * drop-down. Results come back through public fields. On OK, strMName gets the box text and
 * m_bUpdateModel is set if that text is already in the original list.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winFormAddModelName : Form
    {
        /// <summary>
        /// Set true only by the OK button when the name matches the list, and never reset, so it
        /// stays false for a new name.
        /// </summary>
        public bool m_bUpdateModel;
        public string strMName = "";
        List<string> m_vcStrModelName = new List<string>();
        public winFormAddModelName(List<string> rtDataModelName, ref string strModelName)
        {
            InitializeComponent();
            strMName = strModelName;
            // Keeps the caller's list reference. The OK check compares against this list, not the
            // drop-down items, which may include typed text.
            m_vcStrModelName = rtDataModelName;
            updateModelName();
        }

        private void updateModelName()
        {
            //更新当前型号名称
            cbxModelName.Items.Clear();
            for (int i = 0; i < m_vcStrModelName.Count(); i++)
            {
                cbxModelName.Items.Add(m_vcStrModelName[i]);
            }

        }
        private void winFromAddModelName_Load(object sender, EventArgs e)
        {
            this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DataModelManager);
            stxtModelName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DataModelName);
            btnSelOk.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtnOk);
        }

        private void comboBox_SetVarUnit_Learve(object sender, EventArgs e)
        {
            bool bAdd = false;
            string strItem = cbxModelName.Text.Trim();
            // Blank or whitespace-only text is ignored, and only the trimmed text is matched or
            // added.
            if (strItem.Equals("")) return;
            for (int i = 0; i < cbxModelName.Items.Count; i++)
            {
                if (cbxModelName.Items[i].ToString() == strItem)
                {
                    bAdd = true;
                    break;
                }
            }
            if (!bAdd)
            {
                cbxModelName.Items.Add(strItem);  //无重复添加

            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            string tagetName = "";
            // Untrimmed text, compared case-sensitively. With list {A, B}, typing B sets the flag,
            // but b or "B " does not.
            strMName = cbxModelName.Text;
            bool b = false;
            for (int i = 0; i < m_vcStrModelName.Count(); i++)
            {
                tagetName = m_vcStrModelName[i];
                if (strMName.Equals(tagetName))
                {
                    b = true;
                    break;
                }
            }
            if (b)
            {
                m_bUpdateModel = true;
            }
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = DialogResult.OK;
        }
    }
}
