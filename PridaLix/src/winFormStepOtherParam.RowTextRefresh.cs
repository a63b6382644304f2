/*
 * Keeps the end-condition part of a step table consistent and renders it into list rows. The table
 * lives in two aligned collections: m_stepTCfg holds every line, and
 * m_curritemSimple.m_ListSINGLEStep holds the steps of the current form, whose first step sits at
 * m_stepTCfg index dwLineID - 1. Row deletion moves a following step's end condition up into a
 * step left without one, then drops empty condition steps from both collections at the same index.
 * Step numbering, the row text and the column captions are derived from these collections, with
 * unit suffixes taken from the mParamUnit overrides whenever one is positive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Mail;




namespace PridaLix
{
    //[optimize]<2020-02-26>{winFormStepOtherParam}
    public partial class winFormStepOtherParam : Form
    {
        //[set@2020-05-15]<log>{ADV}
        private void delEmptyRow(int nRow)
        {


            // Runs in two passes. The first pass hands each non-cycle step that has no end
            // condition the end condition of the step after it and clears that step's copy. The
            // second pass deletes condition steps left with no end condition and no mode argument.
            // nRow is only used to update the m_listboEndCondRow row list.
            int nFrmIndex = 0;
            int nListLength = 0;
            //self_learn_preUpDown[optimize]✅
            nFrmIndex = m_curritemSimple.dwLineID - 1;//当前表单索引
            nListLength = m_curritemSimple.m_ListSINGLEStep.Count;//当前表单内步次数



            // 【Note: 2020-04-20】nStepLineIndex==nStepNO
            for (int nStepLineIndex = nFrmIndex; nStepLineIndex < nFrmIndex + nListLength; nStepLineIndex++)
            {
                ITEM_VALUE_SINGLE NextStep;


                // 是否为单步单表单步
                if ((EnumUnitType)m_curritemSimple.m_ListSINGLEStep[nStepLineIndex - nFrmIndex].endCond == EnumUnitType.eUnit_Invld
                    && EnumStepType.stCycle != m_curritemSimple.m_ListSINGLEStep[nStepLineIndex - nFrmIndex].dwStepType)
                {
                    // Only a non-cycle step with an invalid end condition takes the next step's
                    // condition. The next step is then reset to an invalid condition, so on the
                    // next pass that step, if it is not a cycle step, pulls from the step after
                    // it. The result is that conditions shift up one step at a time along the
                    // form.
                    ITEM_VALUE_SINGLE TmpStep;
                    // Inside the form, the neighbour is taken directly from the list.
                    if (nStepLineIndex + 1 < nFrmIndex + nListLength)
                        NextStep = m_curritemSimple.m_ListSINGLEStep[nStepLineIndex + 1 - nFrmIndex];
                    else
                    {
                        // The last step of the form has no list neighbour, so its next step is
                        // built from m_stepTCfg[nStepLineIndex + 1]. When m_stepTCfg holds no line
                        // past the end of this form, the step is left as it is.
                        if (nStepLineIndex + 1 >= m_stepTCfg.Count)
                            continue;
                        NextStep = new ITEM_VALUE_SINGLE(0);

                        StepInfoT NextStepTCfg = m_stepTCfg[nStepLineIndex + 1];
                        // The fields copied below therefore come from the configuration line after
                        // the form, converted into list-item form.
                        SetStepInfoTToListItem(ref NextStep, NextStepTCfg);

                    }

                    // The current step is read back from the list here. The edited copy is written
                    // back into the list further down.
                    TmpStep = m_curritemSimple.m_ListSINGLEStep[nStepLineIndex - nFrmIndex];


                    //Update
                    TmpStep.endCond = NextStep.endCond;
                    // The whole end-of-step action set moves together: condition, condition ID,
                    // operator, value and its variable link, jump, call, initial step, ending
                    // step, and the SMB and bus settings. The ID fields are cast to uint to match
                    // the receiving step.
                    TmpStep.endCondID = (uint)NextStep.endCondID;
                    TmpStep.endCondOp = NextStep.endCondOp;
                    TmpStep.endCondValue = NextStep.endCondValue;
                    TmpStep.endCondValVarID = (uint)NextStep.endCondValVarID;
                    TmpStep.m_bEndCondValueSetVar = NextStep.m_bEndCondValueSetVar;
                    TmpStep.dwJumpNo = NextStep.dwJumpNo;
                    TmpStep.dwJumpType = NextStep.dwJumpType;
                    TmpStep.m_bCallPrm = NextStep.m_bCallPrm;
                    TmpStep.dwCallPrm = NextStep.dwCallPrm;
                    TmpStep.m_bInitStep = NextStep.m_bInitStep;
                    TmpStep.dwInitStep = NextStep.dwInitStep;
                    TmpStep.m_bEndingStep = NextStep.m_bEndingStep;
                    TmpStep.dwEndingStepID = NextStep.dwEndingStepID;
                    TmpStep.m_bSetSMB = NextStep.m_bSetSMB;
                    TmpStep.dwSetSMBID = (uint)NextStep.dwSetSMBID;
                    TmpStep.m_bSetBusEx = NextStep.m_bSetBusEx;
                    TmpStep.dwSetBusExID = (uint)NextStep.dwSetBusExID;



                    // Bits 2 to 8 are removed from the receiving step regardless of what it had
                    // before. These bits are not taken from the next step.
                    TmpStep.bitMap &= (~bts_single_new.pos_recordTmpHum);//去bit2
                    TmpStep.bitMap &= (~bts_single_new.pos_tmptJudge);//去bit3
                    TmpStep.bitMap &= (~bts_single_new.pos_reJudge);//去bit4
                    TmpStep.bitMap &= (~bts_single_new.pos_recordStart);//去bit5

                    TmpStep.bitMap &= (~bts_single_new.pos_worktempRang);//去bit6
                    TmpStep.bitMap &= (~bts_single_new.pos_soc);//去bit7
                    TmpStep.bitMap &= (~bts_single_new.pos_energyLimit);//去bit8

                    // These lines copy only the presence bits of the moved fields, and only by OR.
                    // Any of these bits already set on the receiving step stays set, and no bit is
                    // copied for the bus fields.
                    TmpStep.bitMap |= (NextStep.bitMap & bts_single_new.pos_endCond);	//bit16 ✅	
                    TmpStep.bitMap |= (NextStep.bitMap & bts_single_new.pos_endCondOp);	//bit17 ✅	
                    TmpStep.bitMap |= (NextStep.bitMap & bts_single_new.pos_endCondValue);	//bit18	
                    TmpStep.bitMap |= (NextStep.bitMap & bts_single_new.pos_jumpStepNo);	//bit20 ✅	
                    TmpStep.bitMap |= (NextStep.bitMap & bts_single_new.pos_initStep); //bit22 ✅
                    TmpStep.bitMap |= (NextStep.bitMap & bts_single_new.pos_endingStep); //bit23 ✅
                    TmpStep.bitMap |= (NextStep.bitMap & bts_single_new.pos_setSMB);//bit24 ✅	

                    // 【Note: 2020-05-15】只有单步单表中的下一步，可以被清空，其它的表单步都不会被清空
                    NextStep.endCond = EnumUnitType.eUnit_Invld;
                    // The next step's condition fields go back to their defaults: an invalid unit,
                    // the greater-or-equal operator, the next-step action and zero values. Its
                    // presence bits 16 to 24 are left as they were; only bits 2 to 8 are cleared
                    // below.
                    NextStep.endCondID = 0;
                    NextStep.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    NextStep.endCondValue = (double)(0.0);
                    NextStep.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                    NextStep.dwJumpNo = 0;
                    NextStep.endCondValVarID = 0;
                    NextStep.m_bEndCondValueSetVar = false;
                    NextStep.m_bCallPrm = false;
                    NextStep.dwCallPrm = 0;
                    NextStep.m_bInitStep = false;
                    NextStep.dwInitStep = 0;
                    NextStep.m_bEndingStep = false;
                    NextStep.dwEndingStepID = 0;
                    NextStep.m_bSetSMB = false;
                    NextStep.dwSetSMBID = 0;
                    NextStep.m_bSetBusEx = false;
                    NextStep.dwSetBusExID = 0;

                    NextStep.bitMap &= (~bts_single_new.pos_recordTmpHum);//去bit2
                    NextStep.bitMap &= (~bts_single_new.pos_tmptJudge);//去bit3
                    NextStep.bitMap &= (~bts_single_new.pos_reJudge);//去bit4
                    NextStep.bitMap &= (~bts_single_new.pos_recordStart);//去bit5

                    NextStep.bitMap &= (~bts_single_new.pos_worktempRang);//去bit6
                    NextStep.bitMap &= (~bts_single_new.pos_soc);//去bit7
                    NextStep.bitMap &= (~bts_single_new.pos_energyLimit);//去bit8
                    // The edited step has to be stored back into the list for the change to show
                    // up there.
                    m_curritemSimple.m_ListSINGLEStep[nStepLineIndex - nFrmIndex] = TmpStep;

                    // For the last step of the form there is no list entry to update, so the reset
                    // next step reaches only m_stepTCfg below.
                    if (nStepLineIndex + 1 < nFrmIndex + nListLength)
                        m_curritemSimple.m_ListSINGLEStep[nStepLineIndex + 1 - nFrmIndex] = NextStep;


                    // Both edited steps are mirrored into their m_stepTCfg lines so the
                    // configuration matches the list. Index nStepLineIndex + 1 exists here because
                    // the last-step case checked it against m_stepTCfg.Count before getting this
                    // far.
                    StepInfoT TmpStepTCfg = m_stepTCfg[nStepLineIndex];
                    GetStepInfoTFromListItem(ref TmpStepTCfg, TmpStep);



                    TmpStepTCfg = m_stepTCfg[nStepLineIndex + 1];
                    GetStepInfoTFromListItem(ref TmpStepTCfg, NextStep);
                }
            }

            //[Added][Fix Bug][Check Roll Back][2020-05-15][Start]
            //SINGLE_CONDITION_STEP_REST_REST
            for (int i = 0; i < m_curritemSimple.m_ListSINGLEStep.Count; i++)
            {
                // The second pass runs over the whole list after the shifting is done, so it also
                // sees steps that were emptied by the first pass.
                ITEM_VALUE_SINGLE SpeStep = m_curritemSimple.m_ListSINGLEStep[i];
                // The match is a condition step with an invalid end condition and a modeArg of 0,
                // meaning a condition line with nothing left in it.
                if ((EnumUnitType)m_curritemSimple.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Invld &&
                    (uint)m_curritemSimple.m_ListSINGLEStep[i].modeArg == 0 &&
                    EnumStepType.stCondition == SpeStep.dwStepType)
                {
                    // The selection is replaced by a single point at the removed step's absolute
                    // line, column 0.
                    m_vptSelected.Clear();
                    Point Pt = new Point(nFrmIndex + i, 0);
                    m_vptSelected.Add(Pt);

                    //[Delete Condition whole line][NextUpdate]

                    m_curritemSimple.m_ListSINGLEStep.Remove(SpeStep);     //空结束条件的外循环步次，记录的jumptype为跳转，考虑进入全文件检查 
                    // The configuration line at the same absolute index is removed, which keeps
                    // m_stepTCfg aligned with the list.
                    m_stepTCfg.Remove(m_stepTCfg[nFrmIndex + i]);
                    // List Remove drops only the first entry equal to nRow, and the loop below
                    // moves higher rows down by one. For example, [3, 5, 8] with nRow 5 becomes
                    // [3, 7]. On a second match in the same call, an entry that was shifted down
                    // to nRow is the one removed.
                    m_listboEndCondRow.Remove(nRow);                        //无外循环空步次，删除条件步次外的数据。
                    for (int m = 0; m < m_listboEndCondRow.Count; m++)
                    {
                        if (m_listboEndCondRow[m] > nRow)
                        {
                            m_listboEndCondRow[m]--;                        //从0开始
                        }
                    }
                    // Removing an item shifts the next step into index i, so i is stepped back to
                    // re-examine that position.
                    i--;
                }
            }
            //[Added][Fix Bug][Check Roll Back][2020-05-15][End]
            m_nRowCnt = m_curritemSimple.m_ListSINGLEStep.Count;
        }

        //[🆕][set][ADV][2020-05-22][Add Judge]
        private void Adv_SortStepIDAndLineID()
        {
            // Walks every line of m_stepTCfg once. It warns about order problems but does not stop
            // the loop or change any step type, and it always renumbers the step ID and line ID of
            // every line.
            EnumStepType btStepType = 0;
            int nStepID = 0;
            for (int nLineNo = 0; nLineNo < m_stepTCfg.Count; nLineNo++)
            {
                btStepType = m_stepTCfg[nLineNo].btStepType;
                // The first line must not be a condition or condition-add line. Breaking this rule
                // only produces a message box.
                if (0 == nLineNo)
                {
                    if (EnumStepType.stCondition == btStepType || EnumStepType.stConditionAdd == btStepType)
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FirstStepNotConditionNotAdd));
                }
                else
                {
                    // A non-condition line that does not directly follow a condition-add line
                    // triggers a warning. Condition lines themselves are not checked here.
                    if (EnumStepType.stCondition != btStepType && EnumStepType.stConditionAdd != btStepType)//非条件步
                    {
                        if (EnumStepType.stConditionAdd != m_stepTCfg[nLineNo - 1].btStepType)//无条件附加步
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_NotConditionStepPreAdd));
                        }
                    }
                }

                // Only non-condition lines advance the counter, so condition and condition-add
                // lines share the ID of the most recent ordinary step. For example, the types
                // Normal, Condition, ConditionAdd, Normal get step IDs 1, 1, 1, 2. Leading
                // condition lines would get 0.
                if (EnumStepType.stCondition != btStepType && EnumStepType.stConditionAdd != btStepType)
                {
                    nStepID += 1;
                }

                m_stepTCfg[nLineNo].dwStepID = nStepID;
                // Line IDs are 1-based positions in m_stepTCfg, so they always equal nLineNo + 1
                // after this pass.
                m_stepTCfg[nLineNo].wStepLineID = (nLineNo + 1);
            }
        }

        //[set][ADV][2020-05-26]{SetStepInfoTToListItem}
        private void RefreshStepTText_ADV(ref ITEM_VALUE_SINGLE dataItem, ref ListViewItem listItem, int nStepIndex = -1)
        {
            // Fills list-view sub-items 1 to 5 of one row from dataItem: the end-condition name,
            // the operator, the value, the delay and the jump action. Each column is gated by its
            // presence bits in bitMap. The configuration line consulted is m_stepTCfg[dwLineID - 1
            // + nStepIndex]; for example, dwLineID 3 with nStepIndex 1 reads index 3. Because
            // dataItem is passed by ref, ID corrections made here reach the caller's item.
            string sText = "";
            bool IsIllegalInput = false; // 非法输入

            // 第二列计算判断
            if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0)
            {
                // Current is handled first. The caption is the condition name plus a unit tag,
                // using the configured current unit when CurUnit is positive and the condition's
                // own unit otherwise.
                if (dataItem.endCond == EnumUnitType.eUnit_Curr)
                {
                    if (mParamUnit.CurUnit > 0)
                    {
                        sText = Misc.EnumUnitTypeToStr((EnumUnitType)dataItem.endCond) + Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CurUnit);

                    }
                    else
                    {
                        sText = Misc.EnumUnitTypeToStr((EnumUnitType)dataItem.endCond) + Misc.UnitStrWithTag((EnumUnitType)dataItem.endCond);

                    }

                }
                else
                {
                    sText = Misc.EnumUnitTypeToStr((EnumUnitType)dataItem.endCond);

                    // A time condition shows only its name, without a unit tag.
                    if (EnumUnitType.eUnit_Time != dataItem.endCond)//不是时间
                    {
                        if (EnumUnitType.eUnit_Time != dataItem.endCond && EnumUnitType.eUnit_OtherVar != dataItem.endCond)
                        {
                            if (EnumUnitType.eUnit_Volt == dataItem.endCond)
                            {
                                if (mParamUnit.VolUnit > 0) sText += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.VolUnit);
                                else sText += Misc.UnitStrWithTag((EnumUnitType)dataItem.endCond);
                            }
                            else if (EnumUnitType.eUnit_Cap == dataItem.endCond)
                            {
                                if (mParamUnit.CapUnit > 0) sText += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CapUnit);
                                else sText += Misc.UnitStrWithTag((EnumUnitType)dataItem.endCond);
                            }
                            else if (EnumUnitType.eUnit_Power == dataItem.endCond)
                            {
                                if (mParamUnit.PowerUnit > 0) sText += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.PowerUnit);
                                else sText += Misc.UnitStrWithTag((EnumUnitType)dataItem.endCond);
                            }
                            else if (EnumUnitType.eUnit_IR == dataItem.endCond)
                            {
                                if (mParamUnit.IRUnit > 0) sText += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.IRUnit);
                                else sText += Misc.UnitStrWithTag((EnumUnitType)dataItem.endCond);
                            }
                            else if (EnumUnitType.eUnit_Eng == dataItem.endCond)
                            {
                                if (mParamUnit.EngUnit > 0) sText += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.EngUnit);
                                else sText += Misc.UnitStrWithTag((EnumUnitType)dataItem.endCond);
                            }
                            else
                            {
                                sText += Misc.UnitStrWithTag((EnumUnitType)dataItem.endCond);
                            }
                        }
                        else if (EnumUnitType.eUnit_OtherVar == dataItem.endCond && m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0] != null)
                        {
                            // For a condition on another variable, the caption is the parameter
                            // name looked up by endCondOtherID through the parent form, replacing
                            // the name text built above.
                            sText = "";

                            //[set@2020-05-25][id->name]
                            sText = parentForm.getParamNameByID(m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);//2020-04-14 获取参数名称

                            // A found name with an ID above 65536 is mapped to another ID through
                            // gGetParamNameIDByReloadID. The result is stored both in the
                            // configuration line and in dataItem.endCondID so the two stay in
                            // agreement.
                            if ((!sText.Equals("")) && m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID > 65536)
                            {
                                //【name->id】
                                m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = parentForm.gGetParamNameIDByReloadID(m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID, sText);
                                dataItem.endCondID = m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;
                            }
                            // The caption turns red when the ID does not refer to a variable.
                            if (!parentForm.bCheckParamNameIsVarByID(m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID))
                            {
                                IsIllegalInput = true;
                            }
                            else
                            {
                                IsIllegalInput = false;
                            }
                        }
                        else
                        {
                            // Another-variable conditions without a first stop parameter show an
                            // empty caption.
                            sText = "";
                        }
                    }
                }
            }
            else
            {
                sText = "";
            }
            // An item without the end-condition bit always ends up with an empty column 1.
            listItem.SubItems[1].Text = sText;

            if (IsIllegalInput)
            {
                listItem.SubItems[1].ForeColor = Color.Red;
            }
            else
            {

                listItem.SubItems[1].ForeColor = Color.Black;
            }
            // The flag is reset here so the colour of column 3 depends only on the value check
            // below.
            IsIllegalInput = false;



            //第三列


            if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondOp) != 0)
            {


                // The operator appears only when both the condition bit and the operator bit are
                // set.
                sText = Misc.EnumCndStepOpToStr(dataItem.endCondOp);
            }
            else
            {
                sText = "";
            }
            listItem.SubItems[2].Text = sText;

            listItem.SubItems[2].ForeColor = Color.Black;


            // 第四列 condValue

            if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0
                && (dataItem.bitMap & bts_single_new.pos_endCondValue) != 0)
            {
                // A fixed value is formatted in its unit; a variable value is shown by the
                // variable's name instead.
                if (!dataItem.m_bEndCondValueSetVar)
                {
                    if (dataItem.endCond == EnumUnitType.eUnit_Time)
                    {

                        // Time values use the eUnit_Time_HMSMillS format and skip the float
                        // trimming that the other units get.
                        sText = Misc.ChangeToString(dataItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS);

                    }
                    else
                    {
                        if (dataItem.endCond == EnumUnitType.eUnit_Curr)
                        {
                            // The same override rule as column 1 applies: a positive configured
                            // unit is used, otherwise the condition's own unit.
                            if (mParamUnit.CurUnit > 0)

                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)mParamUnit.CurUnit);
                            else
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)dataItem.endCond);

                        }
                        else if (EnumUnitType.eUnit_Volt == dataItem.endCond)
                        {
                            if (mParamUnit.VolUnit > 0)
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)mParamUnit.VolUnit);
                            else
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)dataItem.endCond);
                        }
                        else if (EnumUnitType.eUnit_Cap == dataItem.endCond)
                        {
                            if (mParamUnit.CapUnit > 0)
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)mParamUnit.CapUnit);
                            else
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)dataItem.endCond);
                        }
                        else if (EnumUnitType.eUnit_Power == dataItem.endCond)
                        {
                            if (mParamUnit.PowerUnit > 0)
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)mParamUnit.PowerUnit);
                            else
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)dataItem.endCond);
                        }
                        else if (EnumUnitType.eUnit_IR == dataItem.endCond)
                        {
                            if (mParamUnit.IRUnit > 0)
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)mParamUnit.IRUnit);
                            else
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)dataItem.endCond);
                        }
                        else if (EnumUnitType.eUnit_Eng == dataItem.endCond)
                        {
                            if (mParamUnit.EngUnit > 0)
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)mParamUnit.EngUnit);
                            else
                                sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)dataItem.endCond);
                        }
                        else
                        {

                            sText = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)dataItem.endCond);
                        }

                        // Trailing digits are trimmed for every non-time unit, after the unit
                        // conversion.
                        sText = Misc.TrimFloatStr(ref sText);

                    }
                }
                else
                {
                    // The variable path reads the configuration line only when its index is inside
                    // m_stepTCfg. Otherwise the column is left blank.
                    if (m_stepTCfg.Count > m_curritemSimple.dwLineID - 1 + nStepIndex)
                    {


                        if (m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0] != null)
                        {
                            if (m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType)
                            {
                                // This mirrors the column 1 lookup using endCondValID. A remapped
                                // ID above 65536 is written to both the configuration line and
                                // dataItem.endCondValVarID, and an ID that is not a variable marks
                                // the value red.
                                sText = parentForm.getParamNameByID(m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID);//2020-04-14 获取参数名称

                                if ((!sText.Equals("")) && m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID > 65536)
                                {
                                    m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID = parentForm.gGetParamNameIDByReloadID(m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID, sText);
                                    dataItem.endCondValVarID = m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID;
                                }
                                if (!parentForm.bCheckParamNameIsVarByID(m_stepTCfg[m_curritemSimple.dwLineID - 1 + nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID))
                                {
                                    IsIllegalInput = true;
                                }
                                else
                                {
                                    IsIllegalInput = false;
                                }
                            }
                            else
                            {
                                sText = "";
                            }
                        }
                        else
                        {
                            sText = "";
                        }
                    }
                    else
                    {
                        sText = "";
                    }

                }


            }
            else
            {
                sText = "";
            }
            listItem.SubItems[3].Text = sText;

            //第五列

            if ((dataItem.bitMap & bts_single_new.pos_endTime) != 0)
            {
                // Column 4 shows the delay time for ordinary steps.
                if ((dataItem.bitMap & bts_single_new.pos_endTime) != 0)
                {

                    // Cycle steps never show a delay.
                    if (dataItem.dwStepType == EnumStepType.stCycle)//循环步
                    {
                        sText = "";
                    }

                    else if (dataItem.dwStepType == EnumStepType.stCondition)//条件步
                    {
                        // For a condition step, the line number of its step ID is looked up, and
                        // the m_stepTCfg entry at that number minus one is examined. If that entry
                        // is a cycle line, the delay is blank. A result of -1 from the lookup
                        // fails the range check.
                        int TmpStepLIneNo = SearchStepLineNo(dataItem.dwStepID);
                        if (TmpStepLIneNo < m_stepTCfg.Count && TmpStepLIneNo >= 1)
                        {
                            if (m_stepTCfg[TmpStepLIneNo - 1].btStepType == EnumStepType.stCycle)
                            {
                                sText = "";
                            }
                            else
                                sText = string.Format("{0}", dataItem.nDelayTime);
                        }
                    }
                    else
                        sText = string.Format("{0}", dataItem.nDelayTime);
                }
            }
            else
            {
                // Without the end-time bit, the delay is shown as 0.
                sText = "0";
            }

            // Missing end-condition bit blanks the delay, overriding everything above.
            if ((dataItem.bitMap & bts_single_new.pos_endCond) == 0)
            {
                sText = "";
            }


            listItem.SubItems[4].Text = sText;
            // The colour of column 3 is applied here, using the flag left by the variable-value
            // check.
            if (IsIllegalInput)
            {
                listItem.SubItems[3].ForeColor = Color.Red;
            }
            else
            {
                listItem.SubItems[3].ForeColor = Color.Black;
            }

            if ((dataItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
            {

                // These action types are shown by their own names.
                if ((dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP ||
                    dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_PROTECT ||
                    dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_STOP ||
                    dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_SUSPEND || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_COMPLETE || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_GET_CAP || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_AND))
                {
                    sText = Misc.EnumCndStepJumpTypeToStr(dataItem.dwJumpType);
                }


                else if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                {
                    // A jump shows the target step number.
                    sText = string.Format("{0}", dataItem.dwJumpNo);
                }
                else
                {

                    // Any other action value is displayed as the next-step action.
                    sText = Misc.EnumCndStepJumpTypeToStr(TagCondActType.ENUM_COND_ACT_NEXT_STEP);
                }
            }
            else
            {

                sText = "";
            }
            listItem.SubItems[5].Text = sText;
            listItem.SubItems[5].ForeColor = Color.Black;
        }

        /// <summary>
        /// Scans the current form's steps in order and returns the line ID of the first step whose
        /// step ID matches. It returns -1 when none matches.
        /// </summary>
        private int SearchStepLineNo(int nStepNo)
        {
            int findStepLine = -1;
            for (int i = 0; i < m_curritemSimple.m_ListSINGLEStep.Count; i++)
            {
                if (m_curritemSimple.m_ListSINGLEStep[i].dwStepID == nStepNo)
                {
                    findStepLine = m_curritemSimple.m_ListSINGLEStep[i].dwLineID;
                    break;
                }
            }
            return findStepLine;
        }

        /// <summary>
        /// Builds a localized column caption with its unit in parentheses. Most units come from the
        /// mParamUnit override when it is positive and from a default unit otherwise. Any position
        /// not listed, and any chamber parameter not matched, produces an empty string.
        /// </summary>
        private string GetStepTPrmPosName(EnumStepTPrmPos eStepTPrmPos, int nChamberParam)
        {
            string sName = "";
            switch (eStepTPrmPos)
            {
                case EnumStepTPrmPos.ePos_RcrTime:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordTime);
                    // Recording time always uses seconds.
                    sName += "(";
                    sName += "S";
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_RcrVolt:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordVolt);
                    sName += "(";
                    // For example, with VolUnit 0 the caption is the record-voltage text followed
                    // by the voltage unit string in parentheses.
                    if (mParamUnit.VolUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_RcrCurr:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordCurr);
                    sName += "(";
                    if (mParamUnit.CurUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.CurUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtCurrLower:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);
                    sName += "(";
                    if (mParamUnit.CurUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.CurUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtEngUpper:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);
                    sName += "(";
                    // When no energy unit is configured, the default is the literal mWh rather
                    // than a unit looked up from the enum.
                    if (mParamUnit.EngUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.EngUnit);
                    else
                        sName += "mWh";
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtTemptureUpper:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
                    sName += "(";
                    // Temperature limits always use the degree Celsius sign.
                    sName += "℃";
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtTemptureLower:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
                    sName += "(";
                    sName += "℃";
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtVoltInspect:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);
                    sName += "(";
                    if (mParamUnit.VolUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtVoltUpper:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);
                    sName += "(";
                    if (mParamUnit.VolUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtVoltLower:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);
                    sName += "(";
                    if (mParamUnit.VolUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtCurrUpper:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);
                    sName += "(";
                    if (mParamUnit.CurUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.CurUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtCapUpper:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);
                    sName += "(";
                    if (mParamUnit.CapUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.CapUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Cap);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtSingleVoltUpper:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);
                    sName += "(";
                    if (mParamUnit.VolUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtSingleVoltLower:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);
                    sName += "(";
                    if (mParamUnit.VolUnit > 0)
                        sName += Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
                    else
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtVoltDiff:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);
                    sName += "(";
                    // The difference captions always use the base volt and current units and
                    // ignore the overrides.
                    sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_PrtCurrDiff:
                    sName = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);
                    sName += "(";
                    sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                    sName += ")";
                    break;
                case EnumStepTPrmPos.ePos_ChamberParam:
                    // For chamber parameters, nChamberParam selects the caption, and each caption
                    // begins with the BuildTest_Inc text.
                    if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_SET_TEMP)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_WorkTempture);
                        sName += "(";
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture);
                        sName += ")";
                    }
                    else if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_UP_TEMP)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
                        sName += "(";
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture);
                        sName += ")";
                    }
                    else if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_LOW_TEMP)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
                        sName += "(";
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture);
                        sName += ")";
                    }
                    else if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_SET_HUMI)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_WorkHumidity);
                        sName += "(";
                        sName += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_PER);
                        sName += ")";
                    }
                    else if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_UP_HUMI)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityUp);
                        // The humidity limits use a literal percent sign, while the working
                        // humidity takes its unit string from eUnit_PER.
                        sName += "(%)";
                    }
                    else if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_LOW_HUMI)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityDown);
                        sName += "(%)";
                    }
                    else if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_STABLE_TIME)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_Settlingtime);
                        sName += "(";
                        sName += "S";
                        sName += ")";
                    }
                    else if (nChamberParam == (int)TagChamberSetupType.CHAMBER_SETUP_TIMEOUT)
                    {
                        sName = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                        sName += multLangMng.GetLangStr(EnumLangID.BuildTest_TimeOut);
                        sName += "(";
                        sName += "S";
                        sName += ")";
                    }

                    break;
                // Unlisted positions give an empty caption.
                default:
                    break;
            }
            return sName;
        }
    
    
    }
}
