/*
 * Sets the captions of the default-step-style control from strings looked up through multLangMng,
 * and picks the combo selection and the step-list column layout from mainForm.m_btStepStyle (0, 1
 * or 2). dftStyleWindowCtrlsInit is the entry point. It labels the fixed controls and calls
 * initListStyleStep and initDynamicCtrls. It then builds the context menu, whose items from index
 * 8 get a Show or Hide prefix read from dictPrtParamOnShow. It names the position parameters for
 * the current row and ends with FreshPrtUnit, which sets unit labels from mainForm.m_ParamUnit.
 * hideDynamicCtrls is separate: it hides at most one in-cell editor per call and reports whether
 * it hid one.
 */
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// 默认样式步次配置窗口
    /// </summary>
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// 窗体控件标题刷新
        /// </summary>
        private void dftStyleWindowCtrlsInit()
        {
            //顶部Label
            {
                stxtRootPath.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Root);          //根目录
                stxtProjectName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectName);        //工程名
                stxtDefStyleHistoryStepFiles.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepFileName);     //工步文件
                stxtNDAPath.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_NDAFilePath);    //NDA文件路径
            }

            //标准样式下拉菜单
            cmbBulidStyle.Items.Clear();
            // The order of these two Add calls fixes the meaning of the combo indices: index 0 is
            // the standard set and index 1 the special set, which the SelectedIndex mapping just
            // below relies on.
            cmbBulidStyle.Items.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_STDSet)); //"标准多通道设置"
            cmbBulidStyle.Items.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_SIPSet)); //"特别多通道设置"
          
           // Style 0 selects index 0 and style 2 selects index 1. Any other value, such as the
           // style 1 that initListStyleStep also handles, sets no selection here, so the combo
           // keeps whatever state Items.Clear left it in.
           if(mainForm.m_btStepStyle == 0) //标准
            {
                cmbBulidStyle.SelectedIndex = 0;
            }
           else if(mainForm.m_btStepStyle == 2) // 特别
            {
                cmbBulidStyle.SelectedIndex = 1;
            }

            //显示列表头信息
            initListStyleStep();
            //动态控件的建立
            initDynamicCtrls();

            //Item0 到 Item7 为默认固定Item
            //下标8开始为保护参数隐藏显示菜单项
            {
                // Items 0 to 6 are the fixed edit commands. Item 7 gets a run of underscores as
                // its text, so it acts as a visual divider between the edit commands and the
                // show/hide entries.
                menuOnList.Items[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Cut);    //剪切
                menuOnList.Items[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Copy);   //复制
                menuOnList.Items[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Paste);  //粘贴
                menuOnList.Items[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Insert); //插入
                menuOnList.Items[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Delete); //删除
                menuOnList.Items[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Clear); //清除
                menuOnList.Items[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Check); //检查
                menuOnList.Items[7].Text = "________________";

                // This runs 13 times and writes items 8 to 20. For each item it reads the
                // dictionary key btMnIndex + NEW_COL_SET_VALUE; for example, btMnIndex 0 reads the
                // key NEW_COL_SET_VALUE and writes item 8. A true value gives the Hide prefix and
                // false gives Show. The menu must already hold at least 21 items, or the indexer
                // throws.
                for (int btMnIndex = 0; btMnIndex < 13; btMnIndex++ )
                {
                    if (dictPrtParamOnShow[btMnIndex + NEW_COL_SET_VALUE])
                    {
                        // The text is assigned here rather than appended, so any earlier caption
                        // is replaced. This lets the parameter names added with += below start
                        // from a clean prefix each time this method runs.
                        menuOnList.Items[btMnIndex + 8].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Hide);
                    }
                    else
                    {
                        menuOnList.Items[btMnIndex + 8].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Show);
                    }
                }

                //保护参数
                menuOnList.Items[8].Text +=         multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);
                menuOnList.Items[9].Text +=         multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);
                // The item at index NEW_COL_SET_VALUE is labelled with the voltage upper limit,
                // even though the loop's dictionary key for that same item differs from its index
                // by NEW_COL_SET_VALUE - 8.
                menuOnList.Items[NEW_COL_SET_VALUE].Text +=     multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);
                menuOnList.Items[NEW_COL_INIT_STEP].Text +=     multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);
                menuOnList.Items[NEW_COL_OPTION].Text +=        multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);
                menuOnList.Items[NEW_COL_REC_PARAM].Text +=         multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);
                menuOnList.Items[NEW_COL_PRT_CAPUP].Text +=     multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);
                menuOnList.Items[NEW_COL_PRT_ENGUP].Text +=     multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);
                // Index 16 is written as a literal, unlike its neighbours, so a change to the
                // NEW_COL_* constants will not move this caption along with the others.
                menuOnList.Items[16].Text +=     multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);
                menuOnList.Items[NEW_COL_PRT_AUXVOLTUP].Text +=  multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
                menuOnList.Items[NEW_COL_PRT_AUXVOLTLW].Text +=  multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
                menuOnList.Items[NEW_COL_PRT_AUXTEMPUP].Text +=  multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);
                menuOnList.Items[NEW_COL_PRT_AUXTEMPLW].Text +=  multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);
            }
            
            //显示步次高级参数
            showPrtParamMenu(false);

            //通道参数列表标题
            {
                // Column 0 is left blank. Columns 1 to 2 and 3 to 4 repeat the same name/value
                // header pair, so each row of the channel list holds two name-value pairs side by
                // side.
                listDftStyleChlInfo.Columns[0].Text = "";
                listDftStyleChlInfo.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Name);    //"名称"
                listDftStyleChlInfo.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);     //"参数值"
                listDftStyleChlInfo.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Name);    //"名称"
                listDftStyleChlInfo.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);     //"参数值"
            }

            //通道参数
            {
                stxtBatteryModel.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtyModel);            //电池型号
                stxtBatteryBatch.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtyNum);          //电池批次
                stxtTestName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DescFile);                    //试验名
                stxtFileName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_FileName);        //文件名
                // The nominal capacity label takes its text from the BuildTest_CurrRatio string
                // ID; its unit label is filled later by FreshPrtUnit from the capacity unit.
                stxtNominalCapacity.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRatio);                //额定容量
                stxtActiveMaterial.Text = multLangMng.GetLangStr(EnumLangID.BTSC_ActSubPara);             //活性物质量
                stxtStartStepIdx.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepStart);            //起始步次
                // These check boxes only get their captions here. Their checked state is not
                // touched, except cBoxUpload, which is set further down.
                cBoxRateStatic.Text = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateStatic);             //折算电流基准
                CBoxRateDynamic.Text = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateDynamic);  //关联动态参数
                cBoxUpload.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_UploadServer);                //上传服务器
                stxtBarcode.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Barcode);                    //条形码
                labelMaxChgVolt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_MaxChgVolt);             //最大充电电压
            }

            //窗口TAB标签的多语言支持
            {
                // These are the six captions of the main tabs; tabPageFile and the other tab pages
                // below are captioned separately.
                tabMainPage.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TabMainPage);                       //主页面
                tabConstomVarPage.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TabConstomVarPage);           //自定义变量
                tabDBCFilePage.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TabDBCFilePage);                 //DBC文件
                tabRTDataPage.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TabRTDataPage);                   //实时数据
                tabRecordDataPage.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TabRecordDataPage);           //记录数据
                tabRecordDetailPage.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TabRecordDetailPage);       //记录详情
            }

            //窗口Page标签的多语言支持
            {
                tabPageFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepFileList);            //工步文件列表
                tabPageDBC.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCFileList);              //DBC文件列表
                tabPageProtect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SPE_Parameter);        //保护参数
                tabNGParameter.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_NG_Parameter);         //NG参数设置
            }            

            //GroupBox标签多语言支持
            {
                //保护页面 主通道状态保护条件
                gpbMainChlCondCfg.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ProtectMainChlStopCond);	//主通道状态停止保护条件

                //主通道状态停止保护条件区域多语言支持
                stxtPrtVoltUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);  //电压上限保护值
                // This block shares string IDs with the context-menu entries and the SIP step-list
                // headers. Renaming one of these IDs changes the protection caption in all three
                // places.
                stxtPrtVoltLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);	//电压下限保护值
                stxtPrtCurrUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);	//电流上限保护值
                stxtPrtCurrLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);	//电流下限保护值
                stxtPrtCapUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);	//容量上限保护值
                stxtPrtEngUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);	//能量上限保护值
                stxtPrtTemptureUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);	//温度上限保护值
                stxtPrtTemptureLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);	//温度下限保护值
                stxtPrtVoltDiff.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);  //电压差保护值
                stxtPrtCurrDiff.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);	//电流差保护值

                //生产记录参数设置

                gpbRecordPrm.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbRecordPrm);                //生产记录参数设置
                stxtRecordTime.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordTime);                //记录间隔时间
                stxtRecordVolt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordVolt);                //记录电压步进
                stxtRecordCurr.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordCurr);                //记录电流步进

                //温控参数设置
                gpbTemp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbTempSet);                        //温度参数设置
                stxtWorkTemp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_WorkTempture);                 //工作温度
                // The temperature limits in the temperature-control group reuse the protection
                // temperature string IDs, so these labels read the same as the protection-page
                // labels in stxtPrtTemptureUpper and stxtPrtTemptureLower.
                stxtTempUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);            //温度上限
                stxtTempLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);            //温度下限
                stxtWorkRH.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_WorkHumidity);                   //工作湿度
                stxtRHUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityUp);                    //湿度上限
                stxtRHLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityDown);                  //湿度下限
                stxtDuration.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Settlingtime);                 //稳定时间
                stxtTimeOut.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TimeOut);                       //超时时间
            }

            //设定参数多语言显示：按钮
            {
                btnParamToStepType.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType);         //参数复制
                btnPrtParamToAll.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyPrtParamToAll);    //复制至所有步次
                // btnProfessPrt and tabPageProtect both show the BuildTest_SPE_Parameter string,
                // so the button and the protection tab carry the same caption.
                btnProfessPrt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SPE_Parameter);            //保护参数
            }

            //START 页面右侧 保护页面 保护参数设置
            {
                stxtBoxPrtSingleVoltUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);      // 高级保护-单体电压上限
                stxtBoxPrtSingleVoltLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);         //高级保护-单体电压下限
                stxtBoxPrtOpenVoltUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtOpenVoltUper);     //高级保护-开路电压上限
                stxtBoxPrtOpenVoltLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtOpenVoltLower);    //高级保护-开路电压下限
                // Only the caption is set here. Its unit label, like the other unit labels, is
                // left to FreshPrtUnit at the end of this method.
                stxtBoxPrtVoltInspect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);       //"电压查检时间"
            }
            //END    右侧 保护页面

            if (m_currMainRow > 0 && mainForm.m_btStepStyle != 2)
            {
                // m_currMainRow is treated as 1-based: 0 means no row is selected and nothing is
                // named, and row 1 maps to m_stepTCfg[0]. This branch covers every style except 2,
                // including style 1.
                setgpbPosParamName(m_stepTCfg[m_currMainRow - 1]);
            }
            else if (m_currMainRow > 0) //特别多通道设置
            {
                // In the special (style 2) layout, the list row does not map straight to
                // m_stepTCfg. The row is first turned into an index into m_dataAdv through
                // GetStepTRowInSimple, the step ID found there is looked up with SearchStepLineNo,
                // and the resulting 1-based line number selects the entry. Note that this branch
                // checks m_currMainRow but converts m_currRow.
                int recID = m_dataAdv[GetStepTRowInSimple(m_currRow)].dwStepID, lineNo = -1;
                lineNo = SearchStepLineNo(recID);

                // The -1 start value of lineNo is always overwritten by SearchStepLineNo before
                // this index is used, so the result of that search alone decides which m_stepTCfg
                // entry is read.
                setgpbPosParamName(m_stepTCfg[lineNo - 1]);
            }

            //上传服务器 默认勾选
            cBoxUpload.Checked = true;

            //刷新通道单位的显示
            FreshPrtUnit();
        }

        /// <summary>
        /// 根据下位机通道单位 刷新显示单位
        /// </summary>
        private void FreshPrtUnit()
        {
            // Each of the four quantities follows the same rule. A unit code above 0 is cast to
            // EnumUnitType and turned into text by Misc.EnumUnitTypeToUnitStr. A code of 0 or
            // below falls back to a fixed default: V, mA, mAh or mWh. For example, VolUnit 0 puts
            // V on all six voltage-related labels.
            ChlParamUnitVal unitVal = mainForm.m_ParamUnit;

            //电压
            if (unitVal.VolUnit > 0)
            {
                // The string is converted once and shared by every voltage label, including the
                // single-cell limits, the record-condition step and the maximum charge voltage.
                // All of them therefore always show the same voltage unit.
                string prtUnitTmp = Misc.EnumUnitTypeToUnitStr((EnumUnitType)unitVal.VolUnit);
                stxtUnitVolt.Text = prtUnitTmp;
                //电压下限值单位
                stxtUnitVoltLow.Text = prtUnitTmp;
                //单体电压相关
                stxtUnitVoltSingleUpper.Text = prtUnitTmp;
                stxtUnitVoltSingleLow.Text = prtUnitTmp;
                //记录条件电压
                stxtUnitVoltRecord.Text = prtUnitTmp;
                //最大充电最大值
                labelMaxChgVoltUnit.Text = prtUnitTmp;
            }
            else
            {
                // This default branch must set the same six labels as the branch above. A label
                // added to only one branch would keep stale text when the unit code changes.
                stxtUnitVolt.Text = "V";
                //电压下限值单位
                stxtUnitVoltLow.Text = "V";
                //单体电压相关
                stxtUnitVoltSingleUpper.Text = "V";
                stxtUnitVoltSingleLow.Text = "V";
                //记录条件电压
                stxtUnitVoltRecord.Text = "V";
                //最大充电最大值
                labelMaxChgVoltUnit.Text = "V";
            }

            //电流
            if (unitVal.CurUnit > 0)
            {
                // The current unit covers the upper and lower protection labels and the
                // record-condition current step; no other current label is updated here.
                string prtUnitTmp = Misc.EnumUnitTypeToUnitStr((EnumUnitType)unitVal.CurUnit);
                stxtUnitCurrUpper.Text = prtUnitTmp;
                stxtUnitCurrLow.Text = prtUnitTmp;
                //记录条件电流
                stxtUnitCurrRecord.Text = prtUnitTmp;
            }
            else
            {
                stxtUnitCurrUpper.Text = "mA";
                stxtUnitCurrLow.Text = "mA";
                //记录条件电流
                stxtUnitCurrRecord.Text = "mA";
            }

            //容量
            if (unitVal.CapUnit > 0)
            {
                // The capacity unit also drives the nominal capacity unit next to the channel
                // parameters, not just the protection capacity label.
                string prtUnitTmp = Misc.EnumUnitTypeToUnitStr((EnumUnitType)unitVal.CapUnit);
                stxtUnitCap.Text = prtUnitTmp;
                stxtNominalCapacityUnit.Text = prtUnitTmp;      //额定容量的单位
            }
            else
            {
                stxtUnitCap.Text = "mAh";
                stxtNominalCapacityUnit.Text = "mAh";      //额定容量的单位
            }

            //能量
            if (unitVal.EngUnit > 0)
            {
                // Energy has a single label, with mWh as its default when EngUnit is 0 or below.
                string prtUnitTmp = Misc.EnumUnitTypeToUnitStr((EnumUnitType)unitVal.EngUnit);
                stxtUnitEng.Text = prtUnitTmp;
            }
            else
            {
                stxtUnitEng.Text = "mWh";
            }
        }

        /// <summary>
        /// 隐藏掉单元格弹出的下拉列表或者编辑输入框
        /// </summary>
        /// <returns></returns>
        private bool hideDynamicCtrls()
        {
            // The result stays true only when some branch below hid an editor. It becomes false in
            // the final else, when nothing in the chain was visible.
            bool bHideFlag = true;
            //标准多通道设置按钮的隐藏情况
            {
                // This is an else-if chain, so a call hides only the first visible editor in this
                // order and leaves the rest alone. A caller that needs every editor closed must
                // call again until the method returns false. Each branch also resets
                // m_btCtrlBindRow to -1, the value used here for no row bound to an editor.
                if (cbxStepName.Visible)
                {
                    cbxStepName.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else if (cbxStepParam.Visible)
                {
                    cbxStepParam.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else if (txtStepParam.Visible)
                {
                    txtStepParam.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else if (CpnCtrlParam.textBox1.Visible || CpnCtrlParam.label1.Visible)
                {
                    CpnCtrlParam.textBox1.Visible = false;
                    CpnCtrlParam.label1.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else if (CpnRecordParam.textBox1.Visible || CpnRecordParam.label1.Visible)
                {
                    CpnRecordParam.textBox1.Visible = false;
                    CpnRecordParam.label1.Visible = false;

                    CpnRecordParam.textBox2.Visible = false;
                    CpnRecordParam.label2.Visible = false;

                    CpnRecordParam.textBox3.Visible = false;
                    CpnRecordParam.label3.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else if (CpnDiffParam.textBox1.Visible || CpnDiffParam.label1.Visible)
                {
                    CpnDiffParam.textBox1.Visible = false;
                    CpnDiffParam.label1.Visible = false;

                    CpnDiffParam.textBox2.Visible = false;
                    CpnDiffParam.label2.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                //停止条件
                else if (cbxStopCond.Visible)
                {
                    cbxStopCond.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                //符号
                else if (cbxStopOpr.Visible)
                {
                    cbxStopOpr.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                //数字
                else if (txtStopOpr.Visible)
                {
                    txtStopOpr.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                //延迟时间
                else if (txtEndTime.Visible)
                {
                    txtEndTime.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                //设置所跳步次
                else if (cbxJumpTo.Visible)
                {
                    cbxJumpTo.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                //设置写变量
                else if (cbxUpdateVar.Visible)
                {
                    cbxUpdateVar.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else
                {
                    // Reached only when none of the listed editors was visible. m_btCtrlBindRow is
                    // left unchanged in that case.
                    bHideFlag = false;
                }
            }
            return bHideFlag;
        }

        /// <summary>
        /// 初始化步次面板的信息
        /// </summary>
        private void initListStyleStep()
        {
            // Style 2 labels columns 0 to 23, so the list must have at least 24 columns, or the
            // ListView column indexer throws. Column 9 is assigned after columns 10 to 13, but
            // since each line writes by index, this order does not affect the result.
            if(mainForm.m_btStepStyle == 2) //Sip 
            {
                listDftStyleStepCfg.Columns[0].Text = "";
                listDftStyleStepCfg.Columns[1].Text = "#";
                listDftStyleStepCfg.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepName);             //步次名称
                listDftStyleStepCfg.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ControlParam);                //控制参数
                listDftStyleStepCfg.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_LimitVolt);                 //限定电压
                // Columns 5 to 8 join two looked-up strings: the Include_StepDF_Close prefix
                // followed by a unit word for current, voltage, time or capacity. The header text
                // therefore depends on both entries of the language table.
                listDftStyleStepCfg.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Close) + multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr);          //截止电流
                listDftStyleStepCfg.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Close) + multLangMng.GetLangStr(EnumLangID.Include_Unit_Volt);         //截止电压
                listDftStyleStepCfg.Columns[7].Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Close) + multLangMng.GetLangStr(EnumLangID.Include_Unit_Time);      //截止时间
                listDftStyleStepCfg.Columns[8].Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Close) + multLangMng.GetLangStr(EnumLangID.Include_Unit_Cap);      //截止容量
                listDftStyleStepCfg.Columns[10].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);      //电流上限
                listDftStyleStepCfg.Columns[11].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);    //电流下限
                listDftStyleStepCfg.Columns[12].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);     //电压上限
                listDftStyleStepCfg.Columns[13].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);           //电压下限
                listDftStyleStepCfg.Columns[9].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecCon);          //记录条件
                listDftStyleStepCfg.Columns[14].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);            //容量上限
                listDftStyleStepCfg.Columns[15].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);            //"电能上限
                listDftStyleStepCfg.Columns[16].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);        //电压查检时间
                listDftStyleStepCfg.Columns[17].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);     //最大单体电压保护值
                listDftStyleStepCfg.Columns[18].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);    //最小单体电压保护值
                listDftStyleStepCfg.Columns[19].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);     // 最大温度保护值
                listDftStyleStepCfg.Columns[20].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);    //最小温度保护值
                listDftStyleStepCfg.Columns[21].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);     //"电压差保护值";  
                listDftStyleStepCfg.Columns[22].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);      //"电流差保护值";                
                // The last column gets the other-parameters caption; no column above 23 is set for
                // this style.
                listDftStyleStepCfg.Columns[23].Text = multLangMng.GetLangStr(EnumLangID.Include_eUnit_OtherVar);     //其他参数
            }
            else if(mainForm.m_btStepStyle == 0) //Std
            {
                // Styles 0 and 1 share the same headers for columns 0 to 11. The standard style
                // sets nothing beyond column 11.
                listDftStyleStepCfg.Columns[0].Text = "";
                listDftStyleStepCfg.Columns[1].Text = "#";
                listDftStyleStepCfg.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepName);            //"步次名称";
                listDftStyleStepCfg.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepPrmt);      //"步次参数";
                listDftStyleStepCfg.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);        //"值";
                listDftStyleStepCfg.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CutCon);         //截止条件;
                listDftStyleStepCfg.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OpeSym);         //运算符号;
                listDftStyleStepCfg.Columns[7].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);        //值;
                listDftStyleStepCfg.Columns[8].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DelayTime);         //延时时间;
                listDftStyleStepCfg.Columns[9].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Jump);         //跳转;
                listDftStyleStepCfg.Columns[10].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_EndStep);           //"终止测试";
                listDftStyleStepCfg.Columns[11].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_InitStep);                   //"初始化" ;
            }            
            else if(mainForm.m_btStepStyle == 1)
            {
                // A style value other than 0, 1 or 2 matches no branch and leaves every header as
                // it was.
                listDftStyleStepCfg.Columns[0].Text = "";
                listDftStyleStepCfg.Columns[1].Text = "#";
                listDftStyleStepCfg.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepName);                          //"步次名称";
                listDftStyleStepCfg.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepPrmt);                          //"步次参数";
                listDftStyleStepCfg.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);                               //"值";
                listDftStyleStepCfg.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CutCon);                            //截止条件;
                listDftStyleStepCfg.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OpeSym);                            //运算符号;
                listDftStyleStepCfg.Columns[7].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);                               //值;
                listDftStyleStepCfg.Columns[8].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DelayTime);                         //延时时间;
                listDftStyleStepCfg.Columns[9].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Jump);                              //跳转;
                listDftStyleStepCfg.Columns[10].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_EndStep);                           //"终止测试";
                listDftStyleStepCfg.Columns[11].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_InitStep);                          //"初始化" ;
                // Columns 13 and 14 receive fixed text rather than a multLangMng lookup, so they
                // stay the same whatever language is selected. Column 12 is not written for this
                // style.
                listDftStyleStepCfg.Columns[13].Text = "记录条件";
                listDftStyleStepCfg.Columns[14].Text = "保护参数";
            }
        }
    }
}
