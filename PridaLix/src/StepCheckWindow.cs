/*
 * Shows the result of a step file check as rows in a list view, and uses the caller's flags to set
 * the dialog's layout, captions and button states. The constructor only stores its arguments.
 * stepCheckWindow_Load does the work when the form first shows: it counts warnings and errors in
 * the record list to decide whether Start is enabled at once, enabled only after the
 * ignore-warnings box is ticked, or blocked. In save mode a file name box sits above the list,
 * btnSelFile fills it, and btnStart_Click checks it before closing. The click handlers set
 * m_bStart and m_bYesNo, which FormClosing reads to pick the DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace PridaLix
{
    public partial class stepCheckWindow : Form
    {
        /// <summary>
        /// Only btnStart_Click sets this to true, and only after its save-path checks pass.
        /// btnCancel_Click sets it back to false.
        /// </summary>
        public bool m_bStart = false;

        private bool m_bFromStart = false;
        /// <summary>
        /// When true, the file name controls are shown, and btnStart_Click checks the typed path
        /// before accepting.
        /// </summary>
        private bool m_bFromSave;
        /// <summary>
        /// 1 and 2 select the edited-file and save-as captions, which use yes/no texts. Any other
        /// value gives the plain save caption.
        /// </summary>
        private byte m_btEditSave;
        private bool m_bShowButton;

        private bool m_readFlg = false;
        private bool m_checkFlg = false;

        /// <summary>
        /// Holds the path last picked in the save dialog. btnStart_Click skips its own overwrite
        /// question when the typed path still equals it.
        /// </summary>
        private string strExistFile = "";
        public string strNewPath;

        private List<st_ErrorRcr> m_errMsg = new List<st_ErrorRcr>();
        /// <summary>
        /// Records that one of the two buttons closed the dialog. FormClosing uses it to tell a
        /// button close from a title-bar close.
        /// </summary>
        private bool m_bYesNo = false;

        /// <summary>
        /// Stores the arguments only; nothing is shown until Load runs. The list is kept by
        /// reference, so Load lists whatever it holds when the form opens.
        /// </summary>
        public stepCheckWindow(bool bFromStart, bool bShowButtonFlag, bool bReadFlag, bool bCheckFlag, List<st_ErrorRcr> errMsg, bool bFromSave, byte btSaveType, string strFilePathName)
        {
            InitializeComponent();
            m_bFromStart = bFromStart;
            m_bShowButton = bShowButtonFlag;
            m_readFlg = bReadFlag;
            m_checkFlg = bCheckFlag;
            m_errMsg = errMsg;
            m_bFromSave = bFromSave;
            m_btEditSave = btSaveType;
            strNewPath = strFilePathName;
        }

        /// <summary>
        /// Builds the whole view once, in this order: captions, optional save-mode layout, list
        /// rows, then the button states worked out from the rows.
        /// </summary>
        private void stepCheckWindow_Load(object sender, EventArgs e)
        {
            //语言修改
            Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepCheckRuselt);
            //窗体大小控制
            Size size = this.Size;
            // Without buttons the form shrinks by the button group's height, so the list fills the
            // form with no empty band below it.
            if (!m_bShowButton)
            {
                size.Height = size.Height - gpbButtonArea.Size.Height;
                Size = size;
            }

            //下一级的窗口标题
            btnCancel.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Cancel);

            // In save mode the file name row and the label are shown at the top, using captions
            // from the mode in m_btEditSave.
            if (m_bFromSave)
            {
                if (m_btEditSave == 1)//直接编辑修改
                {
                    Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepFileHasEdited); //修改编辑
                    btnCancel.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_BrcdCurtNo);//"否",

                }
                else if (m_btEditSave == 2)//另存为 
                {
                    Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyHit); //修改编辑
                    btnCancel.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_BrcdCurtNo);//"否",
                    
                }
                else
                {
                    Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SaveFile); //保存文件
                    
                }
                label_SaveFileName.Visible = true;
                itxtFileName.Visible = true;
                label_StepCheckRst.Visible = true;
                btnSelFile.Visible = true;

                label_SaveFileName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepFileName);// "工步文件名";
                label_StepCheckRst.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepCheckRuselt);//  "工步检查结果";
                itxtFileName.Text = strNewPath;

                // Shrinks the list by 50 pixels and moves it down 50, keeping its bottom edge in
                // place and leaving room above it for the file name box and label.
                size = listStepCheck.Size;
                Size grpsize = listStepCheck.Size;
                size.Height = grpsize.Height - 50;
                listStepCheck.Size = size;
                listStepCheck.Location = new System.Drawing.Point(listStepCheck.Location.X, listStepCheck.Location.Y + 50);
            }
            //重设 工步显示
            listStepCheck.Columns[0].Text = "";
            listStepCheck.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_HitInfo);
            listStepCheck.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RowNo);
            listStepCheck.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ColNo);
            listStepCheck.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Desc);

            // BeginUpdate holds off repainting until EndUpdate, so the list draws once after all
            // rows are added.
            listStepCheck.BeginUpdate();

            listStepCheck.Items.Clear();

            // Every listing starts with a "check started" hint row and ends with a "check ended"
            // hint row, wrapped around the records.
            ListViewItem listViewItem = listStepCheck.Items.Add("");
            listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.Include_Log_HIT));
            listViewItem.SubItems.Add("");
            listViewItem.SubItems.Add("");
            listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_StarStepCheck));

            // bNoError turns false on the first record of any kind. bHaveError turns true only for
            // a record whose type is not 2. A failed read of the step info sets both as an error
            // does. Together they choose the button states below.
            bool bNoError = true;
            bool bHaveError = false;

            if (m_readFlg)
            {
                foreach (st_ErrorRcr errMsg in m_errMsg)
                {
                    listViewItem = listStepCheck.Items.Add("");
                    // Type 2 is listed as a warning. Every other type counts as an error, and
                    // errors later block forcing a start.
                    if (errMsg.strErrType == 2)
                    {
                        listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.Include_Log_WARN));
                    }
                    else
                    {
                        bHaveError = true;
                        listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_Error));
                    }
                    bNoError = false;
                    listViewItem.SubItems.Add(errMsg.strStepRow.ToString());//工步行
                    listViewItem.SubItems.Add(errMsg.strStepCol.ToString());//工步列
                    listViewItem.SubItems.Add(errMsg.strError);
                }

                // The result row's caption and description both follow m_checkFlg, giving
                // pass-and-testing texts or converted-and-failed texts.
                listViewItem = listStepCheck.Items.Add("");
                //工步检查通过 : 工步文件转换完成
                listViewItem.SubItems.Add(multLangMng.GetLangStr(m_checkFlg == true ? EnumLangID.BuildTest_StepCheckOk : EnumLangID.BuildTest_StepFileRst));
                listViewItem.SubItems.Add("");
                listViewItem.SubItems.Add("");
                //工步检查结束，下位机测试中。。。 : 工步检查失败
                listViewItem.SubItems.Add(multLangMng.GetLangStr(m_checkFlg == true ? EnumLangID.BuildTest_StepCheckEnd : EnumLangID.BuildTest_StepCheckFail)); 
            }
            else//获取工步信息错误，工步检查结果
            {
                // When the step info could not be read, an error row comes first, and any records
                // follow it with the same warning/error sorting.
                listViewItem = listStepCheck.Items.Add("");
                listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_Error));
                listViewItem.SubItems.Add("");
                listViewItem.SubItems.Add("");
                listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_GetStepInfoFail));
                bNoError = false;
                bHaveError = true;
                
                foreach (st_ErrorRcr errMsg in m_errMsg)
                {
                    listViewItem = listStepCheck.Items.Add("");
                    if (errMsg.strErrType == 2)
                    {
                        listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.Include_Log_WARN));
                    }
                    else
                    {
                        bHaveError = true;
                        listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_Error));
                    }
                    bNoError = false;
                    listViewItem.SubItems.Add(errMsg.strStepRow.ToString());//工步行
                    listViewItem.SubItems.Add(errMsg.strStepCol.ToString());//工步列
                    listViewItem.SubItems.Add(errMsg.strError);//错误信息
                }
            }

            // The closing hint row is added in both branches.
            listViewItem = listStepCheck.Items.Add("");
            listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.Include_Log_HIT));
            listViewItem.SubItems.Add("");
            listViewItem.SubItems.Add("");
            listViewItem.SubItems.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_StepCheckEnd));

            listStepCheck.EndUpdate();
            checkboxNoWarning.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_NoWarning);
            //启动试验
            if (bNoError == true)
            {
                // Example: an empty record list leaves bNoError true, so Start is enabled straight
                // away. The ignore-warnings box is shown but disabled, since there is nothing to
                // ignore.
                btnStart.Visible = true;
                btnCancel.Visible = true;
                checkboxNoWarning.Visible = true;
                checkboxNoWarning.Enabled = false;
                btnStart.Enabled = true;
                if (m_bFromStart)
                {
                    btnStart.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Start);
                }
                else if (m_btEditSave == 1 || m_btEditSave == 2)
                {
                    btnStart.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_BrcdCurtYes);//, "是";

                }
                else
                {
                    btnStart.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OK);
                }

            }
            else
            {
                // With records present and buttons wanted, Start starts disabled.
                if (m_bShowButton)
                {
                    // Example: one record of type 2 leaves bHaveError false, so the box is enabled
                    // and ticking it enables Start. Any record of another type disables the box,
                    // so Start can never be enabled.
                    btnStart.Visible = true;
                    btnCancel.Visible = true;
                    checkboxNoWarning.Visible = true;
                    btnStart.Enabled = false;

                    //如果有硬件错误则不允许强制启动
                    if (bHaveError)
                    {
                        checkboxNoWarning.Enabled = false;
                    }
                    else
                    {
                        checkboxNoWarning.Enabled = true;
                    }
                    if (m_bFromStart)
                    {
                        btnStart.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Start);
                    }
                    else if (m_btEditSave == 1 || m_btEditSave == 2)
                    {
                        btnStart.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_BrcdCurtYes);//, "是";

                    }
                    else
                    {
                        btnStart.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OK);
                    }

                }
                else
                {
                    // Without the button area, records leave the dialog read-only, with no buttons
                    // at all.
                    checkboxNoWarning.Visible = false;
                    btnStart.Visible = false;
                    btnCancel.Visible = false;
                }
            }


        }

        
        /// <summary>
        /// Cancelling the change and putting the current width back locks every column at its
        /// designed width, including the zero-width first column.
        /// </summary>
        private void listStepCheck_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = this.listStepCheck.Columns[e.ColumnIndex].Width;
        }

        /// <summary>
        /// Outside save mode this accepts at once. In save mode the typed path must end in ".njob"
        /// before anything else is checked, and any failed check returns with the dialog left open.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (m_bFromSave)
            {
                strNewPath = itxtFileName.Text;
                // EndsWith here compares with case, so a name ending in ".NJOB" is rejected.
                if (!strNewPath.EndsWith(".njob"))
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileFormatError));
                    return;
                }

                if (File.Exists(strNewPath))
                {
                    // Asks before overwriting only when the path differs from the one picked in
                    // the save dialog. Answering No returns and keeps the dialog open.
                    if (strExistFile != strNewPath && MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SaveReWriteCurrStep) + "\n" + strNewPath, "", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }

                }
                else
                {
                    if (!strNewPath.EndsWith(".njob"))
                    {

                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileFormatError), multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Example: "D:\tests\a.njob" gives the folder "D:\tests", which must exist. A
                    // bare "a.njob" has no backslash or slash, so nPOS is -1, the folder is "",
                    // and the path is refused.
                    int nPOS = strNewPath.LastIndexOfAny(new[] { '\\', '/' });
                    string macFilePath = nPOS < 0 ? "" : strNewPath.Substring(0, nPOS);
                    if ("" == macFilePath || !Directory.Exists(macFilePath))
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_SetPath) + macFilePath, multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }

            // Marks the close as a button press before closing through DialogResult, so
            // FormClosing returns OK.
            m_bYesNo = true;
            m_bStart = true;
            DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// Also counts as a button press, so FormClosing returns OK. The caller tells the two
        /// buttons apart by m_bStart alone.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_bYesNo = true;
            m_bStart = false;
            DialogResult = DialogResult.OK;
        }

        private void stepCheckWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // In edit and save-as modes, a close that came from neither button (m_bYesNo still
            // false) returns Cancel. Every other close returns OK.
            if (m_bFromSave)//编辑后未修改保存任然循环提示框
            {
                if (m_btEditSave == 1 || m_btEditSave == 2)
                {
                    if (!m_bYesNo)
                    {
                        DialogResult = DialogResult.Cancel;
                        return; 
                    }
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Start follows the box exactly, so unticking it disables Start again. Load enables the
        /// box only when all records are warnings.
        /// </summary>
        private void checkboxNoWarning_CheckedChanged(object sender, EventArgs e)
        {
            if (checkboxNoWarning.Checked)
            {
                btnStart.Enabled = true;
            }
            else
            {
                btnStart.Enabled = false;
            }
        
        
        }

        /// <summary>
        /// Seeds the dialog from strNewPath. A value not ending in ".njob" is taken as a folder.
        /// Otherwise the path is split into folder and file name.
        /// </summary>
        private void btnSelFile_Click(object sender, EventArgs e)
        {

             SaveFileDialog saveDialog = new SaveFileDialog();
             string str = multLangMng.GetLangStr(EnumLangID.BuildTest_StepFileName);
             saveDialog.Title = str;
            //选择当前文件夹
             if (!strNewPath.Equals(""))
             {
                 if (!strNewPath.EndsWith(".njob"))
                 {
                     saveDialog.InitialDirectory = strNewPath;
                 }
                 else
                 {
                     // Example: "D:\t\a.njob" sets FileName to "a.njob" and both InitialDirectory
                     // and strNewPath to "D:\t". The text box keeps the full path, and
                     // btnStart_Click reads its path from there.
                     int nPOS = strNewPath.LastIndexOfAny(new[] { '\\', '/' });
                     string strShowFileName = strNewPath;
                     strShowFileName = strShowFileName.Substring(nPOS + 1);
                     if (nPOS >= 0)
                     {
                         strNewPath = strNewPath.Substring(0
                             , nPOS);
                         saveDialog.InitialDirectory = strNewPath;
                     }
                     saveDialog.FileName = strShowFileName;
                 }

             }

             string strFilter = multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
             strFilter = strFilter + " BTS9系列(*.njob)|*.njob|";
             strFilter = strFilter + multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
             strFilter = strFilter + " arbin格式(*.sdu)|*.sdu|";
             strFilter = strFilter + multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
             strFilter = strFilter + " maccor格式(*.000)|*.000|";
             strFilter = strFilter + @"|";
             saveDialog.Filter = strFilter;

             if (saveDialog.ShowDialog() != DialogResult.OK)
             {
                 return;
             }

             // Cancelling the save dialog leaves the text box and strExistFile unchanged. A picked
             // path goes into both.
             string path = saveDialog.FileName;
             itxtFileName.Text = path;
             strExistFile = path;


        }




    }

}
