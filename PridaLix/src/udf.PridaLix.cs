/*
 * Validates a test's step table before it runs or is saved, decides which cells of the step list
 * view can be edited, and opens the matching in-place editor, all as members of one UserControl
 * class. stepsParamsCheck and stepsParamsCheckWithSave follow the same path. GetStepTS builds a
 * StepInfoTS and a TestInfo from the control's data, then a fixed series of checkers each add
 * st_ErrorRcr entries to one list, and stepCheckWindow shows that list and reports whether the
 * user chose to continue. EditSubLabel sends every edit through IsEditable first. IsEditable reads
 * the step type, modeArg, endCond and bitMap of the clicked row in m_dataAdv, and sometimes the
 * one or two rows above it. cleanMsgSubPackTAddSAndDBCFiles empties the message sub-pack
 * collections held by mainForm and resets this control's DBC file state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Empties every message sub-pack collection reachable from mainForm and forgets the loaded
        /// DBC file, so later code sees no sub-packs and bHasLoadDBCFile false. Each entry's inner
        /// list is cleared before the outer list drops the entries, so any other holder of one of
        /// those entries also sees it empty.
        /// </summary>
        private void cleanMsgSubPackTAddSAndDBCFiles()
        {
            MsgSubPackTAddS msgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
            MsgSubPackTS busSubPackTS = mainForm.m_BusSubPackTS;
            // Count() is evaluated on every pass, but nothing inside the loop changes the outer
            // list, so the loop covers every entry present at the start.
            for (int i = 0; i < msgSubPackTAddS.m_vcMsgSubPackTAdds.Count(); i++)
            {
                if (msgSubPackTAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count() > 0)
                {
                    msgSubPackTAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Clear();
                }
            }
            // The bus sub-pack list is emptied as a whole; its entries are not walked one by one
            // the way the sub-pack add entries are above.
            busSubPackTS.m_vcMsgSubPackT.Clear();
            msgSubPackTAddS.m_vcMsgSubPackTAdds.Clear();
            // The flag and the path are reset together, so no DBC file is marked as loaded while a
            // stale path remains.
            this.bHasLoadDBCFile = false;
            this.strDBCFileFullPath = "";
        }


/// <summary>
/// Menu handler that runs the full step check with the result dialog shown. It does nothing while
/// m_currRow is negative, ignores the returned bool, and clears m_bCtrl after the check and any
/// dialog have finished, whatever the outcome.
/// </summary>
private void menuItemCheckSteps_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }
            stepsParamsCheck(true, false, false, true);
            m_bCtrl = false;
        }
        /// <summary>
        /// Builds the step and test data, runs every checker and reports the outcome. It returns
        /// true only when all checks pass and, if a dialog was shown, the user closed it with OK
        /// and chose start (m_bStart). When bShowCheckDlg is false the dialog still appears if any
        /// check failed, so a caller only avoids the dialog on success. bStepError starts true and
        /// becomes false on any failure, and it is the value the return logic tests.
        /// </summary>
        public bool stepsParamsCheck(bool bShowCheckDlg, bool bFromStart, bool bShowButton, bool bShowFlg)
        {
            // Detect error type 1: StepInfoTS  Error;       2: TestInfo Error;    3:StepInfo Error: One step one error, could be more than one step error
            // Detect error info:   Has AnalyseInfo strError
            bool bStepError = true;

            List<UNIT_INFO> cUnitTemp = new List<UNIT_INFO>(this.m_vcUnitRng);
            List<Chl> cChlTemp = new List<Chl>(this.m_vcChl);

            int nMainChl = cChlTemp.Count;
            int nAuxChl = cChlTemp.Count;
            for (int i = 0; i < cChlTemp.Count; i++)
            {
                if (cChlTemp[i].m_btChlIDAuxChlIndex == 0)
                {
                    nMainChl = i;
                    break;
                }
            }
            if (nMainChl != cChlTemp.Count)
            {
                for (int i = 0; i < cChlTemp.Count; i++)
                {
                    if ((cChlTemp[i].m_btChlIDAuxChlIndex == 0)
                        && (cChlTemp[i].m_btDevType == cChlTemp[nMainChl].m_btDevType)
                        && (cChlTemp[i].m_dwMidNuid == cChlTemp[nMainChl].m_dwMidNuid)
                        && (cChlTemp[i].m_btUnitID == cChlTemp[nMainChl].m_btUnitID)
                        && (cChlTemp[i].m_btPhyChlID == cChlTemp[nMainChl].m_btPhyChlID))
                    {
                        nAuxChl = i;
                        break;
                    }
                }

                cChlTemp.Clear();
                cUnitTemp.Clear();
                cChlTemp.Add(this.m_vcChl[nMainChl]);
                for (int j = 0; j < this.m_vcUnitRng.Count; j++)
                {
                    if ((this.m_vcChl[nMainChl].m_btUnitID == this.m_vcUnitRng[j].m_btUnitNo)
                        && (this.m_vcChl[nMainChl].m_dwUnitNuid == this.m_vcUnitRng[j].m_dwUnitNuid))
                    {
                        cUnitTemp.Add(this.m_vcUnitRng[j]);
                        break;
                    }
                }
                if (nAuxChl != this.m_vcChl.Count)
                {
                    cChlTemp.Add(this.m_vcChl[nAuxChl]);
                    for (int j = 0; j < this.m_vcUnitRng.Count; j++)
                    {
                        if ((this.m_vcChl[nAuxChl].m_btUnitID == this.m_vcUnitRng[j].m_btUnitNo)
                            && (this.m_vcChl[nAuxChl].m_dwUnitNuid == this.m_vcUnitRng[j].m_dwUnitNuid))
                        {
                            cUnitTemp.Add(this.m_vcUnitRng[j]);
                            break;
                        }
                    }
                }
            }
            if ((cChlTemp.Count != 0) && (cUnitTemp.Count != 0))
            {
                byte btDevType = cChlTemp[0].m_btDevType;
            }
            // This runs on every call, before GetStepTS, so the shared static Misc.BTS_vcUnit
            // table holds eUnit_Time_HMSMillS at index 3 for every later reader, even if the
            // checks then fail.
            Misc.BTS_vcUnit[3] = EnumUnitType.eUnit_Time_HMSMillS;



            //Step 1:Read all the parameters
            bool bHasBringParams = false;
            bool bStepInfo = false;
            bool bStartStepID = false;
            bool bMsgWatched = false;
            bool bParamValue = false;
            bool bRangeValue = false;
            bool bJumpCycleValue = false;
            bool bValWithPrtVal = false;
            bool bSIMfileNoDBC = false;
            bool bExprVal = false;

            // GetStepTS fills these through ref, and every checker below reads the same instances.
            StepInfoTS cStepAll = new StepInfoTS(0);
            TestInfo cTest = new TestInfo();
            cUnitTemp = this.m_vcUnitRng;
            cChlTemp = this.m_vcChl;
            bool bNeedJson = false;
            bool bNeedXml = false;
            // Every checker appends to this one list, which is then passed to stepCheckWindow for
            // display.
            List<st_ErrorRcr> vcErrMsg = new List<st_ErrorRcr>();
            // stTemp carries every message this method adds itself. Its strErrType is set to 1
            // once and never changed here, so all of those entries have type 1.
            st_ErrorRcr stTemp = new st_ErrorRcr();
            stTemp.strErrType = 1;
            // On failure GetStepTS returns false and writes the reason into stTemp.strError. That
            // message then becomes the first entry in the list.
            bHasBringParams = GetStepTS(ref cStepAll, ref cTest, ref bNeedXml, ref bNeedJson, ref stTemp.strError);
            if (!bHasBringParams)
            {
                vcErrMsg.Add(stTemp);
            }

            // The checks run only when GetStepTS succeeded; otherwise every check flag stays false
            // and the read error is the only message.
            if (bHasBringParams)    // Has got step information
            {
                //Check Step Info is valid
                bStepInfo = true;
                bMsgWatched = true;
                bStartStepID = cTest.IsValid(ref stTemp.strError);
                bStartStepID = true;
                // An empty step list is reported on its own, and the start-step check below still
                // runs. With zero steps any positive start ID falls into the out-of-range branch,
                // so start ID 1 with 0 steps yields both the step-count message and the
                // step-number message.
                if (cStepAll.m_vcStep.Count <= 0)
                {
                    bStartStepID = false;// add stTemp Item
                    stTemp.strError = multLangMng.GetLangStr(EnumLangID.Mac_Error_StepCount) + ": " + 0;
                    vcErrMsg.Add(stTemp);
                }
                // Check Start Step ID;
                if ((cTest.dwStartFirstStepID > 0) && (cTest.dwStartFirstStepID <= cStepAll.m_vcStep.Count))
                {
                }
                else if (cTest.dwStartFirstStepID <= 0)
                {
                    // A start ID of 0 or less means it was never set, so it gets the must-set
                    // message.
                    bStartStepID = false;
                    stTemp.strError = multLangMng.GetLangStr(EnumLangID.Include_TestInfo_StepID) + multLangMng.GetLangStr(EnumLangID.BuildTest_MustSet);
                    vcErrMsg.Add(stTemp);
                }
                else
                {
                    // A start ID above the step count, such as 7 with 5 steps, gets the
                    // step-number message. IDs are treated as 1-based, so 1 to Count is the valid
                    // range.
                    bStartStepID = false;
                    stTemp.strError = multLangMng.GetLangStr(EnumLangID.Include_TestInfo_StepID) + multLangMng.GetLangStr(EnumLangID.BuildTest_StepNum);
                    vcErrMsg.Add(stTemp);
                }
                // Each checker is called unconditionally and appends its own entries, so the user
                // sees every problem at once rather than only the first. The result of
                // CheckStepParamValWithPrtValForWarning is not kept, so its entries are listed but
                // never make the check fail.
                bMsgWatched = bCheckMsgSubPackIsWatched(ref vcErrMsg);
                //Check variables and parameters values are vaild
                bParamValue = CheckStepParamVarNameIsValid(cStepAll, ref vcErrMsg);
                //Check stop range is valid
                bRangeValue = CheckRangeIsValid(cStepAll, cTest, ref vcErrMsg);
                //Check jump cycle is valid
                bJumpCycleValue = CheckJumpCycleIsValid(cStepAll, ref vcErrMsg);
                // Check Param is warning
                bValWithPrtVal = CheckStepParamValWithPrtVal(cStepAll, cTest, ref vcErrMsg);
                // Check Param is warning
                CheckStepParamValWithPrtValForWarning(cStepAll, cTest, ref vcErrMsg);
                // CheckSIMFileWarning and CheckExpression both take cStepAll by ref, so either can
                // change or replace the instance the other sees; they run in this order.
                bSIMfileNoDBC = CheckSIMFileWarning(ref cStepAll, ref vcErrMsg);
                // CheckExpression writes its message into stTemp.strError instead of the list, so
                // the message is added below only when the check fails.
                bExprVal = CheckExpression(ref cStepAll, cTest, ref stTemp.strError);

                if (!bExprVal)
                {
                    vcErrMsg.Add(stTemp);
                }
            }
            // The non-short-circuit & only combines flags that are already computed. If GetStepTS
            // failed, every flag is still false and the first test alone decides.
            if (!bHasBringParams || !(bParamValue & bRangeValue & bStartStepID & bMsgWatched & bJumpCycleValue & bValWithPrtVal & bSIMfileNoDBC & bExprVal))
            {
                bStepError = false;
            }

            // Show check results.
            if (bShowCheckDlg)
            {
                // The last three arguments are false, 0 and an empty string here;
                // stepsParamsCheckWithSave passes true, its save type and its file path in the
                // same places.
                stepCheckWindow stepCheckWin = new stepCheckWindow(bFromStart, bShowButton, bHasBringParams, (bParamValue & bRangeValue & bStartStepID & bMsgWatched & bJumpCycleValue & bValWithPrtVal & bSIMfileNoDBC & bExprVal), vcErrMsg, false, 0, "");
                // Any dialog result other than OK gives false. OK gives true only if the user
                // picked start and no check failed, so the user cannot go on past failed checks
                // through this dialog.
                if (stepCheckWin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (stepCheckWin.m_bStart)  // Next
                    {
                        if (bStepError)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Without a dialog request, success returns true with no UI. Failure still opens
                // the same dialog so the errors are shown.
                if (!bStepError)
                {
                    stepCheckWindow stepCheckWin = new stepCheckWindow(bFromStart, bShowButton, bHasBringParams, (bParamValue & bRangeValue & bStartStepID & bMsgWatched & bJumpCycleValue & bValWithPrtVal & bSIMfileNoDBC & bExprVal), vcErrMsg, false, 0, "");
                    if (stepCheckWin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (stepCheckWin.m_bStart)  // Next
                        {
                            if (bStepError)
                            {
                                return true;
                            }
                            return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Runs the same validation as stepsParamsCheck, used before saving. bBack becomes true
        /// only when the dialog is closed with a result other than OK. On OK with start and all
        /// checks passing, strFilePath is replaced with the dialog's strNewPath and true is
        /// returned. Without the dialog it just returns whether every check passed and shows
        /// nothing.
        /// </summary>
        public bool stepsParamsCheckWithSave(bool bShowCheckDlg, bool bShowButton, byte btSaveType, ref bool bBack, ref string strFilePath)
        {
            // Detect error type 1: StepInfoTS  Error;       2: TestInfo Error;    3:StepInfo Error: One step one error, could be more than one step error
            // Detect error info:   Has AnalyseInfo strError
            bool bStepError = true;

            List<UNIT_INFO> cUnitTemp = new List<UNIT_INFO>(this.m_vcUnitRng);
            List<Chl> cChlTemp = new List<Chl>(this.m_vcChl);

            int nMainChl = cChlTemp.Count;
            int nAuxChl = cChlTemp.Count;
            for (int i = 0; i < cChlTemp.Count; i++)
            {
                if (cChlTemp[i].m_btChlIDAuxChlIndex == 0)
                {
                    nMainChl = i;
                    break;
                }
            }
            if (nMainChl != cChlTemp.Count)
            {
                for (int i = 0; i < cChlTemp.Count; i++)
                {
                    if ((cChlTemp[i].m_btChlIDAuxChlIndex == 0)
                        && (cChlTemp[i].m_btDevType == cChlTemp[nMainChl].m_btDevType)
                        && (cChlTemp[i].m_dwMidNuid == cChlTemp[nMainChl].m_dwMidNuid)
                        && (cChlTemp[i].m_btUnitID == cChlTemp[nMainChl].m_btUnitID)
                        && (cChlTemp[i].m_btPhyChlID == cChlTemp[nMainChl].m_btPhyChlID))
                    {
                        nAuxChl = i;
                        break;
                    }
                }

                cChlTemp.Clear();
                cUnitTemp.Clear();
                cChlTemp.Add(this.m_vcChl[nMainChl]);
                for (int j = 0; j < this.m_vcUnitRng.Count; j++)
                {
                    if ((this.m_vcChl[nMainChl].m_btUnitID == this.m_vcUnitRng[j].m_btUnitNo)
                        && (this.m_vcChl[nMainChl].m_dwUnitNuid == this.m_vcUnitRng[j].m_dwUnitNuid))
                    {
                        cUnitTemp.Add(this.m_vcUnitRng[j]);
                        break;
                    }
                }
                if (nAuxChl != this.m_vcChl.Count)
                {
                    cChlTemp.Add(this.m_vcChl[nAuxChl]);
                    for (int j = 0; j < this.m_vcUnitRng.Count; j++)
                    {
                        if ((this.m_vcChl[nAuxChl].m_btUnitID == this.m_vcUnitRng[j].m_btUnitNo)
                            && (this.m_vcChl[nAuxChl].m_dwUnitNuid == this.m_vcUnitRng[j].m_dwUnitNuid))
                        {
                            cUnitTemp.Add(this.m_vcUnitRng[j]);
                            break;
                        }
                    }
                }
            }
            if ((cChlTemp.Count != 0) && (cUnitTemp.Count != 0))
            {
                byte btDevType = cChlTemp[0].m_btDevType;
            }
            Misc.BTS_vcUnit[3] = EnumUnitType.eUnit_Time_HMSMillS;


            //Step 1:Read all the parameters
            bool bHasBringParams = false;
            bool bStepInfo = false;
            bool bStartStepID = false;
            bool bMsgWatched = false;
            bool bParamValue = false;
            bool bRangeValue = false;
            bool bJumpCycleValue = false;
            bool bValWithPrtVal = false;
            bool bSIMfileNoDBC = false;
            bool bExprVal = false;

            StepInfoTS cStepAll = new StepInfoTS(0);
            TestInfo cTest = new TestInfo();
            cUnitTemp = this.m_vcUnitRng;
            cChlTemp = this.m_vcChl;
            bool bNeedJson = false;
            bool bNeedXml = false;
            List<st_ErrorRcr> vcErrMsg = new List<st_ErrorRcr>();
            st_ErrorRcr stTemp = new st_ErrorRcr();
            stTemp.strErrType = 1;
            bHasBringParams = GetStepTS(ref cStepAll, ref cTest, ref bNeedXml, ref bNeedJson, ref stTemp.strError);
            if (!bHasBringParams)
            {
                vcErrMsg.Add(stTemp);
            }

            if (bHasBringParams)    // Has got step information
            {
                //Check Step Info is valid
                bStepInfo = true;
                bMsgWatched = true;
                bStartStepID = cTest.IsValid(ref stTemp.strError);
                bStartStepID = true;
                if (cStepAll.m_vcStep.Count <= 0)
                {
                    bStartStepID = false;// add stTemp Item
                    stTemp.strError = multLangMng.GetLangStr(EnumLangID.Mac_Error_StepCount) + ": " + 0;
                    vcErrMsg.Add(stTemp);
                }
                // Check Start Step ID;
                if ((cTest.dwStartFirstStepID > 0) && (cTest.dwStartFirstStepID <= cStepAll.m_vcStep.Count))
                {
                }
                else if (cTest.dwStartFirstStepID <= 0)
                {
                    bStartStepID = false;
                    stTemp.strError = multLangMng.GetLangStr(EnumLangID.Include_TestInfo_StepID) + multLangMng.GetLangStr(EnumLangID.BuildTest_MustSet);
                    vcErrMsg.Add(stTemp);
                }
                else
                {
                    bStartStepID = false;
                    stTemp.strError = multLangMng.GetLangStr(EnumLangID.Include_TestInfo_StepID) + multLangMng.GetLangStr(EnumLangID.BuildTest_StepNum);
                    vcErrMsg.Add(stTemp);
                }
                // This is the same checker sequence, in the same order, as in stepsParamsCheck.
                // Both paths report the same errors only while the two sequences stay alike.
                bMsgWatched = bCheckMsgSubPackIsWatched(ref vcErrMsg);
                //Check variables and parameters values are vaild
                bParamValue = CheckStepParamVarNameIsValid(cStepAll, ref vcErrMsg);
                //Check stop range is valid
                bRangeValue = CheckRangeIsValid(cStepAll, cTest, ref vcErrMsg);
                //Check jump cycle is valid
                bJumpCycleValue = CheckJumpCycleIsValid(cStepAll, ref vcErrMsg);
                // Check Param is warning
                bValWithPrtVal = CheckStepParamValWithPrtVal(cStepAll, cTest, ref vcErrMsg);
                // Check Param is warning
                CheckStepParamValWithPrtValForWarning(cStepAll, cTest, ref vcErrMsg);
                bSIMfileNoDBC = CheckSIMFileWarning(ref cStepAll, ref vcErrMsg);
                bExprVal = CheckExpression(ref cStepAll, cTest, ref stTemp.strError);

                if (!bExprVal)
                {
                    vcErrMsg.Add(stTemp);
                }
            }
            if (!bHasBringParams || !(bParamValue & bRangeValue & bStartStepID & bMsgWatched & bJumpCycleValue & bValWithPrtVal & bSIMfileNoDBC & bExprVal))
            {
                bStepError = false;
            }

            // Show check results.
            bBack = false;
            // bBack was cleared just before this, so a caller sees true only from the non-OK
            // dialog path below.
            if (bShowCheckDlg)
            {
                // bValid combines only the check flags. Whether GetStepTS succeeded is passed
                // separately in bHasBringParams.
                bool bValid = bParamValue & bRangeValue & bStartStepID & bMsgWatched & bJumpCycleValue & bValWithPrtVal & bSIMfileNoDBC & bExprVal;
                // Unlike stepsParamsCheck, this passes false for the first argument, and true
                // together with btSaveType and strFilePath, so the dialog receives the current
                // path.
                stepCheckWindow stepCheckWin = new stepCheckWindow(false, bShowButton, bHasBringParams, bValid, vcErrMsg, true, btSaveType, strFilePath);
                if (stepCheckWin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (stepCheckWin.m_bStart)  // Next
                    {
                        if (bStepError)
                        {
                            // The path is written back only on a successful start. On any other
                            // outcome the caller's strFilePath is left unchanged.
                            strFilePath = stepCheckWin.strNewPath;
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Closing the dialog without OK is reported through bBack. This lets the
                    // caller tell it apart from failed checks, which return false with bBack still
                    // false.
                    bBack = true;
                    return false;
                }
            }
            else
            {
                // With no dialog requested, the result is the bare check outcome, and errors are
                // neither shown nor returned.
                return bStepError;
            }
        }

        /// <summary>
        /// Decides whether the cell at row clkLine, column clkColumn of the step list can be
        /// edited, based on that row in m_dataAdv. Rows at or past m_dataAdv.Count and the row
        /// after m_nCurMaxLine are never editable. Most columns then depend on dwStepType, and the
        /// stop-condition columns also need a nonzero endCond and certain bitMap bits. Condition
        /// rows depend on the step type one or two rows above. Any column or type not matched
        /// returns false.
        /// </summary>
        private bool IsEditable(int clkLine, int clkColumn, bool bClickDoulbe = false)
        {
            // cover the situation FromFile
            if (clkLine >= this.m_dataAdv.Count)
            {
                return false;
            }
            // the next of the final line. " "
            if (clkLine == this.m_nCurMaxLine + 1)
            {
                return false;
            }
            {
                // Columns are tested in order and the first match decides. Column 1 is never
                // editable.
                if (1 == clkColumn) // Step id; Not editable
                {
                    return false;
                }
                else if (2 == clkColumn)     // colume
                {
                    // The type cell of a condition row (stCondition or stConditionAdd) cannot be
                    // edited; every other row type can.
                    if (this.m_dataAdv[clkLine].dwStepType == EnumStepType.stCondition ||
                        this.m_dataAdv[clkLine].dwStepType == EnumStepType.stConditionAdd)
                    {
                        return false;
                    }
                    return true;
                }
                else if (3 == clkColumn) // Step Parameter
                {
                    // Column 3 is open for the charge, discharge and stConstom step types and
                    // closed for rest, cycle, stop and the other fixed types. Condition rows
                    // depend on the row above.
                    switch (this.m_dataAdv[clkLine].dwStepType)
                    {
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stDChgVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            return true;
                        case EnumStepType.stRest:
                        case EnumStepType.stCycle:
                        case EnumStepType.stStop:
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stPause:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPulse:
                        case EnumStepType.stSim:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:               // Last step is const 
                            // stConditionAdd is editable only directly below an stConstom row. On
                            // row 0 nothing is above, so the index check protects the read of
                            // m_dataAdv[clkLine - 1].
                            if (clkLine <= 0)
                            {
                                return false;
                            }
                            else if (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stConstom)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        case EnumStepType.stCondition:
                            // stCondition is editable when the row above has one of the listed
                            // types, or when it is the second condition row below an stConstom.
                            // Rows stConstom, stCondition, stCondition give true for both
                            // condition rows, the second one through the clkLine - 2 test. Rows
                            // stChgCurr, stCondition, stCondition give false for both.
                            if (clkLine <= 0)
                            {
                                return false;
                            }

                            if ((this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stChgCurrVolt)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stDChgCurrVolt)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stCycle)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stChgPowerVolt)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stDChgPowerVolt)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stConstom))
                            {
                                return true;                            // After X->V, C->V and Cycle Step is condition step.
                            }
                            else if (((clkLine - 2 >= 0) && (this.m_dataAdv[clkLine - 2].dwStepType == EnumStepType.stConstom)) && (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stCondition))
                            {
                                return true;                            // Step Type 11 is also OK.
                            }
                            else
                            {
                                return false;
                            }
                        default:
                            return false;
                    }
                }
                else if (4 == clkColumn) //Stop Curr Value
                {
                    // A zero modeArg closes column 4 for every type except stCycle, which skips
                    // this gate. An stChgCurr row with modeArg 0 returns false here, before the
                    // switch.
                    if (this.m_dataAdv[clkLine].dwStepType != EnumStepType.stCycle && 0 == (int)this.m_dataAdv[clkLine].modeArg) // For Cycle Step,  Start Times Edit is ALLOWED.
                    {
                        return false;
                    }

                    // This switch has no default case, so an unlisted type falls out of it and
                    // reaches the final return false.
                    switch (this.m_dataAdv[clkLine].dwStepType)
                    {
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stDChgVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            return true;
                        case EnumStepType.stCycle:
                            return true;
                        case EnumStepType.stRest:
                        case EnumStepType.stStop:
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stPause:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPulse:
                        case EnumStepType.stSim:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        // Condition rows follow the same rule as in column 3; here the two-rows-up
                        // test is a nested if.
                        case EnumStepType.stCondition:
                            if (clkLine <= 0)
                            {
                                return false;
                            }

                            if ((this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stChgCurrVolt)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stDChgCurrVolt)  // After X->V, C->V and Cycle Step is condition step.
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stCycle)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stChgPowerVolt)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stDChgPowerVolt)
                                || (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stConstom))
                            {
                                return true;
                            }
                            else if (clkLine - 2 >= 0)
                            {
                                if ((this.m_dataAdv[clkLine - 2].dwStepType == EnumStepType.stConstom) && (this.m_dataAdv[clkLine - 1].dwStepType == EnumStepType.stCondition))
                                {
                                    return true;                            // Step Type 11 is also OK.
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                    }
                }
                else if (5 == clkColumn)    //Stop OPR
                {
                    // Column 5 needs no endCond or bitMap test. It is open for all active step
                    // types and stCondition, and closed for stop, pause, stLCCCCV, stPCCCV and
                    // stConditionAdd.
                    switch (this.m_dataAdv[clkLine].dwStepType)
                    {
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stRest:
                        case EnumStepType.stCycle:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stPulse:
                        case EnumStepType.stSim:
                        case EnumStepType.stDChgVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            return true;
                        case EnumStepType.stStop:
                            return false;
                        case EnumStepType.stPause:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        case EnumStepType.stCondition:
                            return true;
                        default:
                            return false;
                    }
                }
                else if (6 == clkColumn)    //Stop Cond
                {
                    // Columns 6 to 9 all start with this gate: when endCond is 0, no
                    // stop-condition cell can be edited, whatever bitMap holds.
                    if (0 == (int)this.m_dataAdv[clkLine].endCond) // When EndCond is NONE,  not be ALLOWED to edit
                    {
                        return false;
                    }

                    switch (this.m_dataAdv[clkLine].dwStepType)
                    {
                        case EnumStepType.stStop:
                            return false;
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stRest:
                        case EnumStepType.stCycle:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stPulse:
                        case EnumStepType.stSim:
                        case EnumStepType.stDChgVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            // Types that pass also need the pos_endCond bit set in bitMap.
                            if ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                            {
                                return true;
                            }
                            return false;
                        case EnumStepType.stPause:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        case EnumStepType.stCondition:
                            if ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                            {
                                return true;
                            }
                            return false;
                        default:
                            return false;
                    }
                }
                else if (7 == clkColumn)    // Stop Cond OPR
                {
                    if (0 == (int)this.m_dataAdv[clkLine].endCond) // When EndCond is NONE,  not be ALLOWED to edit
                    {
                        return false;
                    }

                    switch (this.m_dataAdv[clkLine].dwStepType)
                    {
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stRest:
                        case EnumStepType.stCycle:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stPulse:
                        case EnumStepType.stSim:
                        case EnumStepType.stDChgVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            // Column 7 needs both pos_endCond and pos_endCondOp, so it opens only
                            // when column 6's bit is also set. A bitMap with pos_endCond alone
                            // makes column 6 editable and column 7 not.
                            if (((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondOp) != 0))
                            {
                                return true;
                            }
                            return false;
                        case EnumStepType.stStop:
                            return false;
                        case EnumStepType.stPause:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        case EnumStepType.stCondition:
                            if (((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondOp) != 0))
                            {
                                return true;
                            }
                            return false;
                        default:
                            return false;
                    }
                }
                else if (8 == clkColumn)    //Step End Time
                {
                    if (0 == (int)this.m_dataAdv[clkLine].endCond) // When EndCond is NONE,  not be ALLOWED to edit
                    {
                        return false;
                    }

                    // Column 8 needs the same two bits as column 7, but it stays closed for
                    // stCycle rows.
                    switch (this.m_dataAdv[clkLine].dwStepType)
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
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stPulse:
                        case EnumStepType.stSim:
                        case EnumStepType.stDChgVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            if (((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondOp) != 0))
                            {
                                return true;
                            }
                            return false;
                        case EnumStepType.stCycle:
                            return false;
                        case EnumStepType.stStop:
                            return false;
                        case EnumStepType.stPause:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        case EnumStepType.stCondition:
                            if (((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondOp) != 0))
                            {
                                // SearchStepLineNo finds the line for this row's dwStepID. If that
                                // line is in range and not the first, the row above it decides,
                                // and an stCycle there closes the column. A line that is out of
                                // range or 0 leaves the column editable.
                                int lineEnd = SearchStepLineNo(this.m_dataAdv[clkLine].dwStepID);
                                if ((lineEnd < this.m_dataAdv.Count) && (lineEnd >= 1))
                                {
                                    if (this.m_dataAdv[lineEnd - 1].dwStepType == EnumStepType.stCycle)
                                    {
                                        return false;
                                    }
                                    return true;
                                }
                                return true;
                            }
                            return false;
                        default:
                            return false;
                    }
                }
                else if (NEW_COL_SET_VALUE == clkColumn)    //Set Value
                {
                    // These two columns are never editable. They are tested ahead of column 9 and
                    // the first match wins.
                    return false;
                }
                else if (NEW_COL_INIT_STEP == clkColumn)    //Init Step
                {
                    return false;
                }
                else if (9 == clkColumn)//Jump to
                {
                    if (0 == (int)this.m_dataAdv[clkLine].endCond) // When EndCond is NONE,  not be ALLOWED to edit
                    {
                        return false;
                    }

                    switch (this.m_dataAdv[clkLine].dwStepType)
                    {
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stRest:
                        case EnumStepType.stCycle:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stPulse:
                        case EnumStepType.stSim:
                        case EnumStepType.stDChgVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            // Column 9 needs all three bits: pos_endCond, pos_endCondOp and
                            // pos_endCondValue. For an stChgCurr row with nonzero endCond and only
                            // the first two bits set, columns 6 to 8 open and column 9 stays
                            // closed.
                            if (((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondOp) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondValue) != 0))
                            {
                                return true;
                            }
                            return false;
                        case EnumStepType.stStop:
                            return false;
                        case EnumStepType.stPause:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        case EnumStepType.stCondition:
                            if (((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCond) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondOp) != 0)
                                && ((this.m_dataAdv[clkLine].bitMap & bts_single_new.pos_endCondValue) != 0))
                            {
                                return true;
                            }
                            return false;
                        default:
                            return false;
                    }
                }
            }
            // Reached when clkColumn matches no branch, or when column 4's switch meets an
            // unlisted type.
            return false;
        }
        /// <summary>
        /// Opens the in-place editor for the clicked cell and returns true once one is started. It
        /// refuses when the view is read-only, when IsEditable says no, or when the row or column
        /// lies outside listDftStyleStepCfg, which is checked separately from m_dataAdv.
        /// bClickDoulbe matters only for columns 4, 5 and 7, which ignore a double click.
        /// </summary>
        bool EditSubLabel(int nRow, int nCol, bool bClickDoulbe = false)
        {
            if (m_bReadOnly)
            {
                return false;
            }
            // IsEditable is always called with false as its third argument, whatever bClickDoulbe
            // is.
            if (!this.IsEditable(nRow, nCol, false))
            {
                return false;
            }

            if (nRow >= this.listDftStyleStepCfg.Items.Count)
            {
                return false;
            }
            if (nCol >= this.listDftStyleStepCfg.Items[nRow].SubItems.Count)
            {
                return false;
            }

            // index start at 0, not "1"
            m_btCtrlBindRow = nRow;
            // m_btCtrlBindRow records this row before any editor opens. It stays set even when a
            // double click on column 4, 5 or 7 then returns false.
            ListViewItem.ListViewSubItem subItem = this.listDftStyleStepCfg.Items[nRow].SubItems[nCol];
            switch (nCol)
            {
                case 2:      // Step name, there is no EditSub, only popup comboxT
                    // For a stop row's name cell, setCbxStepName gets true; for every other row it
                    // gets false. The name editor opens after that.
                    if (subItem.Text.Equals(Misc.EnumStepTypeToStr(EnumStepType.stStop)))
                    {
                        this.setCbxStepName(true);
                    }
                    else
                    {
                        this.setCbxStepName(false);
                    }
                    editStepNameItem(subItem);
                    break;
                case 3: // Param Value
                    // getStepTypeArg runs just before the editor on every column-3 edit. Columns
                    // 5, 6 and 9 use the same get-then-edit order.
                    getStepTypeArg();
                    editStepParamItem(subItem);
                    break;
                case 4: // Param Value
                    // Columns 4, 5 and 7 respond to a single click only; a double click returns
                    // false and opens no editor.
                    if (bClickDoulbe)
                    {
                        return false;
                    }
                    this.editStepParamValueItem(subItem, m_clkTxtBackColor);
                    break;
                case 5: // Stop Cond
                    if (bClickDoulbe)
                    {
                        return false;
                    }
                    getStopCond();
                    selectStopCondItem(subItem);
                    break;
                case 6: // Stop Value
                    getStopCondOpr();
                    editStopCondOprItem(subItem);
                    break;
                case 7: // Stop Value
                    if (bClickDoulbe)
                    {
                        return false;
                    }
                    editStopCondValueItem(subItem, m_clkTxtBackColor);
                    break;
                case 8: // Relative time
                    editEndTimeValueItem(subItem, m_clkTxtBackColor);
                    break;
                // Column 12 returns false and opens no editor.
                case 12:
                    return false;
                case 9:
                    getJumpTo();
                    editJumpToItem(subItem);
                    break;
            }
            // Reached after any case that opened an editor.
            return true;
        }
    }
}
