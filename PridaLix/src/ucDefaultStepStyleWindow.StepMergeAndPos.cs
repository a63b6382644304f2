/*
 * Moves a battery test's header data between a TestInfo record and this control's text boxes. It
 * also flattens the edited step table into the list that gets saved, and drives the
 * position-parameter panel for the step that is selected. SetTestInfoToGUI fills the controls from
 * m_testInfo, m_barcode and the fChgMaxVolt field. GetStepTS later reads the same controls back
 * into m_testInfo and fChgMaxVolt, then calls MergeMainAndCndStepTToStep. That merge turns
 * m_stepTCfg into the output step list. It folds condition steps into the step before them,
 * renumbers line IDs and computes the nesting layer and stack IDs of every cycle. Unit choices
 * come from mainForm.m_ParamUnit in both directions, and the mvcStackLayerID field is rebuilt on
 * each merge.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region StepInfo
        /// <summary>
        /// Fills the header controls from m_barcode and m_testInfo. Text fields are decoded from
        /// fixed-size byte buffers with the system default code page, which matches the encoding
        /// GetStepTS uses to write them. It also sets mainForm.m_nResetStepCurrID as a side effect.
        /// </summary>
        private void SetTestInfoToGUI()
        {
            string strDescPath;
            ChlParamUnitVal newUnit = mainForm.m_ParamUnit;


            if (m_barcode != null)
            {
                // The whole barcode byte array is decoded, so any NUL padding in it becomes part
                // of the text box text.
                string barcode = Encoding.Default.GetString(m_barcode.m_vcbtBarcode);
                textBoxBarcode.Text = barcode;
            }


            // With no test info, only the barcode is shown and every other control keeps its
            // previous content.
            if(null == m_testInfo)
            {
                return;
            }

            // 测试描述一项现在存储Nda文件（工作目录）存储路径
            strDescPath = Encoding.Default.GetString(m_testInfo.szDesc);
            if (m_bReadOnly)
            {
                // NUL padding is trimmed only in read-only mode. There an empty stored path is
                // replaced by one built by GetRealNDAPathByTestInfo from strNDAPath and the test
                // info. In edit mode the decoded text, padding included, goes straight to the text
                // box.
                strDescPath = strDescPath.Trim("\0".ToCharArray());
                if (strDescPath.Equals(""))
                {
                    strDescPath = GetRealNDAPathByTestInfo(strNDAPath, m_testInfo);
                }
            }
            itxtNDAPath.Text = strDescPath;



            // These four buffers are decoded in full without trimming. GetStepTS writes them back
            // with at least one trailing zero byte.
            itxtBatteryModel.Text = Encoding.Default.GetString(m_testInfo.szBatteryModel);

            itxtBatteryBatch.Text = Encoding.Default.GetString(m_testInfo.szBatch);

            itxtTestName.Text = Encoding.Default.GetString(m_testInfo.szStepName);

            itxtFileName.Text = Encoding.Default.GetString(m_testInfo.szFileName);

            {
                string strNom = "";
                string strFormat = "0.000";

                // The stored capacity is divided by 3600 to give mAh, for example 7200 gives 2.000.
                // It is then rescaled if another capacity unit is selected.
                float tempNom = (float)m_testInfo.fSpecCap * 1.0f / 3600.0f; // 换算成AH

                // A CapUnit of 0 or less, or a unit other than mAh or Wh, leaves the divided value
                // as it is. Wh multiplies by 3600 again, so a stored 7200 is shown as 7200 rather
                // than 2.
                if (newUnit.CapUnit > 0)
                {
                    if ((int)EnumUnitType.eUnit_mAh == newUnit.CapUnit)
                    {
                        tempNom *= 1.0f;
                    }
                    else if ((int)EnumUnitType.eUnit_Wh == newUnit.CapUnit)
                    {
                        tempNom *= 3600.0f;
                    }
                }
                // The number of decimals depends on magnitude. Values below 10 get three, values
                // from 10 up to 999 get two, and larger values get one. For example, 2.0 gives
                // "2.000", 150 gives "150.00" and 1200 gives "1200.0".
                if (tempNom < 10.0f)
                {
                    strFormat = "0.000";
                }
                else if (tempNom < 999.0f)
                {
                    strFormat = "0.00";
                    Misc.TrimFloatStrToSignificant(2,ref strNom);
                }
                else
                {
                    strFormat = "0.0";
                }
                // The format is built as a composite format string, for example "{0:0.00}", and
                // applied with the current culture.
                strNom = string.Format("{0:" + strFormat + "}", tempNom);
                itxtNominalCapacity.Text = strNom;
            }

      
           

            // Active material mass is shown without unit conversion, through float.ToString in the
            // current culture.
            itxtActiveMaterial.Text = m_testInfo.fMaterialQuality.ToString();

            string strNew;
            // fChgMaxVolt is a field of this control, not part of m_testInfo. It is shown in the
            // selected voltage unit, or in volts when VolUnit is 0 or less.
            if (newUnit.VolUnit > 0)
            {
                strNew = Misc.ChangeToString(fChgMaxVolt, (EnumUnitType)newUnit.VolUnit);
            }
            else
            {
                strNew = Misc.ChangeToString(fChgMaxVolt, EnumUnitType.eUnit_Volt);
            }
            strNew = Misc.TrimFloatStr(ref strNew);
            itxtMaxChgVolt.Text = strNew;


            // 可设置起始进度ID
            if(m_testInfo.dwStartFirstStepID > 0)
            {
                // Only a positive start ID is written to the text box; with 0 the box keeps
                // whatever text it had.
                itxtStartStepIdx.Text = m_testInfo.dwStartFirstStepID.ToString();
                mainForm.m_nResetStepCurrID = (int)m_testInfo.dwStartFirstStepID;
            }
            else
            {
                // The main form's reset step ID is set on every call and falls back to 1 when no
                // start ID is stored.
                mainForm.m_nResetStepCurrID = 1;
            }

            //是否上传至服务器

            if (m_testInfo.m_btUploadServer > 0)
            {
                // Any nonzero upload byte checks the box; GetStepTS writes back exactly 1 or 0.
                cBoxUpload.Checked = true;
            }
            else
            {
                cBoxUpload.Checked = false;
            }

        } //end SetTestInfoToGUI



        /// <summary>
        /// Passes the requested start step through SortNewStepID and shows the adjusted value. It
        /// returns that value so the caller can use the same number the text box now holds.
        /// </summary>
        public int SetNewStartID(int nStepID)
        {
            // The argument is replaced by SortNewStepID's result before it is displayed, so the
            // text box and the return value always agree.
            nStepID = SortNewStepID(nStepID);
            itxtStartStepIdx.Text = nStepID.ToString();

            return nStepID;
        }

        

        /// <summary>
        /// Reads the header controls back into m_testInfo and fChgMaxVolt, then rebuilds stepInfos
        /// from m_stepTCfg. It returns false, with strError set by the merge, when the step table
        /// cannot be converted. testInfo and bReadOnly are filled before or after the merge in
        /// either case.
        /// </summary>
        private bool GetStepTS(ref StepInfoTS stepInfos, ref TestInfo testInfo, ref bool bReadOnly, ref bool bOnlyTable, ref string strError)
        {
            float fTemp = 0.0f;
            ChlParamUnitVal newUnit = mainForm.m_ParamUnit;
            byte[] btSrc = new byte[1];

            // Batch text is cleaned the same way as model, test name and file name. Backslashes
            // and tabs are removed, and the other characters that Windows forbids in file names,
            // plus CR and LF, become '#'. For example, "A/B:C" becomes "A#B#C".
            string strTemp = itxtBatteryBatch.Text.Trim(); //批次
            strTemp = strTemp.Replace("\\", "");
            strTemp = strTemp.Replace("\t", "");
            strTemp = strTemp.Replace("*", "#");
            strTemp = strTemp.Replace("?", "#");
            strTemp = strTemp.Replace("/", "#");
            strTemp = strTemp.Replace("\r", "#");
            strTemp = strTemp.Replace("\n", "#");
            strTemp = strTemp.Replace("<", "#");
            strTemp = strTemp.Replace(">", "#");
            strTemp = strTemp.Replace("|", "#");
            strTemp = strTemp.Replace(":", "#");

            // At most 31 characters are kept, so one byte of the 32-byte limit stays free for the
            // terminating zero.
            if (strTemp.Length >= 32)
            {
                strTemp = strTemp.Substring(0, 31);
            }
            // A multi-byte code page can still produce more bytes than characters. The copy below
            // is therefore capped by byte count as well, which may cut the string in the middle of
            // a character.
            btSrc = System.Text.Encoding.Default.GetBytes(strTemp); // utf8  GB2312
            // The buffer is zeroed first, so bytes from a longer earlier value cannot remain after
            // a shorter new one.
            Array.Clear(m_testInfo.szBatch, 0, m_testInfo.szBatch.Length);
            // Copying at most Length - 1 bytes leaves the last byte of the buffer zero, so the
            // stored string is always terminated.
            Array.Copy(btSrc, m_testInfo.szBatch, Math.Min(btSrc.Length, m_testInfo.szBatch.Length - 1));

            // 电池型号
            strTemp = itxtBatteryModel.Text.Trim();
            // Battery model uses the same cleaning and the 31-character limit as the batch.
            strTemp = strTemp.Replace("\\", "");
            strTemp = strTemp.Replace("\t", "");
            strTemp = strTemp.Replace("*", "#");
            strTemp = strTemp.Replace("?", "#");
            strTemp = strTemp.Replace("/", "#");
            strTemp = strTemp.Replace("\r", "#");
            strTemp = strTemp.Replace("\n", "#");
            strTemp = strTemp.Replace("<", "#");
            strTemp = strTemp.Replace(">", "#");
            strTemp = strTemp.Replace("|", "#");
            strTemp = strTemp.Replace(":", "#");
            if (strTemp.Length >= 32)
            {
                strTemp = strTemp.Substring(0, 31);
            }
            btSrc = System.Text.Encoding.Default.GetBytes(strTemp); // utf8  GB2312
            Array.Clear(m_testInfo.szBatteryModel, 0, m_testInfo.szBatteryModel.Length);
            Array.Copy(btSrc, m_testInfo.szBatteryModel, Math.Min(btSrc.Length, m_testInfo.szBatteryModel.Length - 1));

            // Test name gets the same cleaning with a 63-character limit for its larger buffer.
            strTemp = itxtTestName.Text.Trim();
            strTemp = strTemp.Replace("\\", "");
            strTemp = strTemp.Replace("\t", "");
            strTemp = strTemp.Replace("*", "#");
            strTemp = strTemp.Replace("?", "#");
            strTemp = strTemp.Replace("/", "#");
            strTemp = strTemp.Replace("\r", "#");
            strTemp = strTemp.Replace("\n", "#");
            strTemp = strTemp.Replace("<", "#");
            strTemp = strTemp.Replace(">", "#");
            strTemp = strTemp.Replace("|", "#");
            strTemp = strTemp.Replace(":", "#");
            if (strTemp.Length >= 64)
            {
                strTemp = strTemp.Substring(0, 63);
            }
            btSrc = System.Text.Encoding.Default.GetBytes(strTemp); // utf8  GB2312
            Array.Clear(m_testInfo.szStepName, 0, m_testInfo.szStepName.Length);
            Array.Copy(btSrc, m_testInfo.szStepName, Math.Min(btSrc.Length, m_testInfo.szStepName.Length - 1));

            // File name uses the same cleaning and the 63-character limit as the test name.
            strTemp = itxtFileName.Text.Trim();
            strTemp = strTemp.Replace("\\", "");
            strTemp = strTemp.Replace("\t", "");
            strTemp = strTemp.Replace("*", "#");
            strTemp = strTemp.Replace("?", "#");
            strTemp = strTemp.Replace("/", "#");
            strTemp = strTemp.Replace("\r", "#");
            strTemp = strTemp.Replace("\n", "#");
            strTemp = strTemp.Replace("<", "#");
            strTemp = strTemp.Replace(">", "#");
            strTemp = strTemp.Replace("|", "#");
            strTemp = strTemp.Replace(":", "#");
            if (strTemp.Length >= 64)
            {
                strTemp = strTemp.Substring(0, 63);
            }
            btSrc = System.Text.Encoding.Default.GetBytes(strTemp); // utf8  GB2312
            Array.Clear(m_testInfo.szFileName, 0, m_testInfo.szFileName.Length);
            Array.Copy(btSrc, m_testInfo.szFileName, Math.Min(btSrc.Length, m_testInfo.szFileName.Length - 1));

            // 额定容量
            strTemp = itxtNominalCapacity.Text.Trim();
            // An empty or non-numeric capacity stores 0. Otherwise float.TryParse only validates
            // the text. The stored value comes from Misc.ChangeToValue, which converts the text
            // from the selected capacity unit, or from eUnit_Cap when none is set.
            if ("" == strTemp || false == float.TryParse(strTemp, out fTemp))
            {
                m_testInfo.fSpecCap = 0;
            }
            else
            {
                if (newUnit.CapUnit > 0)
                {
                    fTemp = (float)Misc.ChangeToValue(strTemp, (EnumUnitType)newUnit.CapUnit);
                }
                else
                {
                    fTemp = (float)Misc.ChangeToValue(strTemp, EnumUnitType.eUnit_Cap);
                }
                m_testInfo.fSpecCap = fTemp;
            }

            // 最高充电截止电压

            strTemp = itxtMaxChgVolt.Text.Trim();

            // The charge voltage goes to the fChgMaxVolt field, not into m_testInfo. An empty or
            // invalid entry sets it to 0, and otherwise it is converted from the selected voltage
            // unit or from volts.
            if ("" == strTemp || false == float.TryParse(strTemp, out fTemp))
            {
                fChgMaxVolt = 0;
            }
            else
            {
                if (newUnit.VolUnit > 0)
                {
                    fTemp = (float)Misc.ChangeToValue(strTemp, (EnumUnitType)newUnit.VolUnit);
                }
                else
                {
                    fTemp = (float)Misc.ChangeToValue(strTemp, EnumUnitType.eUnit_Volt);
                }
                fChgMaxVolt = fTemp;
            }
          

            // 活性物质
            strTemp = itxtActiveMaterial.Text.Trim();
            // Active material is stored exactly as parsed, with no unit conversion, or as 0 when
            // the text is empty or invalid.
            if ("" == strTemp || false == float.TryParse(strTemp, out fTemp))
            {
                m_testInfo.fMaterialQuality = 0;
            }
            else
            {
                m_testInfo.fMaterialQuality = fTemp;
            }


           
            //  是否上传


            if (cBoxUpload.Checked)
            {
                // The upload flag is stored as exactly 1 or 0, whatever byte value was read at
                // load time.
                m_testInfo.m_btUploadServer = 1;
            }
            else
            {
                m_testInfo.m_btUploadServer = 0;
            }

            // 进度开始ID
            strTemp = this.itxtStartStepIdx.Text.Trim();
            // The start step text is converted to an unsigned number; text that is not one is stored as 0.
            UInt32 nStartStepID;
            UInt32.TryParse(strTemp, out nStartStepID);
            m_testInfo.dwStartFirstStepID = nStartStepID;


            // testInfo is assigned before the merge, so the caller receives the header data even
            // when the merge returns false.
            testInfo = m_testInfo;
            // Only the merge decides the return value; both output lists in stepInfos are cleared
            // and rebuilt from m_stepTCfg on each call.
            bool flag = MergeMainAndCndStepTToStep(ref m_stepTCfg, ref stepInfos.m_vcStep, ref stepInfos.m_vcStepBgLine, ref strError);
            stepInfos.m_btDevType = (byte)m_nDevType;
            bReadOnly = m_bReadOnly;
            return flag;
        }


        /// <summary>
        /// Converts the editing list vcStepSrc into the output list vcStepDest and the parallel
        /// vcStepBgLine. Main steps are copied, and condition steps are merged into the main step
        /// before them. Afterwards each output step gets a line ID, a background line byte and a
        /// four-level cycle stack. Returns false with strError set for an unknown step type or for
        /// cycles nested deeper than four.
        /// </summary>
        private bool MergeMainAndCndStepTToStep(ref List<StepInfoT> vcStepSrc, ref List<StepInfoT> vcStepDest, ref List<byte> vcStepBgLine, ref string strError)
        {
            vcStepDest.Clear();//去掉转换前之前工步清空，解决修改过参数后再进行合并会出现BUG
            vcStepBgLine.Clear();
            int nCndStepFlag = 0;
            for (int i = 0; i < vcStepSrc.Count; i++)
            {
                switch (vcStepSrc[i].btStepType)
                {
                    case EnumStepType.stCondition:
                        {
                            //条件步骤的参数添加到之前步骤的停止条件中
                            if (0 == vcStepDest.Count)
                            {
                                // A condition that comes before any main step has nothing to
                                // attach to and is dropped.
                                continue;
                            }

                            nCndStepFlag++;

                            // Conditions always attach to the most recently added main step, so
                            // several consecutive conditions all accumulate on that same step.
                            int nLast = vcStepDest.Count - 1;

                            List<int> vcStopMenuPrmID = new List<int>();

                            // The 32 candidate indices correspond to the stop-condition enable
                            // bits checked below.
                            for (int j = 0; j < 32; j++)
                            {
                                vcStopMenuPrmID.Add(j);
                            }

                            {//目前仅单条件
                                // Only slot 0 of a condition step's stop parameters is carried
                                // over.
                                if (vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam[0] != null)
                                {
                                    int nUnusedCndPrmIndex = 0;
                                    // Finds the first disabled stop-condition bit on the target
                                    // step, enables it, and uses its index as the slot. For
                                    // example, with bits 0 and 1 already set, the condition goes
                                    // into slot 2. If all 32 bits are set, no slot is found, the
                                    // index stays 0 and slot 0 is overwritten.
                                    for (int k = 0; k < vcStopMenuPrmID.Count; k++)
                                    {
                                        if (vcStepDest[nLast].IsEnableStopCondPrmBit(vcStopMenuPrmID[k]))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            vcStepDest[nLast].SetStopCondPrmBit(vcStopMenuPrmID[k], true);
                                            nUnusedCndPrmIndex = k;
                                            break;
                                        }
                                    }
                                    vcStepDest[nLast].m_vcStopParamS.m_vcStopCondParam[nUnusedCndPrmIndex] = vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam[0];
                                }
                            }
                       

                            // Only the first enabled control bit, in this order, is transferred.
                            // Voltage limits copy the condition's control parameter into the
                            // target's voltage fields, current limits and bitStepCtlParam into its
                            // main control fields, and Param1 into its Param1 fields. The matching
                            // bit is then set on the target.
                            if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmt))
                            {
                                vcStepDest[nLast].dwCtlVolt = vcStepSrc[i].dwCtlParam;
                                vcStepDest[nLast].boCtlVoltValType = vcStepSrc[i].boCtlParamValType;
                                vcStepDest[nLast].dCtlVoltValue = vcStepSrc[i].dCtlParamValue;
                                vcStepDest[nLast].SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmt,true);
                            }
                            else if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmtRestore))
                            {
                                vcStepDest[nLast].dwCtlVolt = vcStepSrc[i].dwCtlParam;
                                vcStepDest[nLast].boCtlVoltValType = vcStepSrc[i].boCtlParamValType;
                                vcStepDest[nLast].dCtlVoltValue = vcStepSrc[i].dCtlParamValue;
                                vcStepDest[nLast].SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmtRestore, true);
                            }

                            else if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlCurrLmt))
                            {
                                vcStepDest[nLast].dwCtlParam = vcStepSrc[i].dwCtlParam;
                                vcStepDest[nLast].boCtlParamValType = vcStepSrc[i].boCtlParamValType;
                                vcStepDest[nLast].dCtlParamValue = vcStepSrc[i].dCtlParamValue;
                                vcStepDest[nLast].SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlCurrLmt, true);
                            }
                            else if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlCurrLmtRestore))
                            {
                                vcStepDest[nLast].dwCtlParam = vcStepSrc[i].dwCtlParam;
                                vcStepDest[nLast].boCtlParamValType = vcStepSrc[i].boCtlParamValType;
                                vcStepDest[nLast].dCtlParamValue = vcStepSrc[i].dCtlParamValue;
                                vcStepDest[nLast].SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlCurrLmtRestore, true);
                            }

                            else if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam1))
                            {
                                vcStepDest[nLast].dwCtlParam1 = vcStepSrc[i].dwCtlParam;
                                vcStepDest[nLast].boCtlParam1ValType = vcStepSrc[i].boCtlParamValType;
                                vcStepDest[nLast].dCtlParam1Value = vcStepSrc[i].dCtlParamValue;
                                vcStepDest[nLast].SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam1, true);
                            }

                            else if(vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam))
                            {
                                vcStepDest[nLast].dwCtlParam = vcStepSrc[i].dwCtlParam;
                                vcStepDest[nLast].boCtlParamValType = vcStepSrc[i].boCtlParamValType;
                                vcStepDest[nLast].dCtlParamValue = vcStepSrc[i].dCtlParamValue;
                                vcStepDest[nLast].SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam, true);
                            }

                        }
                        break;


                    // Additional condition steps are skipped and produce no output entry.
                    case EnumStepType.stConditionAdd:
                        break;

                    case EnumStepType.stChgCurr:
                    case EnumStepType.stDChgCurr:
                    case EnumStepType.stChgVolt:
                    case EnumStepType.stRest:
                    case EnumStepType.stCycle:
                    case EnumStepType.stStop:
                    case EnumStepType.stChgCurrVolt:
                    case EnumStepType.stDChgPower:
                    case EnumStepType.stChgPower:
                    case EnumStepType.stDChgRes:
                    case EnumStepType.stChgRes:
                    case EnumStepType.stMeasureRes:
                    case EnumStepType.stPause:
                    case EnumStepType.stCycVolt:
                    case EnumStepType.stLCCCCV:
                    case EnumStepType.stPulse:
                    case EnumStepType.stSim:
                    case EnumStepType.stPCCCV:
                    case EnumStepType.stDChgVolt:
                    case EnumStepType.stDChgCurrVolt:
                    case EnumStepType.stChgPowerVolt:
                    case EnumStepType.stDChgPowerVolt:
                        {
                            {
                                // The edits below are made on the copy produced by
                                // DeepCloneBySelf, and the list entry in vcStepSrc is not changed
                                // by this method.
                                StepInfoT CndStepInfo = new StepInfoT();
                                vcStepSrc[i].DeepCloneBySelf(ref CndStepInfo);
                                {
                                    // A fresh stop-condition set replaces the cloned one. Each
                                    // non-null condition of the source is re-added in its original
                                    // order through Add with a flag of 0.
                                    CndStepInfo.m_vcStopParamS = new StopCondParamS();

                                    nCndStepFlag = 0;
                                    for (int j = 0; j < vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam.Length; j++)
                                    {
                                        if (null != vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam[j])
                                        {
                                            //添加工步停止条件到当前工步
                                            CndStepInfo.m_vcStopParamS.Add(vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam[j], nCndStepFlag);
          
                                        }
                                    }
                                }
                                // Voltage control fields are kept only when the voltage limit or
                                // its restore bit is enabled, and Param1 fields only when the
                                // Param1 bit is enabled. Otherwise they are zeroed so that stale
                                // values are not saved.
                                if (false == vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmt) && false == vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmtRestore))
                                {
                                    CndStepInfo.dwCtlVolt = 0;
                                    CndStepInfo.boCtlVoltValType = false;
                                    CndStepInfo.dCtlVoltValue = 0;

                                }
                                if (false == vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam1))
                                {
                                    CndStepInfo.dwCtlParam1 = 0;
                                    CndStepInfo.boCtlParam1ValType = false;
                                    CndStepInfo.dCtlParam1Value = 0;
                                }

                                vcStepDest.Add(CndStepInfo);
                            }
                        }
                        break;

                    // Custom steps are copied like main steps, but they also get bitChlCode
                    // handling and an explicit choice of control fields.
                    case EnumStepType.stConstom://自定义工步
                        {
                            StepInfoT MainStepInfo = new StepInfoT();
                            vcStepSrc[i].DeepCloneBySelf(ref MainStepInfo);

                            //条件步骤总停止参数从第一个开始存储(2级工步目前均使用第一个停止条件)
                            MainStepInfo.m_vcStopParamS = new StopCondParamS();

                            nCndStepFlag = 0;
                            for (int k = 0; k < vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam.Length; k++)
                            {
                                if (null != vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam[k])
                                {
                                    //添加工步停止条件到当前工步
                                    MainStepInfo.m_vcStopParamS.Add(vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam[k], nCndStepFlag);
                                }

                                
                            }

                            // CA自定义工步转换为自定义工步
                            MainStepInfo.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitChlCode, true);

                            // Unlike ordinary steps, only the plain voltage limit bit keeps the
                            // voltage fields here; the restore bit alone does not.
                            if (false == vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmt))
                            {
                                MainStepInfo.dwCtlVolt = 0;
                                MainStepInfo.boCtlVoltValType = false;
                                MainStepInfo.dCtlVoltValue = 0;
                            }
                            if (false == vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam1))
                            {
                                MainStepInfo.dwCtlParam1 = 0;
                                MainStepInfo.boCtlParam1ValType = false;
                                MainStepInfo.dCtlParam1Value = 0;
                            }


                            // bitChlCode, set above, stays set only when none of the voltage
                            // limit, current limit, current restore or Param1 bits is enabled. The
                            // voltage limit and Param1 branches also zero the main control fields,
                            // so only one control parameter stays active.
                            if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmt))
                            {
                                MainStepInfo.dwCtlVolt = vcStepSrc[i].dwCtlVolt;
                                MainStepInfo.boCtlVoltValType = vcStepSrc[i].boCtlVoltValType;
                                MainStepInfo.dCtlVoltValue = vcStepSrc[i].dCtlVoltValue;

                                MainStepInfo.dwCtlParam = 0;
                                MainStepInfo.boCtlParamValType = false;
                                MainStepInfo.dCtlParamValue = 0;

                                MainStepInfo.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmt, true);
                       
                                MainStepInfo.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitChlCode, false);
                            }
                            else if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlCurrLmt))
                            {
                                MainStepInfo.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitChlCode, false);
                            }
                            else if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlCurrLmtRestore))
                            {
                                MainStepInfo.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitChlCode, false);
                            }
                            else if (vcStepSrc[i].IsEnableCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam1))
                            {
                                MainStepInfo.dwCtlParam1 = vcStepSrc[i].dwCtlParam1;
                                MainStepInfo.boCtlParam1ValType = vcStepSrc[i].boCtlParam1ValType;
                                MainStepInfo.dCtlParam1Value = vcStepSrc[i].dCtlParam1Value;

                                MainStepInfo.dwCtlParam = 0;
                                MainStepInfo.boCtlParamValType = false;
                                MainStepInfo.dCtlParamValue = 0;

                                MainStepInfo.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlParam1, true);

                                MainStepInfo.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitChlCode, false);
                            }
                            vcStepDest.Add(MainStepInfo);
                        }
                        break;

                    default:
                        // An unlisted step type raises a trace assertion and ends the merge.
                        // vcStepDest keeps whatever steps were added before that type was reached.
                        Trace.Assert(false, multLangMng.GetLangStr(EnumLangID.Mac_Error_IllegalLogic));
                        strError = multLangMng.GetLangStr(EnumLangID.Mac_Error_IllegalLogic);
                        return false;
                }
            }

            // 工步线条ID
            for (int i = 0; i < vcStepDest.Count; i++)
            {
                // The background line byte is the step's previous line ID plus one, wrapping above
                // 255 because of the byte cast. For example, a step whose wStepLineID was 0 gets
                // 1.
                vcStepBgLine.Add((byte)(vcStepDest[i].wStepLineID + 1));//老类型

                // Line IDs are rewritten as 1-based positions, so the third output step always
                // gets 3 whatever it had before.
                vcStepDest[i].wStepLineID = i + 1;//switch.StepID 与进度表对应

                // The new-type background line field gets the same byte that was just added to
                // vcStepBgLine at the same index.
                vcStepDest[i].btStepBgLine = vcStepBgLine[i];//新类型，数据库专用
                // All four stack levels are zeroed so the assignment pass at the end can treat a
                // zero first level as "not yet in a cycle".
                for (int j = 0; j < 4; j++)
                {
                    vcStepDest[i].btCycleStackID[j] = 0;//清除循环栈头
                }
            }


            //以下代码来自设备端
            // 循环工步，建立工步层次
            List<CYCLE_LAYER_DATA> vcCycLoopLayer = new List<CYCLE_LAYER_DATA>();
            // One layer record is made per cycle step, in output order. The begin step comes from
            // the cycle's control value and the end step from the cycle step's own dwStepID.
            for (int i = 0; i < vcStepDest.Count; i++)
            {
                if (vcStepDest[i].btStepType == EnumStepType.stCycle)
                {
                    CYCLE_LAYER_DATA cycleItem = new CYCLE_LAYER_DATA(0);
                    // The control value is truncated to an unsigned integer, so a value of 3.0
                    // means the loop starts at step 3.
                    cycleItem.dwBgnStepId = (UInt32)(vcStepDest[i].dCtlParamValue);
                    cycleItem.dwStepID = (UInt32)(vcStepDest[i].dwStepID);//现在修正为老类型
                    cycleItem.LayerValue = 0;
                    for (int j = 0; j < 4; j++)
                    {
                        cycleItem.cycStack[j] = 0;
                    }
                    vcCycLoopLayer.Add(cycleItem);
                }
            }

            // 计算循环工步的层次
            for (int i = 0; i < vcCycLoopLayer.Count; i++)
            {
                // Every cycle starts at layer 1. Each element is read, changed and stored back,
                // which also works when CYCLE_LAYER_DATA is a value type.
                CYCLE_LAYER_DATA loop = vcCycLoopLayer[i];
                loop.LayerValue = 1;
                vcCycLoopLayer[i] = loop;
            }
            // Cycles are walked from the last to the first. An earlier cycle whose range starts at
            // or after a later cycle's start, or that overlaps that start, is treated as inside it
            // and gets one layer more. For example, A on steps 1–3 and B on steps 1–5 give B layer
            // 1 and A layer 2. Walking backwards means a cycle's own layer is final before it
            // raises the cycles it contains.
            for (int end = vcCycLoopLayer.Count - 1; vcCycLoopLayer.Count > 0 && end >= 0; end--)
            {
                for (int bgn = end - 1; bgn >= 0; bgn--)
                {
                    if ((vcCycLoopLayer[bgn].dwBgnStepId >= vcCycLoopLayer[end].dwBgnStepId) ||
                         ((vcCycLoopLayer[bgn].dwStepID > vcCycLoopLayer[end].dwBgnStepId) &&
                         (vcCycLoopLayer[bgn].dwBgnStepId < vcCycLoopLayer[end].dwBgnStepId)
                          ))
                    {
                        CYCLE_LAYER_DATA tempLoop = vcCycLoopLayer[bgn];
                        tempLoop.LayerValue = vcCycLoopLayer[end].LayerValue + 1;
                        // A layer is only ever raised, so a cycle inside several others keeps the
                        // deepest value found.
                        if (vcCycLoopLayer[bgn].LayerValue < tempLoop.LayerValue)
                        {
                            vcCycLoopLayer[bgn] = tempLoop;
                        }
                    }
                }
            }

            // 回填循环工步数据
            int m = 0;
            // Cycle steps in vcStepDest and the records in vcCycLoopLayer were created in the same
            // order, so the m-th cycle step receives the m-th record's layer.
            for (int i = 0; i < vcStepDest.Count; i++)
            {
                if (vcStepDest[i].btStepType == EnumStepType.stCycle && m < vcCycLoopLayer.Count)
                {
                    vcStepDest[i].dwCndLoopLayer = vcCycLoopLayer[m].LayerValue;
                    m++;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                // mvcStackLayerID holds one counter per layer. It is reset on every merge, so
                // cycle IDs restart at 1 for each layer.
                mvcStackLayerID[i] = 0;
            }
            // 计算循环工步的层次对应的StackID
            for (int i = 0; i < vcCycLoopLayer.Count; i++)
            {
                CYCLE_LAYER_DATA loop = vcCycLoopLayer[i];

                // Layers above 4 make the merge fail. dwCndLoopLayer has already been written to
                // the cycle steps at this point.
                if (loop.LayerValue > 4)//最大层次值为4
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_CycleDept) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_GreMaxDept);//循环深度大于最大允许值
                    return false;
                }

                // Each cycle takes the next ID of its own layer and stores it in that layer's
                // stack slot. For example, two layer-1 cycles and one layer-2 cycle get IDs 1, 2
                // and 1, with stacks [1,0,0,0], [2,0,0,0] and [0,1,0,0].
                if (loop.LayerValue == 1)
                {
                    loop.CycleID = mvcStackLayerID[0] + 1;
                    loop.cycStack[0] = loop.CycleID;
                    mvcStackLayerID[0]++;
                }
                else if (loop.LayerValue == 2)
                {
                    loop.CycleID = mvcStackLayerID[1] + 1;
                    loop.cycStack[1] = loop.CycleID;
                    mvcStackLayerID[1]++;
                }
                else if (loop.LayerValue == 3)
                {
                    loop.CycleID = mvcStackLayerID[2] + 1;
                    loop.cycStack[2] = loop.CycleID;
                    mvcStackLayerID[2]++;
                }
                else if (loop.LayerValue == 4)
                {
                    loop.CycleID = mvcStackLayerID[3] + 1;
                    loop.cycStack[3] = loop.CycleID;
                    mvcStackLayerID[3]++;
                }
                vcCycLoopLayer[i] = loop;
            }

            // 回填循环堆栈
            for (int end = vcCycLoopLayer.Count - 1; vcCycLoopLayer.Count > 0 && end >= 0; end--)
            {
                // loopend is read after all later cycles have pushed their IDs into it, so it
                // already holds its full chain of outer IDs.
                CYCLE_LAYER_DATA loopend = vcCycLoopLayer[end];
                for (int bgn = end - 1; bgn >= 0; bgn--)
                {
                    if ((vcCycLoopLayer[bgn].dwBgnStepId >= vcCycLoopLayer[end].dwBgnStepId) ||
                         ((vcCycLoopLayer[bgn].dwStepID > vcCycLoopLayer[end].dwBgnStepId) &&
                         (vcCycLoopLayer[bgn].dwBgnStepId < vcCycLoopLayer[end].dwBgnStepId)
                          ))
                    {
                        // A contained cycle inherits the outer cycle's slots up to the outer
                        // cycle's layer, keeping its own deeper slot. For example, B [1,0,0,0]
                        // containing A [0,1,0,0] gives A [1,1,0,0]. A layer-4 cycle passes nothing
                        // on.
                        CYCLE_LAYER_DATA loopbgn = vcCycLoopLayer[bgn];

                        // 识别, 只传递上层循环的ID
                        if (loopend.LayerValue == 1)
                        {
                            loopbgn.cycStack[0] = loopend.cycStack[0];
                        }
                        else if (loopend.LayerValue == 2)
                        {
                            loopbgn.cycStack[0] = loopend.cycStack[0];
                            loopbgn.cycStack[1] = loopend.cycStack[1];
                        }
                        else if (loopend.LayerValue == 3)
                        {
                            loopbgn.cycStack[0] = loopend.cycStack[0];
                            loopbgn.cycStack[1] = loopend.cycStack[1];
                            loopbgn.cycStack[2] = loopend.cycStack[2];
                        }
                        vcCycLoopLayer[bgn] = loopbgn;
                    }
                }
            }

            // 赋值循环栈到工步各个循环工步栈卡
            for (int j = 0; vcCycLoopLayer.Count > 0 && j < vcCycLoopLayer.Count; j++)
            {
                // Steps are matched by dwStepID against each cycle's begin and end IDs. A step
                // already holding a nonzero first stack level is skipped, so a step covered by
                // several cycles keeps the stack of the first cycle in list order that covers it.
                CYCLE_LAYER_DATA item = vcCycLoopLayer[j];
                for (int k = 0; k < vcStepDest.Count; k++)
                {
                    if (vcStepDest[k].dwStepID <= (UInt32)item.dwStepID && vcStepDest[k].dwStepID >= (UInt32)item.dwBgnStepId && 0 >= vcStepDest[k].btCycleStackID[0])
                    {
                        for (int j1 = 0; j1 < 4; j1++)
                        {
                            vcStepDest[k].btCycleStackID[j1] = (byte)item.cycStack[j1];
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Uses a 1-based row into m_dataAdv and m_stepTCfg and dispatches on the row's step type
        /// to the matching position-parameter reader. Rows outside 1..m_dataAdv.Count return at
        /// once.
        /// </summary>
        private void getStepTPos(int installStepRow)
        {
   
            // 通过工步ID查询类型
            if (installStepRow <= 0 || installStepRow > m_dataAdv.Count)
            {
                return;
            }
            // The step type comes from m_dataAdv and the step data from m_stepTCfg at the same
            // index, so both lists are read in row order.
            EnumStepType stepTypeMenuID = m_dataAdv[installStepRow - 1].dwStepType;
            StepInfoT posStepInfo = m_stepTCfg[installStepRow - 1];


            // Ordinary charge, discharge and rest types share one reader; resistance measurement
            // and pulse steps have their own. Control types and every other type fall through to
            // the empty default.
            switch (stepTypeMenuID)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stRest:

                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:



                    case EnumStepType.stDChgCurrVolt:
                    case EnumStepType.stChgPowerVolt:
                    case EnumStepType.stDChgPowerVolt:
                    {
                        getTCommonPosParam(ref posStepInfo);
                    }
                    break;

                //一个扩展类型的电阻工步
                case EnumStepType.stMeasureRes:
                    getMeasurePosParam(ref posStepInfo);
                    break;

                case EnumStepType.stPulse:
                    getPulsePosParam(ref posStepInfo);
                    break;
                //控制语句
                case EnumStepType.stCycle:
                case EnumStepType.stStop:
                case EnumStepType.stPause:
                case EnumStepType.stCycVolt: //周期控制 多了控制电压
                case EnumStepType.stLCCCCV:
              
                case EnumStepType.stSim:
              
                case EnumStepType.stPCCCV:

                case EnumStepType.stDChgVolt:
                default:
                    {
                    }
                    break;
            }
        }

      
       
       
        // 常规工步充电电流参数
        private void getTCommonPosParam(ref StepInfoT stepInfo)
        {
          
        }


        private void getPulsePosParam(ref StepInfoT stepInfo)
        {
        
        }


        public void getMeasurePosParam(ref StepInfoT stepInfo)
        {
                     
        }

        /// <summary>
        /// Updates the parameter-panel controls for a 1-based row of m_dataAdv: the copy button's
        /// caption, current-mode flags, the normal parameter fields and the visible section. Rows
        /// outside 1..m_dataAdv.Count change nothing.
        /// </summary>
        private void setStepTPos(int currMainRow)
        {
            if (currMainRow <= 0 || currMainRow > m_dataAdv.Count)
            {
                return;
            }
            EnumStepType stepTypeMenuID = m_dataAdv[currMainRow - 1].dwStepType;
          

            // The button caption is made from two language strings around the step type's display
            // name, so it names the step type the parameters would be copied to.
            string barTxt = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType)
                    + @" " + Misc.EnumStepTypeToStr(stepTypeMenuID) + multLangMng.GetLangStr(EnumLangID.BuildTest_Steps);
            btnParamToStepType.Text = barTxt;


            // The StepInfoT taken from m_stepTCfg is passed by ref into setTNormalPosParam, and
            // the cycle, pause and stop branches read the same entry again from the list.
            StepInfoT posStepInfo = m_stepTCfg[currMainRow - 1];
            switch (stepTypeMenuID)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stChgVolt: 
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                

                case EnumStepType.stCycVolt: //周期控制 多了控制电压
                case EnumStepType.stSim:

    
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                case EnumStepType.stConstom:
                    {
                        // Ordinary and custom step types show section 0 with the normal fields,
                        // and editing follows mainForm's read-only flag.
                        setCurrModePos(posStepInfo);
                        setTNormalPosParam(ref posStepInfo);
                        showStepPos(0, mainForm.m_bReadOnly);
                    }
                    break;
                case EnumStepType.stRest:
                case EnumStepType.stMeasureRes:
                    {
                        setCurrModePos(posStepInfo);
                        setTNormalPosParam(ref posStepInfo);
                        showStepPos(0, mainForm.m_bReadOnly);
                    }
                    break;
                // Pulse steps show section 0 before loading the normal fields. They also disable
                // the recording group and rename the parameter group for this step.
                case EnumStepType.stPulse:
                    {
                        setCurrModePos(posStepInfo);
                        showStepPos(0, mainForm.m_bReadOnly);
                        setTNormalPosParam(ref posStepInfo);
                        gpbRecordPrm.Enabled = false;
                        setgpbPosParamName(m_stepTCfg[currMainRow - 1]);
                    }
                    break;
                // Cycle steps show section 4 and refresh the whole panel for the cycle type
                // without loading the normal fields.
                case EnumStepType.stCycle:
                    {
                        setCurrModePos(m_stepTCfg[currMainRow - 1]);
                        showStepPos(4, mainForm.m_bReadOnly);
                        refreshAllPosParam(EnumStepType.stCycle);
                        setgpbPosParamName(m_stepTCfg[currMainRow - 1]);
                    }
                    break;
                case EnumStepType.stPause:
                    {
                        setCurrModePos(m_stepTCfg[currMainRow - 1]);

                        setTNormalPosParam(ref posStepInfo);
                        showStepPos(4, mainForm.m_bReadOnly);
                        refreshAllPosParam(EnumStepType.stPause);
                        setgpbPosParamName(m_stepTCfg[currMainRow - 1]);
                    }
                    break;
                // Stop steps only refresh the panel for the stop type and rename the group; they
                // do not change the shown section or the current-mode flags.
                case EnumStepType.stStop:

                    refreshAllPosParam(EnumStepType.stStop);
                    setgpbPosParamName(m_stepTCfg[currMainRow - 1]);
                    break;

                // These types, and any type not listed, leave the panel as it is apart from the
                // button caption.
                case EnumStepType.stLCCCCV:
               
                case EnumStepType.stPCCCV:

                case EnumStepType.stDChgVolt:

                default:
                    break;
            }
        }

      
        private void setCurrModePos(StepInfoT stepInfo)
        {
            UInt32 dwLimitFlags = stepInfo.dwStepCurrMode;

            UInt32 dwInitFlags = stepInfo.dwStepCurrMode;
            dwInitFlags &= 0x2;//获取设备当前恒流恒压控制状态 
   

        }

        // 获取工步操作选项
        private string getStepOptions(EnumStepType btStepType, UInt32 dwOptions)
        {
            // Builds a four-character Y/N string from bits 0x04, 0x08, 0x10 and 0x20 of dwOptions,
            // in that order. Condition steps always get an empty string.
            string str = "";
            // 条件无参数
            if (btStepType == EnumStepType.stCondition || btStepType == EnumStepType.stConditionAdd)
            {
                return str;
            }

            // Only bits 2 to 5 matter. For example, dwOptions 0x14 gives flag 0x14 and the string
            // "YNYN".
            UInt32 flag = dwOptions & 0x3c; // 0011 1100 = 60

            // (1)
            UInt32 null1 = flag;
            null1 &= 0x04;
            if (null1 > 0)
            {
                str += "Y";
            }
            else
            {
                str += "N";
            }

            // (2)
            UInt32 reserved = flag;
            reserved &= 0x08;
            if (reserved > 0)
            {
                str += "Y";
            }
            else
            {
                str += "N";
            }

            // (3)
            {
                UInt32 null3 = flag;
                null3 &= 0x10;
                if (null3 > 0)
                {
                    str += "Y";
                }
                else
                {
                    str += "N";
                }
            }

            {
                if ((flag & 0x20) > 0)
                {
                    str += "Y";
                }
                else
                {
                    str += "N";
                }
            }
            return str;
        }


        // 设置工步操作选项
        private void setStepOptions(ref StepInfoT stepInfo, UInt32 dwFlags)
        {
            // Options are ORed into the step's existing current-mode word. A bit that is already
            // set is never cleared; for example, mode 0x02 with flags 0x0C becomes 0x0E.
            UInt32 temp = stepInfo.dwStepCurrMode;//直接赋到这里，DVStartMode flag设置时无须拼接，直接赋值就行


            // 读取当前的选项参数
            dwFlags &= 0x3C;

            // 合并3个选项的参数
            temp = dwFlags | temp;

            stepInfo.dwStepCurrMode = temp;
        }


        /// <summary>
        /// Renders an SMBus action as text. It gives "Read 0x" or "Write 0x", the two-digit
        /// address, a space, and then either the variable name or, for writes, the value bytes. For
        /// example, a verified write of 0x01 0xA0 to 0x0B gives "Write 0x0b 01 a0 Verify".
        /// </summary>
        private string getCombineSetSMB(SetSMBSt SMBst)
        {
            string setSMBStr = "";
            if (SMBst.btReadWrite == (byte)EnumSMBFlag.Read)
            {
                setSMBStr = "Read 0x";
            }
            else if (SMBst.btReadWrite == (byte)EnumSMBFlag.Write || SMBst.btReadWrite == (byte)EnumSMBFlag.WriteWord)
            {
                setSMBStr = "Write 0x";
            }
            
            // Convert.ToString with base 16 yields lowercase hex, and PadLeft keeps single digits
            // two wide, so 0x0B prints as "0b". An unknown read/write flag leaves the prefix
            // empty.
            setSMBStr += Convert.ToString(SMBst.btActionAddr, 16).PadLeft(2, '0');

            setSMBStr += " ";
            // A variable name takes precedence over literal bytes. A read without a variable ends
            // with just the trailing space.
            if (SMBst.bWriteVar)
            {
                setSMBStr += new string(SMBst.m_vcWriteVarName);
            }
            else if (SMBst.btReadWrite ==(byte)EnumSMBFlag.Write || SMBst.btReadWrite == (byte)EnumSMBFlag.WriteWord)
            {
                string actionHexStr = "";
                // btActionBytes sets how many bytes of m_vcbtWriteVal are printed, so it must not
                // exceed that array's length.
                for (int i = 0; i < SMBst.btActionBytes; i++)
                {
                    if (i > 0)
                    {
                        actionHexStr += " ";
                    }
                    actionHexStr += Convert.ToString(SMBst.m_vcbtWriteVal[i], 16).PadLeft(2, '0');
                }
                setSMBStr += actionHexStr;
                if (SMBst.bReadVerify)
                {
                    setSMBStr += " Verify";
                }
            }
            return setSMBStr;
        }
        /// <summary>
        /// Disables all protection, environment and recovery text boxes and both copy buttons when
        /// the main form is read-only. When it is not, nothing is changed, so controls disabled
        /// earlier stay disabled.
        /// </summary>
        private void setTNormalPosParamEnable(bool bReadOnlye)
        {
            if (mainForm.m_bReadOnly)
            {
                itxtBoxPrtVoltUpper.Enabled = false;
                itxtBoxPrtVoltLower.Enabled = false;
                itxtBoxPrtCurrUpper.Enabled = false;
                itxtBoxPrtCurrLower.Enabled = false;
                itxtBoxPrtCapUpper.Enabled = false;
                itxtBoxPrtTempUpper.Enabled = false;
                itxtBoxPrtTempLower.Enabled = false;
                itxtBoxPrtEngUpper.Enabled = false;
                itxtBoxPrtCurrDiff.Enabled = false;
                itxtBoxPrtVoltDiff.Enabled = false;
                itxtBoxWorkTemp.Enabled = false;
                itxtBoxTempUpper.Enabled = false;
                itxtBoxTempLower.Enabled = false;
                itxtBoxRH.Enabled = false;
                itxtBoxRHUpper.Enabled = false;
                itxtBoxRHLower.Enabled = false;
                itxtBoxSettlingtime.Enabled = false;
                itxtBoxTimeOut.Enabled = false;
                itxtBoxRcrTime.Enabled = false;
                itxtBoxRcrCurr.Enabled = false;
                itxtBoxRcrVolt.Enabled = false;
                itxtBoxPrtVoltInspect.Enabled = false;
                itxtBoxPrtOpenVoltLower.Enabled = false;
                itxtBoxPrtOpenVoltUpper.Enabled = false;
                itxtBoxPrtSingleVoltLower.Enabled = false;
                itxtBoxPrtSingleVoltUpper.Enabled = false;

                btnParamToStepType.Enabled = false;
                btnPrtParamToAll.Enabled = false;

            }
        }


        #endregion

    }
}
