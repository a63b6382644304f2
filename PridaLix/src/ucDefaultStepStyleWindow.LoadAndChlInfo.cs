/*
 * Sets up the step-style user control when it loads, sizes it and the host main form for the
 * chosen step style, and in channel-info mode (m_mode 3) moves controls and fills a read-only
 * channel information list. The load handler runs in a fixed order: it reads the print-parameter
 * state, loads record data, initialises the window and combo box, loads the saved project,
 * step-file and password settings, and applies list widths and control texts. Only after that does
 * it apply the mode-specific layout and draw the lists. State is shared with mainForm through
 * m_btStepStyle, m_mode, m_eShowMode, m_bReadOnly and the form's size. The language and
 * print-parameter switch methods at the end repeat part of the load sequence to refresh texts and
 * redraw the step list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using OfficeOpenXml;
using OfficeOpenXml.Style;


namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Runs once when the control loads; later steps read values set by earlier ones, so keep
        /// the order of calls when changing it.
        /// </summary>
        private void ucDefaultStepStyleWindow_Load(object sender, EventArgs e)
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            // Empties the dictionary before the print parameters are read again, so entries from
            // an earlier load do not carry over.
            dictSIMDatas.Clear();

            // The print-parameter state comes from mainForm and must be read before the list
            // widths and texts are built below.
            getPrtParamOnShow(mainForm.m_dwPrtParamState);

            AddDefaultRecordFileData();
            windowsStartInit();

            // Rebuilds the build-style combo box. Index 0 is the standard set and index 1 is the
            // SIP set, and the selection made just below depends on that order.
            this.cmbBulidStyle.Items.Clear();
            this.cmbBulidStyle.Items.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_STDSet));
            this.cmbBulidStyle.Items.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_SIPSet));

            // Remaps the stored step style. 0 becomes UI mode 1 and style 1 with index 0 selected,
            // and 2 becomes UI mode 0 and style 0 with index 1 selected. Any other value leaves
            // m_btModeUI and the combo box selection as they were.
            if (0 == mainForm.m_btStepStyle)
            {
                m_btModeUI = 1;
                mainForm.m_btStepStyle = 1;
                cmbBulidStyle.SelectedIndex = 0;
            }
            else if (2 == mainForm.m_btStepStyle)
            {
                m_btModeUI = 0;
                mainForm.m_btStepStyle = 0;
                cmbBulidStyle.SelectedIndex = 1;
            }

            // The config file defTypeConf.ini sits in the application's start-up folder.
            m_strFilePath = Application.StartupPath;
            m_strFilePath += "\\defTypeConf.ini";

            autoLoadProjectInfo(); // when start, load the config of latest time

            autoLoadStepFileHistory(""); // when start, load the config of latest time
            autoLoadCheckPWDInfo();

            ChangeListDftStyleStepCfgWidth();

            dftStyleWindowCtrlsInit();

            // Clears the row-control list so rows from a previous load are not kept.
            m_vcRowCtrl.Clear();
            Size tsz = this.Size;
            this.Size = tsz;

            // Captures the default background colours and the column count before anything
            // recolours them; the captured dialog colour is applied to the group boxes further
            // down.
            m_defDlgBackColor = this.BackColor;
            m_nColCnt = this.listDftStyleStepCfg.Columns.Count;
            m_defRowBackColor = this.listDftStyleStepCfg.BackColor;

            //chl info mode
            if (2 == mainForm.m_btStepStyle)
            {
                this.btnSetEnbleButtonS(true);
                showCurrSelectPrtParam();
            }
            else
            {
                this.btnSetEnbleButtonS(false);
            }
            // Hidden here first; in channel-info mode with the BTSDA show mode, moveChlInfoCtrls
            // below makes it visible again, so this line must stay before that call.
            cmbMove.Visible = false;

            // Records the main form size so the non-channel-info branch can put it back unchanged.
            System.Drawing.Size main_sz = mainForm.Size;
            // Mode 3 is the channel-info layout. Controls are moved, and the info list is drawn
            // from empty step, slave and aux data, so the slave and aux sections add no rows.
            if (3 == mainForm.m_mode)
            {
                moveChlInfoCtrls();

                StepInfoTS vcStepInfoS = new StepInfoTS(0);

                List<tsSlaveMap> vcAss = new List<tsSlaveMap>();
                List<AuxBindSt> vcAuxBind = new List<AuxBindSt>();

                INCBindInfo vcINCBind = new INCBindInfo();

                listDftStyleChlInfoCfg_DrawAllItems(vcStepInfoS, vcAss, vcAuxBind, vcINCBind);
            }
            else
            {
                // Restores the size captured above, undoing any resizing done by the
                // initialisation calls.
                mainForm.Size = main_sz;
                if (2 == mainForm.m_btStepStyle)
                {
                    this.btnSetEnbleButtonS(true);
                }
                else
                {
                    this.btnSetEnbleButtonS(false);
                }

                // Outside mode 3 the channel info list is not shown at all.
                listDftStyleChlInfo.Visible = false;
            }

            // Mode 4 switches the control into step-reset state with an empty reset list and
            // without clear-all.
            if (4 == mainForm.m_mode)
            {
                m_bResetStep = true;
                m_vRest.Clear();
                m_bClearAll = false;
            }

            // Attaching the file tab to the tab control shows it, and setting the DBC tab's parent
            // to null removes that tab from view.
            tabPageFile.Parent = tabControlFile;
            tabPageDBC.Parent = null;

            m_bStepFileListMode = true;
            btnBindStepFile.Visible = false;

            m_bCurIsSession = false;

            gpbMainChlCondCfg.Visible = true;
            tabMainPage.BackColor = m_defDlgBackColor;
            gpbMainChlCondCfg.BackColor = m_defDlgBackColor;
            gpbRecordPrm.BackColor = m_defDlgBackColor;
            gpbTemp.Visible = true;
            gpbTemp.BackColor = m_defDlgBackColor;

            // Mode 2 lets the user type a start step index and relabels its caption as the
            // step-jump text; the rate check boxes stay disabled.
            if (2 == mainForm.m_mode)
            {
                this.btnSetEnbleButtonS(false);
                itxtStartStepIdx.Enabled = true;
                stxtStartStepIdx.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepJump);
            }

            //defStyleWindow
            listDftStyleStepTCfg_DrawAllItems();

            // Appends four zero layer IDs to mvcStackLayerID.
            for (int i = 0; i < 4; i++)
            {
                mvcStackLayerID.Add(0);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////
        //           Others
        ////////////////////////////////////////////////////////////////////////////////////////////////
        private void initStepStyle(byte btStyle)
        {
            // Style 0 keeps gpbParam visible to the right of the step list. Any other style is the
            // simple layout, which hides gpbParam and gives its width to the list instead.
            if (0 == btStyle)
            {                
                int n_width = 1500;
                int list_col_width = 1080;

                // Channel-info mode and BTSDA show mode use a narrower window; the list width
                // stays the same in both cases.
                if ((3 == mainForm.m_mode) || (EnumShowMode.eShowMode_BTSDA == mainForm.m_eShowMode))
                {
                    n_width = 1320;
                    list_col_width = 1080;
                }


                Rectangle list_st_bounds = this.listDftStyleStepCfg.Bounds;
                // Only the width changes here; position and height are kept.
                this.listDftStyleStepCfg.Bounds = new Rectangle(
                    list_st_bounds.X,
                    list_st_bounds.Y,
                    list_col_width,
                    this.listDftStyleStepCfg.Bounds.Height);



                gpbParam.Visible = true;

                Rectangle list_ch_bounds = this.listDftStyleChlInfo.Bounds;
                // Gives the channel info list the same width as the step list so the two line up.
                this.listDftStyleChlInfo.Bounds = new Rectangle( 
                    list_ch_bounds.X,
                    list_ch_bounds.Y,
                    this.listDftStyleStepCfg.Bounds.Width,
                    list_ch_bounds.Height);


                //left
                this.gpbParam.Location = new System.Drawing.Point(
                    list_ch_bounds.X + this.listDftStyleStepCfg.Bounds.Width + NEW_COL_SET_VALUE, this.gpbParam.Location.Y);

                // Makes the tab control wide enough for the list plus the parameter box, with 30
                // pixels to spare.
                this.tabControlMain.Size = new Size(
                    list_col_width + this.gpbParam.Size.Width + 30,
                    this.tabControlMain.Size.Height);


                mainForm.btnChlInfoMovingOnMainWindow();

                Size win_sz = this.Size;
                win_sz.Width = n_width;

                mainForm.dftStyleWindow.Size = win_sz;

                Size grd_sz = win_sz;
                grd_sz.Width -= 3;
                grd_sz.Height = 2;
                gpbDefStyleHeadSplitLine.Size = grd_sz;
                gpbDefStyleTailSplitLine.Size = grd_sz;

                win_sz.Height += 8;
                win_sz.Width += NEW_COL_SET_VALUE;
                mainForm.SetgpbStepStyleSize(win_sz);

                win_sz.Width += 22;
                win_sz.Height += 30;
                mainForm.Size = win_sz;
            }
            else
            {
                //simple
                int n_width = 1818;
                int list_col_width = 1400;

                if ((3 == mainForm.m_mode) || (EnumShowMode.eShowMode_BTSDA == mainForm.m_eShowMode))
                {
                    n_width = 1628;
                    list_col_width = 1400;
                }


                Rectangle list_st_bounds = this.listDftStyleStepCfg.Bounds;
                // The simple layout widens the list by gpbParam's width, which takes over the
                // space of the box it hides. The tab control width is computed the same way as in
                // style 0, so the total width matches.
                this.listDftStyleStepCfg.Bounds = new Rectangle(
                    this.listDftStyleStepCfg.Bounds.X,
                    this.listDftStyleStepCfg.Bounds.Y,
                    list_col_width + this.gpbParam.Width,
                    this.listDftStyleStepCfg.Bounds.Height);


                gpbParam.Visible = false;

                Rectangle list_ch_bounds = this.listDftStyleChlInfo.Bounds;
                this.listDftStyleChlInfo.Bounds = new Rectangle( 
                    list_ch_bounds.X,
                    list_ch_bounds.Y,
                    this.listDftStyleStepCfg.Bounds.Width,
                    list_ch_bounds.Height);


                //left
                this.tabControlMain.Size = new Size(
                    list_col_width + this.gpbParam.Width + 30,
                    this.tabControlMain.Size.Height);


                // Uses the same sizing chain as style 0 with the wider simple-layout widths, for
                // example 1818 for the control in normal mode.
                Size win_sz = this.Size;
                win_sz.Width = n_width;

                mainForm.dftStyleWindow.Size = win_sz;

                Size grd_sz = win_sz;
                grd_sz.Width -= 3;
                grd_sz.Height = 2;
                gpbDefStyleHeadSplitLine.Size = grd_sz;
                gpbDefStyleTailSplitLine.Size = grd_sz;

                win_sz.Height += 8;
                win_sz.Width += NEW_COL_SET_VALUE;
                mainForm.SetgpbStepStyleSize(win_sz);

                win_sz.Width += 22;
                win_sz.Height += 30;
                mainForm.Size = win_sz;
            }
        }

        /// <summary>
        /// Enables or disables the static and dynamic rate check boxes. In read-only mode both are
        /// always disabled whatever bEnable says; otherwise they follow bEnable.
        /// </summary>
        private void btnSetEnbleButtonS(bool bEnable)
        {
            bool bPermission = !mainForm.m_bReadOnly;

            if (bPermission)
            {
                cBoxRateStatic.Enabled = bEnable;
                CBoxRateDynamic.Enabled = bEnable;
            }
            else
            {
                cBoxRateStatic.Enabled = bPermission;
                CBoxRateDynamic.Enabled = bPermission;
            }
        }
        /// <summary>
        /// 连接参数等移动到第一页
        /// </summary>
        private void moveChlInfoCtrls()
        {
            // The main form size is read before any change; its height is grown and written back
            // further down.
            Size main_sz = mainForm.Size;

            Rectangle rect;
            rect = stxtDefStyleHistoryStepFiles.Bounds;
            stxtDefStyleHistoryStepFiles.Bounds = rect;

            // After this line rect holds the history combo box bounds and keeps them until it is
            // reused for the tab control. Its Right edge is what gets passed to
            // SetMovingOnMainWindow.
            rect = comboxDefStyleHistoryStepFiles.Bounds;
            comboxDefStyleHistoryStepFiles.Bounds = rect;

            // Each group of controls is shifted left by its own fixed pixel offset held in nMove;
            // the value is reassigned before every group.
            int nMove = 30;
            btnExpCSV.Location = new System.Drawing.Point(btnExpCSV.Location.X - nMove, btnExpCSV.Location.Y);
            
            btnExpCSV.Enabled = true;


            stxtNDAPath.Location = new System.Drawing.Point(stxtNDAPath.Location.X - nMove, stxtNDAPath.Location.Y);
            stxtNDAPath.Enabled = false;

            // In BTSDA show mode the path box shrinks by 130, the open button moves 150 left and
            // is disabled, and cmbMove moves 146 left and is shown. Otherwise the path box and
            // open button both move 30 left, the button stays enabled and cmbMove is hidden.
            if (mainForm.m_eShowMode == EnumShowMode.eShowMode_BTSDA)
            {
                itxtNDAPath.Location = new System.Drawing.Point(itxtNDAPath.Location.X - nMove, itxtNDAPath.Location.Y);
                System.Drawing.Size nsize = itxtNDAPath.Size;
                nsize.Width = itxtNDAPath.Size.Width - 130;
                itxtNDAPath.Size = nsize;
                itxtNDAPath.Enabled = false;

                nMove = 150; 
                btnOpenNDAPath.Location = new System.Drawing.Point(btnOpenNDAPath.Location.X - nMove, btnOpenNDAPath.Location.Y);
                btnOpenNDAPath.Enabled = false;

                nMove =146; 
                cmbMove.Location = new System.Drawing.Point(cmbMove.Location.X - nMove, cmbMove.Location.Y);
                cmbMove.Visible = true;
            }
            else
            {
                itxtNDAPath.Location = new System.Drawing.Point(itxtNDAPath.Location.X - nMove, itxtNDAPath.Location.Y);
                itxtNDAPath.Enabled = false;

                nMove = 30;
                btnOpenNDAPath.Location = new System.Drawing.Point(btnOpenNDAPath.Location.X - nMove, btnOpenNDAPath.Location.Y);
                btnOpenNDAPath.Enabled = true;

                cmbMove.Visible = false;
            }


            // With the project info group hidden, the control is sized to the tab control width
            // plus NEW_COL_SET_VALUE, and the split lines are set 3 pixels narrower and 2 pixels
            // high.
            gBoxProjectInfo.Visible = false;
            Size gpb_sz = this.Size;
            gpb_sz.Width = tabControlMain.Size.Width + NEW_COL_SET_VALUE;
            mainForm.dftStyleWindow.Size = gpb_sz;

            Size grd_sz = gpb_sz;
            grd_sz.Width -= 3;
            grd_sz.Height = 2;
            gpbDefStyleHeadSplitLine.Size = grd_sz;
            gpbDefStyleTailSplitLine.Size = grd_sz;

            // The step-style group is set to the tab control width + 16 and grows by
            // NEW_COL_PRT_ENGUP in height. The main form is set to the tab control width + 28 and
            // grows by NEW_COL_PRT_AUXTEMPLW on top of the height captured at the start.
            gpb_sz.Height += NEW_COL_PRT_ENGUP;
            gpb_sz.Width = tabControlMain.Size.Width + 16;
            mainForm.SetgpbStepStyleSize(gpb_sz);

            //default size

            main_sz.Width = tabControlMain.Size.Width + 28;
            main_sz.Height += NEW_COL_PRT_AUXTEMPLW;
            mainForm.Size = main_sz;

            //move
            mainForm.SetMovingOnMainWindow(rect.Right);

            mainForm.btnMovingOnMainWindow();

            // mainForm must contain a control named btnSettings. The name indexer returns null
            // when there is none, and setting Visible would then throw.
            mainForm.Controls["btnSettings"].Visible = false;

            btnSetEnbleButtonS(false);


            // Moves the tab control to x = NEW_COL_SET_VALUE, y = 40 and keeps its size.
            rect = new Rectangle(NEW_COL_SET_VALUE, 40, tabControlMain.Bounds.Width, tabControlMain.Bounds.Height);
            tabControlMain.Bounds = rect;
            comboxDefStyleHistoryStepFiles.Enabled = false;

            // The step list goes to (2, 5) with a height of 490. The channel info list starts 5
            // pixels below it and ends 70 pixels above the tail split line. For example, with the
            // split line at Y 900 it gets Y 500 and height 330.
            rect = new Rectangle(2, 2 + 3, listDftStyleStepCfg.Bounds.Width, 480 + 10);
            listDftStyleStepCfg.Bounds = rect;
            rect.Y = rect.Y + listDftStyleStepCfg.Size.Height + 5;
            rect.Height = gpbDefStyleTailSplitLine.Bounds.Y - rect.Y - 70;
            listDftStyleChlInfo.Bounds = rect;




            listDftStyleChlInfo.Visible = true;
            // The battery model and capacity fields move left by NEW_COL_PRT_ENGUP. From here on
            // almost every field is moved and disabled, so the page becomes display-only.
            nMove = NEW_COL_PRT_ENGUP;
            stxtBatteryModel.Location = new Point(stxtBatteryModel.Location.X - nMove, stxtBatteryModel.Location.Y);
            stxtBatteryModel.Enabled = false;
            itxtBatteryModel.Location = new Point(itxtBatteryModel.Location.X - nMove, itxtBatteryModel.Location.Y);
            itxtBatteryModel.Enabled = false;
            stxtNominalCapacity.Location = new Point(stxtNominalCapacity.Location.X - nMove, stxtNominalCapacity.Location.Y);
            stxtNominalCapacity.Enabled = false;
            itxtNominalCapacity.Location = new Point(itxtNominalCapacity.Location.X - nMove, itxtNominalCapacity.Location.Y);
            itxtNominalCapacity.Enabled = false;
            stxtNominalCapacityUnit.Location = new Point(stxtNominalCapacityUnit.Location.X - nMove, stxtNominalCapacityUnit.Location.Y);
            stxtNominalCapacityUnit.Enabled = false;

            nMove = 25;
            stxtBatteryBatch.Location = new Point(stxtBatteryBatch.Location.X - nMove, stxtBatteryBatch.Location.Y);
            stxtBatteryBatch.Enabled = false;
            itxtBatteryBatch.Location = new Point(itxtBatteryBatch.Location.X - nMove, itxtBatteryBatch.Location.Y);
            itxtBatteryBatch.Enabled = false;
            stxtActiveMaterial.Location = new Point(stxtActiveMaterial.Location.X - nMove, stxtActiveMaterial.Location.Y);
            stxtActiveMaterial.Enabled = false;
            itxtActiveMaterial.Location = new Point(itxtActiveMaterial.Location.X - nMove, itxtActiveMaterial.Location.Y);
            itxtActiveMaterial.Enabled = false;
            stxtActiveMaterialUnit.Location = new Point(stxtActiveMaterialUnit.Location.X - nMove, stxtActiveMaterialUnit.Location.Y);
            stxtActiveMaterialUnit.Enabled = false;

            nMove = 35;
            stxtTestName.Location = new Point(stxtTestName.Location.X - nMove, stxtTestName.Location.Y);
            stxtTestName.Enabled = false;
            itxtTestName.Location = new Point(itxtTestName.Location.X - nMove, itxtTestName.Location.Y);
            itxtTestName.Enabled = false;
            stxtStartStepIdx.Location = new Point(stxtStartStepIdx.Location.X - nMove, stxtStartStepIdx.Location.Y);
            stxtStartStepIdx.Enabled = false;
            itxtStartStepIdx.Location = new Point(itxtStartStepIdx.Location.X - nMove, itxtStartStepIdx.Location.Y);
            itxtStartStepIdx.Enabled = false;

            //file name

            nMove = 45;
            stxtFileName.Enabled = false;
            stxtFileName.Location = new System.Drawing.Point(stxtFileName.Location.X - nMove, stxtFileName.Location.Y);
            itxtFileName.Location = new System.Drawing.Point(itxtFileName.Location.X - nMove, itxtFileName.Location.Y);
            itxtFileName.Enabled = false;

            //barcode
            stxtBarcode.Enabled = false;
            stxtBarcode.Location = new System.Drawing.Point(stxtBarcode.Location.X - nMove, stxtBarcode.Location.Y);
            textBoxBarcode.Location = new System.Drawing.Point(textBoxBarcode.Location.X - nMove, textBoxBarcode.Location.Y);
            // Unlike the surrounding fields, the barcode text box is moved but stays enabled.
            textBoxBarcode.Enabled = true;
            //rate
            nMove = 55;
            cBoxRateStatic.Location = new Point(cBoxRateStatic.Location.X - nMove, cBoxRateStatic.Location.Y);
            // Disables the rate check boxes directly, in addition to the btnSetEnbleButtonS(false)
            // call above.
            cBoxRateStatic.Enabled = false;
            CBoxRateDynamic.Location = new Point(CBoxRateDynamic.Location.X - nMove, CBoxRateDynamic.Location.Y);
            CBoxRateDynamic.Enabled = false;
            //upload
            nMove = 50;
            cBoxUpload.Location = new Point(cBoxUpload.Location.X - nMove, cBoxUpload.Location.Y);
            cBoxUpload.Enabled = false;

            //max chg volt
            nMove = 50;
            labelMaxChgVolt.Location = new Point(labelMaxChgVolt.Location.X - nMove, labelMaxChgVolt.Location.Y);
            labelMaxChgVolt.Enabled = false;
            labelMaxChgVoltUnit.Location = new Point(labelMaxChgVoltUnit.Location.X - nMove, labelMaxChgVoltUnit.Location.Y);
            labelMaxChgVoltUnit.Enabled = false ;
            itxtMaxChgVolt.Location = new Point(itxtMaxChgVolt.Location.X - nMove, itxtMaxChgVolt.Location.Y);
            itxtMaxChgVolt.Enabled = false ;

            //step file
            nMove = 105;
            btnBindStepFile.Location = new Point(btnBindStepFile.Location.X - nMove, btnBindStepFile.Location.Y);
            btnBindStepFile.Enabled = false;

            // Receives the read-only flag itself rather than an enable flag.
            setTNormalPosParamEnable(mainForm.m_bReadOnly);
        }

        /// <summary>
        /// Fills the channel info list. Each row has an empty first column followed by up to two
        /// label/value pairs. The first three rows are fixed; after that the counter i pairs
        /// entries two per row. Returns without touching the list when m_testInfo is null, so the
        /// old items remain.
        /// </summary>
        private void listDftStyleChlInfoCfg_DrawAllItems(StepInfoTS stepInfoS, List <tsSlaveMap> vcAsstlist, List<AuxBindSt> vcAuxBindlist, INCBindInfo m_INCBind)
        {
            if (m_testInfo == null)
            {
                return;
            }

            // BeginUpdate stops repainting until EndUpdate at the end. The null check above
            // returns before this call, so the two always stay paired.
            listDftStyleChlInfo.BeginUpdate();
            this.listDftStyleChlInfo.Items.Clear();

            string pszString = "";
            string pszValue = "";

            //////////////// 1.test conditions ////////////////////
            ListViewItem item = this.listDftStyleChlInfo.Items.Add("");
            //1-1
            pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_Chl);
            item.SubItems.Add(pszString);

            // When unit ranges and channels are loaded, the label uses the first channel as
            // "#device-unit-physical[NUID]" with the NUID as 8 hex digits. Otherwise it falls back
            // to "#unit_physical" taken from the barcode record.
            if ((m_vcUnitRng.Count > 0) && (m_vcChl.Count > 0))
            {
                pszString = string.Format("#{0}-{1}-{2}[{3}]",
                            m_vcChl[0].m_wDevId, m_vcChl[0].m_btUnitID, m_vcChl[0].m_btPhyChlID, m_vcChl[0].m_dwMidNuid.ToString("X8"));
            }
            else
            {
                pszString = string.Format("#{0}_{1}", m_barcode.m_btUnitID, m_barcode.m_btPhyChlID);
            }
            item.SubItems.Add(pszString);
            //1-2
            pszString = multLangMng.GetLangStr(EnumLangID.Include_PrmtPos_Creator);
            item.SubItems.Add(pszString);
            // The creator is a byte buffer decoded with the system default code page; any padding
            // bytes in the buffer become characters of the string.
            pszString = Encoding.Default.GetString(m_testInfo.szCreator);
            item.SubItems.Add(pszString);

            //1-3
            item = this.listDftStyleChlInfo.Items.Add("");
            pszString = multLangMng.GetLangStr(EnumLangID.Include_PrmtPos_TestBgnTime);
            item.SubItems.Add(pszString);
            pszString = Misc.UInt64MicroSecondsToStrTimeNoMSForNew(m_testInfo.u64TestBgnTime);
            item.SubItems.Add(pszString);

            //1-4
            pszString = multLangMng.GetLangStr(EnumLangID.Include_PrmtPos_TestEndTime);
            item.SubItems.Add(pszString);
            pszString = Misc.UInt64MicroSecondsToStrTimeNoMSForNew(m_testInfo.u64TestEndTime);
            item.SubItems.Add(pszString);

            //1-5
            item = this.listDftStyleChlInfo.Items.Add("");
            pszString = multLangMng.GetLangStr(EnumLangID.Include_PrmtPos_TestID);
            item.SubItems.Add(pszString);
            pszString = string.Format("{0}", m_testInfo.dwTestID);

            item.SubItems.Add(pszString);
            pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_MaxDataSeq);
            item.SubItems.Add(pszString);
            pszString = string.Format("{0}", m_testInfo.dwTestDataSN);
            item.SubItems.Add(pszString);

            int i = 0;
            // Defaults come from the barcode record's own pallet and channel buffers. The loop
            // then overrides them from any m_vcBarcode entry with the matching index, and the last
            // matching entry wins.
            string strTray = Misc.EnumBarcodeToStr(EnumBarcode.eBarcode_Tray);
            string strTrayBarcode = Encoding.Default.GetString(m_barcode.m_vcbtBarcodePallet);
            string strChl = Misc.EnumBarcodeToStr(EnumBarcode.eBarcode_MainChl);
            string strChlBarcode = Encoding.Default.GetString(m_barcode.m_vcbtBarcode); 

            for (int in_len = 0; in_len < m_barcode.m_vcBarcode.Count; in_len++)
            {
                if (m_barcode.m_vcBarcode[in_len].m_wBarcodeIndex == (UInt16)EnumBarcode.eBarcode_MainChl)
                {
                    strChl = Misc.EnumBarcodeToStr((EnumBarcode)m_barcode.m_vcBarcode[in_len].m_wBarcodeIndex);
                    strChlBarcode = Encoding.Default.GetString(m_barcode.m_vcBarcode[in_len].m_vcbtBarcode);
                }
                //托盘条码
                if (m_barcode.m_vcBarcode[in_len].m_wBarcodeIndex == (UInt16)EnumBarcode.eBarcode_Tray)
                {
                    strTray = Misc.EnumBarcodeToStr((EnumBarcode)m_barcode.m_vcBarcode[in_len].m_wBarcodeIndex);
                    strTrayBarcode = Encoding.Default.GetString(m_barcode.m_vcBarcode[in_len].m_vcbtBarcode);
                }
            }

            //2
            if (i++ % 2 == 0)
            {
                item = this.listDftStyleChlInfo.Items.Add("");
            }
            item.SubItems.Add(strChl);
            item.SubItems.Add(strChlBarcode);
            //3
            if (i++ % 2 == 0)
            {
                item = this.listDftStyleChlInfo.Items.Add("");
            }
            item.SubItems.Add(strTray);
            item.SubItems.Add(strTrayBarcode);

            float nRngIVVolt = 0;
            float nRngIVCurr = 0;
            float nRngAuxIVVolt = 0;

            // Matches every channel against every unit range by unit number and unit NUID. A main
            // channel (aux index 0) supplies the current and voltage ranges, any other channel
            // supplies the aux voltage range, and later matches overwrite earlier ones.
            if ((m_vcUnitRng.Count != 0) && (m_vcChl.Count != 0))
            {
                for (int chl_cnt = 0; chl_cnt < m_vcChl.Count; chl_cnt++)
                {
                    for (int rng_cnt = 0; rng_cnt < m_vcUnitRng.Count; rng_cnt++)
                    {
                        if ((m_vcChl[chl_cnt].m_btUnitID == m_vcUnitRng[rng_cnt].m_btUnitNo) 
                            && (m_vcChl[chl_cnt].m_dwUnitNuid == m_vcUnitRng[rng_cnt].m_dwUnitNuid))
                        {
                            //condition
                            if (0 == m_vcChl[chl_cnt].m_btChlIDAuxChlIndex)
                            {
                                nRngIVCurr = m_vcUnitRng[rng_cnt].m_Range.GetMaxCCurrRange();
                                nRngIVVolt = m_vcUnitRng[rng_cnt].m_Range.GetMaxVoltRange();
                            }
                            else
                            {
                                nRngAuxIVVolt = m_vcUnitRng[rng_cnt].m_Range.GetMaxVoltRange();
                            }
                        }
                    }
                }

                // The do/while(false) block lets break skip the row. A zero range adds no entry,
                // which shifts the pairing of every later entry.
                do
                {
                    if (0 == nRngIVVolt)
                    {
                        break;
                    }
                    pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltRang);
                    pszString += Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                    pszValue = Misc.ChangeToString(nRngIVVolt,
                        EnumUnitType.eUnit_Volt);

                    // Stores the raw maximum voltage range on mainForm for other code to read.
                    mainForm.fChlRangeMaxVolt = nRngIVVolt;

                    float fRngIVVolt = float.Parse(pszValue);
                    if (i++ % 2 == 0)
                    {
                        item = this.listDftStyleChlInfo.Items.Add("");
                    }
                    item.SubItems.Add(pszString);
                    item.SubItems.Add(pszValue);
                } while (false);

                do
                {
                    if (0 == nRngIVCurr)
                    {
                        break;
                    }
                    pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRang);
                    pszString += Misc.UnitStrWithTag(EnumUnitType.eUnit_Curr);
                    pszValue = Misc.ChangeToString(nRngIVCurr,
                        EnumUnitType.eUnit_Curr);

                    // Like the voltage, the raw maximum current range is stored on mainForm.
                    mainForm.fChlRangeMaxCurr = nRngIVCurr; // for electrolytic capacitance for -3&3

                    float fRngIVCurr = float.Parse(pszValue);
                    if (i++ % 2 == 0)
                    {
                        item = this.listDftStyleChlInfo.Items.Add("");
                    }
                    item.SubItems.Add(pszString);
                    item.SubItems.Add(pszValue);
                } while (false);

                //aux volt
                do
                {
                    if (0 == nRngAuxIVVolt)
                    {
                        break;
                    }
                    pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_AuxChlRang);
                    pszString += Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                    pszValue = Misc.ChangeToString(nRngAuxIVVolt,
                        EnumUnitType.eUnit_Volt);
                    if (i++ % 2 == 0)
                    {
                        item = this.listDftStyleChlInfo.Items.Add("");
                    }
                    item.SubItems.Add(pszString);
                    item.SubItems.Add(pszValue);
                } while (false);
            }
            ///////////////////////////////////////////////////////

            //2. BTSC Unit Info
            pszString = multLangMng.GetLangStr(EnumLangID.BTSC_UpgradeUnitFirmVer);
            // Firmware and hardware versions are shown as four uppercase hex digits, for example
            // 258 becomes "0102".
            pszValue = m_UnitInfo.m_wUnitFirmWareVer.ToString("X4");
            if (i++ % 2 == 0)
            {
                item = this.listDftStyleChlInfo.Items.Add("");
            }
            item.SubItems.Add(pszString);
            item.SubItems.Add(pszValue);

            pszString = multLangMng.GetLangStr(EnumLangID.BTSC_UpgradeUnitHardVer);
            pszValue = m_UnitInfo.m_wUnitHardWareVer.ToString("X4");
            if (i++ % 2 == 0)
            {
                item = this.listDftStyleChlInfo.Items.Add("");
            }
            item.SubItems.Add(pszString);
            item.SubItems.Add(pszValue);

            pszString = multLangMng.GetLangStr(EnumLangID.Cali_TELLETIACaliData);
            // Formats the calibration time with a 4-digit year and 2-digit zero-padded month, day,
            // hour, minute and second, using dots between date parts and colons between time
            // parts.
            pszValue = string.Format("{0:d4}.{1:d2}.{2:d2} {3:d2}:{4:d2}:{5:d2}",
                    m_UnitInfo.m_CaliTime.m_wYear, m_UnitInfo.m_CaliTime.m_btMoth, m_UnitInfo.m_CaliTime.m_btDay, m_UnitInfo.m_CaliTime.m_btHour, m_UnitInfo.m_CaliTime.m_btMin, m_UnitInfo.m_CaliTime.m_btSec);
            if (i++ % 2 == 0)
            {
                item = this.listDftStyleChlInfo.Items.Add("");
            }
            item.SubItems.Add(pszString);
            item.SubItems.Add(pszValue);

            pszString = multLangMng.GetLangStr(EnumLangID.BTSC_UpgradeMakeFileTime);
            pszValue = string.Format("{0:d4}.{1:d2}.{2:d2} {3:d2}:{4:d2}:{5:d2}", m_UnitInfo.m_BulidTime.m_wYear, m_UnitInfo.m_BulidTime.m_btMoth, m_UnitInfo.m_BulidTime.m_btDay, m_UnitInfo.m_BulidTime.m_btHour, m_UnitInfo.m_BulidTime.m_btMin, m_UnitInfo.m_BulidTime.m_btSec);
            if (i++ % 2 == 0)
            {
                item = this.listDftStyleChlInfo.Items.Add("");
            }
            item.SubItems.Add(pszString);
            item.SubItems.Add(pszValue);
            ///////////////////////////////////////////////////////

            //3.rtdata
            if (m_vcRTDATA.m_vcRTDATA.Count > 0)
            {
                // Starts from the element Peek returns and replaces it with the first record, in
                // enumeration order, whose aux channel index is 0. If there is no such record, the
                // peeked one is used.
                RTDATA rtData = m_vcRTDATA.m_vcRTDATA.Peek();
                foreach (RTDATA tRtData in m_vcRTDATA.m_vcRTDATA)
                {
                    if (0 == tRtData.btAuxChlIndex)
                    {
                        rtData = tRtData;
                        break;
                    }
                }

                pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_StepType);
                pszValue = Misc.EnumStepTypeToStr((EnumStepType)rtData.btStepType);
                if (i++ % 2 == 0)
                {
                    item = this.listDftStyleChlInfo.Items.Add("");
                }
                item.SubItems.Add(pszString);
                item.SubItems.Add(pszValue);
                // Remembers the current step ID in nFocusStepID so other code can focus that step.
                nFocusStepID = rtData.btStepID;

                pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrStepNum);
                pszValue = rtData.btStepID.ToString();
                if (i++ % 2 == 0)
                {
                    item = this.listDftStyleChlInfo.Items.Add("");
                }
                item.SubItems.Add(pszString);
                item.SubItems.Add(pszValue);

                pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_WorkStat);
                // The status bit-field is cast to byte before it is converted to the channel-state
                // enum.
                pszValue = Misc.EnumChlStateToStr((EnumChlState)(byte)rtData.stWorkStatus.bfChState);
                if (i++ % 2 == 0)
                {
                    item = this.listDftStyleChlInfo.Items.Add("");
                }
                item.SubItems.Add(pszString);
                item.SubItems.Add(pszValue);

                
                // volt curr
                {
                    // Voltage and current use float's default ToString, not the unit-aware
                    // formatting used for the ranges above.
                    float fMaxVolt = rtData.fVoltage;
                    pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_Volt);
                    pszValue = fMaxVolt.ToString();
                    if (i++ % 2 == 0)
                    {
                        item = this.listDftStyleChlInfo.Items.Add("");
                    }
                    item.SubItems.Add(pszString);
                    item.SubItems.Add(pszValue);
                }
                {
                    float fMaxCurr = rtData.fCurrent;
                    pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_Curr);
                    pszValue = fMaxCurr.ToString();
                    if (i++ % 2 == 0)
                    {
                        item = this.listDftStyleChlInfo.Items.Add("");
                    }
                    item.SubItems.Add(pszString);
                    item.SubItems.Add(pszValue);
                }
            }
            ///////////////////////////////////////////////////////

            //4.slave virtual nuids
            if (vcAsstlist.Count() > 0)
            {
                for (int id = 0; id < vcAsstlist.Count(); id++)
                {
                    pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_SlaveChl);
                    pszValue = "";
                    pszValue = string.Format("{0}-{1}[{2}]", vcAsstlist[id].btUnitID,
                                                             vcAsstlist[id].btPhyChl,
                                                             vcAsstlist[id].nNUID.ToString("X8"));
                    if (i++ % 2 == 0)
                    {
                        item = this.listDftStyleChlInfo.Items.Add("");
                    }
                    item.SubItems.Add(pszString);
                    item.SubItems.Add(pszValue);
                }
            }
            ///////////////////////////////////////////////////////

            //5.aux virtual nuids
            if (vcAuxBindlist.Count() > 0)
            {
                // Aux bindings use the same "unit-physical[NUID]" format as the slave channels.
                for (int id = 0; id < vcAuxBindlist.Count(); id++)
                {
                    pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_AuxChl);                    pszValue = "";
                    pszValue = string.Format("{0}-{1}[{2}]", vcAuxBindlist[id].m_btAux_UnitID,
                                                             vcAuxBindlist[id].m_btAux_PhyChlID,
                                                             vcAuxBindlist[id].m_dwAux_UnitNuid.ToString("X8"));
                    if (i++ % 2 == 0)
                    {
                        item = this.listDftStyleChlInfo.Items.Add("");
                    }
                    item.SubItems.Add(pszString);
                    item.SubItems.Add(pszValue);
                }
            }

            // The INC binding is listed only when both its NUID and its chamber area ID are
            // non-zero.
            if ((m_INCBind.m_dwINCNuid > 0) && (m_INCBind.m_btChamber_AreaId > 0)) 
            {
                pszString = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                pszValue = "";
                pszValue = string.Format("[{0}]-{1}-{2}", m_INCBind.m_dwINCNuid.ToString("X8"), m_INCBind.m_btChamber_Index, m_INCBind.m_btChamber_AreaId);
                if (i++ % 2 == 0)
                {
                    item = this.listDftStyleChlInfo.Items.Add("");
                }
                item.SubItems.Add(pszString);
                item.SubItems.Add(pszValue);
            }

            listDftStyleChlInfo.EndUpdate();
        }

        /// <summary>
        /// Only the control characters 1 and 3 (Ctrl+A and Ctrl+C) get through. Every other key,
        /// including Backspace and Ctrl+V, is swallowed, so the text can be selected and copied but
        /// not edited.
        /// </summary>
        private void itxtCopyControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 1 && e.KeyChar != 3)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Cancels every column resize attempt and keeps each column at its current width.
        /// </summary>
        private void listDftStyleChlInfo_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = listDftStyleChlInfo.Columns[e.ColumnIndex].Width;
        }
        /// <summary>
        /// After a language switch, re-applies the control texts and redraws the step list so the
        /// new strings appear.
        /// </summary>
        public void dftStyleWindowLangSwitch()
        {
            //text display
            this.dftStyleWindowCtrlsInit();
            this.listDftStyleStepTCfg_DrawAllItems();
        }

        /// <summary>
        /// Acts only when the step style is above 1. It repeats the load sequence of reading print
        /// parameters, resetting list widths, re-applying texts and redrawing, so the columns match
        /// the new parameter state.
        /// </summary>
        public void dftStyleWindowPrtParamSwitch()
        {
            if (mainForm.m_btStepStyle > 1)
            {
                getPrtParamOnShow(mainForm.m_dwPrtParamState);
                ChangeListDftStyleStepCfgWidth();

                dftStyleWindowCtrlsInit();

                this.listDftStyleStepTCfg_DrawAllItems();
            }
        }
    }
}
