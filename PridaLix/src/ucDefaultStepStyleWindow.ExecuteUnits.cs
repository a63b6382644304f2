/*
 * Converts a table of stored steps into execution units, producing one StepInfoExcute per
 * StepInfoT and appending them in input order. For each step it builds an ordered list of
 * IDRefValueID pairs: control value, voltage, limit, maximum charge voltage, cycle type, then step
 * current mode. Each pair ties a slot ID to a variable ID resolved through
 * mainForm.m_vcParamNameS, or to a constant ID from mainForm's typed constant tables.
 * Custom-variable expressions are compiled with ReversePolish into ExcuteCode lists for the init
 * step, for auto-updated variables shared by the running steps, and for stop-condition call
 * actions. Any compile or data-type error shows a message box and returns false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;


namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {        
        //转换工步表旧数据到执行单元格式
        private bool TransStepTToExcute(ref StepInfoTS stepInfoTs, ref StepInfoExcuteS stepInfoExcutes,bool bUpdateID)
        {
            // The step count is read once. Every step is converted, including stop and pause
            // steps, and each result is appended to stepInfoExcutes.m_vcStep, so output index i
            // matches input index i. On an early false return, the steps converted so far stay
            // appended.
            int wSize = stepInfoTs.m_vcStep.Count();
            // Guard for the auto-update expression block further down. That block is compiled at
            // most once per call, at the first step that is neither stStop nor stPause, and the
            // result is reused for every later such step.
            bool boGenResStopCondExpr = false;
            // Many step fields hold either a position in this name list or a raw variable ID.
            // Throughout the method, a value below the list's Count is treated as a position and
            // resolved by name; a larger value is treated as an ID already.
            List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
            // A single list instance is created per call. It is handed to every qualifying step,
            // so all of those steps reference the same compiled auto-update codes.
            ExcuteCodeSList vcExcuteCodeSList = new ExcuteCodeSList();
            // Runs before the loop, so it comes ahead of every WriteExprWithID call made while
            // compiling the auto-update expressions below.
            ClearExprWithID();
            for (int i = 0; i < wSize; i++)
            {
                // Scratch ID reused by every section of the step. Each section assigns it before
                // adding an entry, so a value left over from an earlier section is not what the
                // entry receives.
                UInt32 dwVarID = 0;
                // Starting value only. It is overwritten by gGetVarDataTypeByParamName whenever a
                // parameter name is resolved.
                TagValueType eValueType = TagValueType.eValue_u8;
                StepInfoT stepInfoT = stepInfoTs.m_vcStep[i];
                StepInfoExcute stepExcute = new StepInfoExcute();

                // Only the ID and type are copied into the execution unit here. Every slot choice
                // below branches on this step type.
                stepExcute.dwStepID = stepInfoT.dwStepID;
                stepExcute.btStepType = stepInfoT.btStepType;
                
                // Holds the int form of whichever reference field is being resolved. The range
                // test uses the unsigned field, so a large raw ID never reaches the list indexer.
                int index = 0;
                // When the flag is set, dwCtlParam refers to a variable instead of holding a
                // literal. For example, dwCtlParam 3 with ten names resolves the fourth name; a
                // value of 10 or more is used as an ID as it stands.
                if (stepInfoT.boCtlParamValType)//控制电流
                {
                    index = (int)(stepInfoT.dwCtlParam);
                    if (stepInfoT.dwCtlParam < vcParamNameS.Count)
                    {

                        dwVarID = gGetVarIDByParamName(vcParamNameS[index]);
                        if (bUpdateID)
                        {
                            // With bUpdateID set, the field is rewritten with the resolved
                            // variable ID, so afterwards it holds an ID rather than a list
                            // position. The entry built below uses dwVarID, which may still change
                            // to a transform ID.
                            stepInfoT.dwCtlParam = dwVarID;
                        }
                        // Control values are consumed as float. A non-float variable is replaced
                        // by the ID of a virtual transform variable of float type for the same
                        // name, while the written-back ID stays the original one.
                        eValueType = gGetVarDataTypeByParamName(vcParamNameS[index]);
                        if (eValueType != TagValueType.eValue_float)
                        {
                            dwVarID = gGetVirTransVarIDByParamName(vcParamNameS[index], TagValueType.eValue_float);
                        }
                    }
                    else
                    {
                        // An out-of-range value is taken as a variable ID directly.
                        // Trace.Assert(false) reports an assertion failure through the Trace
                        // listeners, and conversion then carries on with that raw ID.
                        dwVarID = stepInfoT.dwCtlParam;
                        Trace.Assert(false, "出现变量ID");
                    }

                    IDRefValueID hIDRefValueID = new IDRefValueID();
                    // The slot ID depends on the step type and, for current types, on the
                    // control-parameter bits. The bit tests run in order, so when both Least_01A
                    // and Least_001A are set, 0x06000001 is chosen.
                    if (stepExcute.btStepType == EnumStepType.stChgCurr || stepExcute.btStepType == EnumStepType.stDChgCurr ||
                       stepExcute.btStepType == EnumStepType.stChgCurrVolt || stepExcute.btStepType == EnumStepType.stDChgCurrVolt)
                    {
                        if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_01A))
                        {
                            hIDRefValueID.dwValID = 0x06000001;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_001A))
                        {
                            hIDRefValueID.dwValID = 0x06000002;
                        }
                        else
                        {
                            hIDRefValueID.dwValID = 0x06000000;
                        }
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgRes || stepExcute.btStepType == EnumStepType.stDChgRes)
                    {
                        // The resistance, voltage and power branches pick a fixed slot. Both plain
                        // power and power-with-voltage types use 0x06000004.
                        hIDRefValueID.dwValID = 0x06000005;
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgVolt || stepExcute.btStepType == EnumStepType.stDChgVolt)
                    {
                        hIDRefValueID.dwValID = 0x06000003;
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgPower || stepExcute.btStepType == EnumStepType.stDChgPower)
                    {
                        hIDRefValueID.dwValID = 0x06000004;
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgPowerVolt || stepExcute.btStepType == EnumStepType.stDChgPowerVolt)
                    {
                        hIDRefValueID.dwValID = 0x06000004;
                    }
                    else if (stepExcute.btStepType == EnumStepType.stConstom)
                    {
                        // For custom steps the first enabled bit wins, in the order 8A, 01A, 001A,
                        // 1V, 1W. For example, with both 1V and 1W set, 0x06000003 is chosen.
                        if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_8A))
                        {
                            hIDRefValueID.dwValID = 0x06000000;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_01A))
                        {
                            
                            hIDRefValueID.dwValID = 0x06000001;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_001A))
                        {
                            hIDRefValueID.dwValID = 0x06000002;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_1V))
                        {
                            hIDRefValueID.dwValID = 0x06000003;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_1W))
                        {
                            hIDRefValueID.dwValID = 0x06000004;
                        }
                    }
                    else
                    {
                        // Step types not listed above, including stCycle in this variable branch,
                        // use 0x06000000.
                        hIDRefValueID.dwValID = 0x06000000;
                    }
                    // The entry pairs the chosen slot with the final variable ID, either the
                    // direct one or the float transform, and is appended first in the step's list.
                    hIDRefValueID.dwValueID = dwVarID;
                    stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                }
                else if (stepInfoT.dCtlParamValue != 0)
                {
                    // A literal control value is used only when it is nonzero. A zero value adds
                    // no control entry at all, so the step's entry list then starts with the
                    // voltage or later entries.
                    IDRefValueID hIDRefValueID = new IDRefValueID();
                    if (stepExcute.btStepType == EnumStepType.stChgCurr || stepExcute.btStepType == EnumStepType.stDChgCurr ||
                        stepExcute.btStepType == EnumStepType.stChgCurrVolt || stepExcute.btStepType == EnumStepType.stDChgCurrVolt)
                    {
                        if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_01A))
                        {
                            hIDRefValueID.dwValID = 0x06000001;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_001A))
                        {
                            hIDRefValueID.dwValID = 0x06000002;
                        }
                        else
                        {
                            hIDRefValueID.dwValID = 0x06000000;
                        }
                        // The double value is narrowed to float and looked up in the float
                        // constant table. For example, 1.5 becomes 1.5f and the table's ID for it
                        // goes into dwValueID.
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParamValue));
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgRes || stepExcute.btStepType == EnumStepType.stDChgRes)
                    {
                        hIDRefValueID.dwValID = 0x06000005;
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParamValue));
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgVolt || stepExcute.btStepType == EnumStepType.stDChgVolt)
                    {
                        hIDRefValueID.dwValID = 0x06000003;
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParamValue));
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgPower || stepExcute.btStepType == EnumStepType.stDChgPower)
                    {
                        hIDRefValueID.dwValID = 0x06000004;
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParamValue));
                    }
                    else if (stepExcute.btStepType == EnumStepType.stChgPowerVolt || stepExcute.btStepType == EnumStepType.stDChgPowerVolt)
                    {
                        hIDRefValueID.dwValID = 0x06000004;
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParamValue));
                    }
                    else if (stepExcute.btStepType == EnumStepType.stConstom)
                    {
                        // Same bit priority as the variable branch. Here an explicit else falls
                        // back to 0x06000000 when none of the five bits is set.
                        if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_8A))
                        {
                            hIDRefValueID.dwValID = 0x06000000;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_01A))
                        {

                            hIDRefValueID.dwValID = 0x06000001;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_001A))
                        {
                            hIDRefValueID.dwValID = 0x06000002;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_1V))
                        {
                            hIDRefValueID.dwValID = 0x06000003;
                        }
                        else if (stepInfoT.IsEnableCtrlPrmBit(EnumCtrlParamBit.Bit_Enable_Least_1W))
                        {
                            hIDRefValueID.dwValID = 0x06000004;
                        }
                        else
                        {
                            hIDRefValueID.dwValID = 0x06000000;
                        }
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParamValue));
                    }
                    else if (stepExcute.btStepType == EnumStepType.stCycle)
                    {
                        // Cycle steps store their count in the UInt32 table. The cast truncates
                        // toward zero, so 12.7 is stored as 12.
                        hIDRefValueID.dwValID = 0x06000008;
                        dwVarID = mainForm.m_U32ConstVarS.gGetIDByValue((UInt32)(stepInfoT.dCtlParamValue));
                    }
                    else
                    {
                        // All other step types store the literal in the float table under slot
                        // 0x06000000.
                        hIDRefValueID.dwValID = 0x06000000;
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParamValue));
                    }



                    hIDRefValueID.dwValueID = dwVarID;
                    stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                }
                // The voltage reference is resolved the same way as the control parameter, with
                // the same write-back under bUpdateID and the same assertion on an out-of-range
                // value.
                if (stepInfoT.boCtlVoltValType)//控制电压
                {
                    // eValueType is reset so that the value type from the control section cannot
                    // carry over into this section.
                    eValueType = TagValueType.eValue_u8;
                    index = (int)(stepInfoT.dwCtlVolt);
                    if (stepInfoT.dwCtlVolt < vcParamNameS.Count)
                    {

                        dwVarID = gGetVarIDByParamName(vcParamNameS[index]);
                        if (bUpdateID)
                        {
                            stepInfoT.dwCtlVolt = dwVarID;
                        }
                        eValueType = gGetVarDataTypeByParamName(vcParamNameS[index]);
                        // Cycle steps need a u32 variable for this field and every other type
                        // needs a float, so the transform target type is chosen per step type.
                        if (stepInfoT.btStepType != EnumStepType.stCycle)
                        {
                            if (eValueType != TagValueType.eValue_float)
                            {
                                dwVarID = gGetVirTransVarIDByParamName(vcParamNameS[index], TagValueType.eValue_float);
                            }
                        } 
                        else 
                        {
                            if (eValueType != TagValueType.eValue_u32)
                            {
                                dwVarID = gGetVirTransVarIDByParamName(vcParamNameS[index], TagValueType.eValue_u32);
                            }
                        }
                        
                    }
                    else
                    {
                        dwVarID = stepInfoT.dwCtlVolt;
                        Trace.Assert(false, "出现变量ID");
                    }
                    // Only the current-voltage and power-voltage types, cycle and custom steps
                    // receive a voltage entry. For other types the name is still resolved, and the
                    // ID may still be written back, but nothing is appended.
                    if (stepInfoT.btStepType == EnumStepType.stChgCurrVolt ||
                        stepInfoT.btStepType == EnumStepType.stDChgCurrVolt ||
                        stepInfoT.btStepType == EnumStepType.stChgPowerVolt ||
                        stepInfoT.btStepType == EnumStepType.stDChgPowerVolt)
                    {
                        IDRefValueID hIDRefValueID = new IDRefValueID();
                        hIDRefValueID.dwValueID = dwVarID;
                        hIDRefValueID.dwValID = 0x06000003;
                        stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                    }
                    else if (stepInfoT.btStepType == EnumStepType.stCycle)
                    {
                        IDRefValueID hIDRefValueID = new IDRefValueID();
                        hIDRefValueID.dwValueID = dwVarID;
                        // For cycle steps this field goes into slot 0x06000009 instead of the
                        // voltage slot used by the other three groups.
                        hIDRefValueID.dwValID = 0x06000009;
                        stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                    }
                    else if (stepInfoT.btStepType == EnumStepType.stConstom)
                    {
                        IDRefValueID hIDRefValueID = new IDRefValueID();
                        hIDRefValueID.dwValueID = dwVarID;
                        hIDRefValueID.dwValID = 0x06000003;
                        stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                    }
                }
                else if (stepInfoT.dCtlVoltValue != 0)
                {

                    // A zero literal voltage adds no entry. Otherwise the step types and slots
                    // match the variable branch above.
                    if (stepInfoT.btStepType == EnumStepType.stChgCurrVolt ||
                       stepInfoT.btStepType == EnumStepType.stDChgCurrVolt ||
                       stepInfoT.btStepType == EnumStepType.stChgPowerVolt ||
                       stepInfoT.btStepType == EnumStepType.stDChgPowerVolt)
                    {

                        IDRefValueID hIDRefValueID = new IDRefValueID();
                        hIDRefValueID.dwValID = 0x06000003;
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlVoltValue));
                        hIDRefValueID.dwValueID = dwVarID;
                        stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                    }
                    else if (stepInfoT.btStepType == EnumStepType.stCycle)
                    {
                        IDRefValueID hIDRefValueID = new IDRefValueID();
                        hIDRefValueID.dwValID = 0x06000009;
                        // The cycle literal goes into the UInt32 table with truncation, so 3.9
                        // becomes 3.
                        dwVarID = mainForm.m_U32ConstVarS.gGetIDByValue((UInt32)(stepInfoT.dCtlVoltValue));
                        hIDRefValueID.dwValueID = dwVarID;
                        stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                    }
                    else if (stepInfoT.btStepType == EnumStepType.stConstom)
                    {
                        IDRefValueID hIDRefValueID = new IDRefValueID();
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlVoltValue));
                        hIDRefValueID.dwValueID = dwVarID;
                        hIDRefValueID.dwValID = 0x06000003;
                        stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                    }


                }
                // The limit parameter is resolved like the control parameter, with a float
                // transform for non-float variables. It is always stored in slot 0x06000004,
                // whatever the step type.
                if (stepInfoT.boCtlParam1ValType)//限制参数
                {
                    eValueType = TagValueType.eValue_u8;
                    index = (int)(stepInfoT.dwCtlParam1);
                    if (stepInfoT.dwCtlParam1 < vcParamNameS.Count)
                    {

                        dwVarID = gGetVarIDByParamName(vcParamNameS[index]);
                        if (bUpdateID)
                        {
                            stepInfoT.dwCtlParam1 = dwVarID;
                        }
                        eValueType = gGetVarDataTypeByParamName(vcParamNameS[index]);
                        if (eValueType != TagValueType.eValue_float)
                        {
                            dwVarID = gGetVirTransVarIDByParamName(vcParamNameS[index], TagValueType.eValue_float);
                        }

                    }
                    else
                    {
                        dwVarID = stepInfoT.dwCtlParam1;
                        Trace.Assert(false, "出现变量ID");
                    }
                    IDRefValueID hIDRefValueID = new IDRefValueID();
                    hIDRefValueID.dwValID = 0x06000004;
                    hIDRefValueID.dwValueID = dwVarID;
                    stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                }
                else if (stepInfoT.dCtlParam1Value != 0)
                {
                    // A zero literal limit adds no entry. A nonzero one is narrowed to float and
                    // stored under the same slot as the variable form.
                    dwVarID = mainForm.m_FConstVarS.gGetIDByValue((float)(stepInfoT.dCtlParam1Value));
                    IDRefValueID hIDRefValueID = new IDRefValueID();
                    hIDRefValueID.dwValID = 0x06000004;
                    hIDRefValueID.dwValueID = dwVarID;
                    stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                }
                // Only plain charge-current, charge-power and charge-resistance steps get an extra
                // voltage entry. Discharge types and the combined current-voltage or power-voltage
                // types are excluded.
                if ((stepExcute.btStepType == EnumStepType.stChgCurr ||
                        stepExcute.btStepType == EnumStepType.stChgPower ||
                        stepExcute.btStepType == EnumStepType.stChgRes))
                {
                    // The test-level maximum takes precedence. For example, fChgMaxValue 4.2 is
                    // stored as the constant; with 0 there, fStepChgMaxVolt is used if it is
                    // positive; if both are 0 or less, no entry is added.
                    if (stepInfoTs.m_DBTestInfoExpand.fChgMaxValue > 0)
                    {
                        IDRefValueID hIDRefValueID = new IDRefValueID();
                        hIDRefValueID.dwValID = 0x06000003;
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue(stepInfoTs.m_DBTestInfoExpand.fChgMaxValue);
                        hIDRefValueID.dwValueID = dwVarID;
                        stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                    }
                    else
                    {
                        if (fStepChgMaxVolt > 0)
                        {
                            IDRefValueID hIDRefValueID = new IDRefValueID();
                            hIDRefValueID.dwValID = 0x06000003;
                            dwVarID = mainForm.m_FConstVarS.gGetIDByValue(fStepChgMaxVolt);
                            hIDRefValueID.dwValueID = dwVarID;
                            stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueID);
                        }
                    }
                }
                // Every step gets a cycle-type entry. ConvertByteCycle maps btCycleStackID to a
                // UInt32, which is stored as a UInt32 constant under slot 0x0600000A.
                UInt32 dwCycleType = 0;
                dwCycleType = ConvertByteCycle(stepInfoT.btCycleStackID);
                IDRefValueID hIDRefValueIDCycleType = new IDRefValueID();
                dwVarID = mainForm.m_U32ConstVarS.gGetIDByValue(dwCycleType);
                hIDRefValueIDCycleType.dwValueID = dwVarID;
                hIDRefValueIDCycleType.dwValID = 0x0600000A;
                stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueIDCycleType);

                // Every step also gets its current mode as a UInt32 constant in slot 0x06000007.
                // This is the last entry added by this method before TransStepTPrtParam runs.
                dwVarID = mainForm.m_U32ConstVarS.gGetIDByValue(stepInfoT.dwStepCurrMode);
                IDRefValueID hIDRefValueIDStepMode = new IDRefValueID();
                hIDRefValueIDStepMode.dwValID = 0x06000007;
                hIDRefValueIDStepMode.dwValueID = dwVarID;
                stepExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(hIDRefValueIDStepMode);

                // TransStepTPrtParam receives both the source step and the unit by ref, after the
                // value entries above have been built.
                TransStepTPrtParam(ref stepInfoT, ref stepExcute);
                // The init-step reference is resolved from a list position to a variable ID. A
                // zero ID is treated as undefined and switches the init step off. A value at or
                // above Count is kept as it stands and treated as an ID.
                if (stepInfoT.boInitStep)
                {
                    int indexInitStep = 0;
                    indexInitStep = (int)(stepInfoT.dwInitStepID);
                    if (stepInfoT.dwInitStepID < vcParamNameS.Count)
                    {

                        dwVarID = gGetVarIDByParamName(vcParamNameS[indexInitStep]);
                        //判断是否没有定义
                        if (dwVarID <= 0)
                        {
                            stepInfoT.boInitStep = false;
                            stepInfoT.dwInitStepID = 0;
                        }
                        else
                        {
                            stepInfoT.dwInitStepID = dwVarID;
                        }
                    }
                }
                // The flag is tested again, so a step switched off just above skips compilation
                // entirely.
                if (stepInfoT.boInitStep)
                {
                    ConstomVar hConstomVar = new ConstomVar();
                    ExcuteCodeS hExcuteCodesSInitStep = new ExcuteCodeS();
                    ExcuteCodeS hExcuteCodeS = new ExcuteCodeS();
                    ReversePolish hReversePolish = new ReversePolish();

                    // These locals are passed by ref to ExplainPoloshUseID. Any reassignment it
                    // makes lands in the locals and not in the mainForm fields.
                    PtrVarS m_PtrVarS = mainForm.m_PtrVarS;
                    FConstVarS m_FVarSMgr = mainForm.m_FConstVarS;
                    IntConstVarS m_IVarSMgr = mainForm.m_IntConstVarS;
                    U32ConstVarS m_U32VarSMgr = mainForm.m_U32ConstVarS;
                    MsgSubPackTS BusSubPackTS = mainForm.m_BusSubPackTS;
                    ConstomVarS m_AddVarSMgr = mainForm.m_AddConstomVarS;
                    InterMediateVarS m_InterMediateVarS = mainForm.m_InterMediateVarS;

                    // Only IDs whose top byte is 0x04 are looked up as custom variables. For
                    // example, 0x04000012 & 0xff000000 gives 0x04000000 and qualifies; any other
                    // top byte switches the init step off.
                    UInt32 iVarID = stepInfoT.dwInitStepID;
                    iVarID = iVarID & 0xff000000;
                    if (0x04000000 == iVarID)
                    {
                        hConstomVar = m_AddVarSMgr.gGetConstomVarByID(stepInfoT.dwInitStepID);
                        if (hConstomVar != null)
                        {
                            string strName = "";
                            // Names and expressions are stored as NUL-padded char arrays, so NULs
                            // are trimmed from both ends before the length check.
                            strName = new string(hConstomVar.m_vcchName);
                            strName = strName.Trim("\0".ToCharArray());
                            // A custom variable with an empty name or an empty expression cannot
                            // be compiled, so the init step is switched off and its ID is cleared.
                            if (strName.Length == 0)
                            {
                                stepInfoT.boInitStep = false;
                                stepInfoT.dwInitStepID = 0;
                            }
                            else
                            {
                                string strError = "";
                                string strExpr = "";
                                strExpr = new string(hConstomVar.m_vcchExpStr);
                                strExpr = strExpr.Trim("\0".ToCharArray());
                                if (strExpr.Length == 0)
                                {
                                    stepInfoT.boInitStep = false;
                                    stepInfoT.dwInitStepID = 0;
                                }
                                else
                                {
                                    // Variable-type custom vars are compiled as a single
                                    // assignment to their own name. For example, name V1 with
                                    // expression A+B becomes "V1=A+B".
                                    if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar ||
                                       hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir)
                                    {

                                        strExpr = strName + "=" + strExpr;
                                        hExcuteCodeS.m_vcExcuteCodes.Clear();
                                        byte varType = 0;

                                        if (hConstomVar.m_btValueType == TagValueType.eValue_float)
                                        {
                                            // The first argument to ExplainPoloshUseID is 7 for
                                            // float-valued variables and 0 for any other value
                                            // type.
                                            varType = 7;
                                        }
                                        // A failed compile shows the parser's error text and
                                        // aborts the whole conversion. Steps already appended
                                        // remain in stepInfoExcutes.
                                        if (!hReversePolish.ExplainPoloshUseID(varType, ref strExpr, ref m_AddVarSMgr, ref m_PtrVarS, ref m_InterMediateVarS, ref m_FVarSMgr, ref m_IVarSMgr, ref m_U32VarSMgr, ref hExcuteCodeS, ref BusSubPackTS, ref strError))
                                        {
                                            MessageBox.Show(strError);
                                            return false;
                                        }
                                        // CancelExcuteStatus runs on the freshly compiled codes
                                        // before they are copied out, and uses their count as its
                                        // first argument.
                                        hReversePolish.CancelExcuteStatus(hExcuteCodeS.m_vcExcuteCodes.Count(), ref m_InterMediateVarS, ref hExcuteCodeS);
                                        int nCodeCount = hExcuteCodeS.m_vcExcuteCodes.Count();
                                        // hExcuteCodeS is cleared and reused for every compile, so
                                        // its codes are copied one by one into the init-step list
                                        // rather than the list object being kept.
                                        for (int dwIndex = 0; dwIndex < nCodeCount; dwIndex++)
                                        {
                                            ExcuteCode hExcuteCode = new ExcuteCode();

                                            hExcuteCode = hExcuteCodeS.m_vcExcuteCodes[dwIndex];

                                            hExcuteCodesSInitStep.m_vcExcuteCodes.Add(hExcuteCode);
                                        }
                                    }
                                    else if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                                    {
                                        string strExprItem1 = "";
                                        // Function-type custom vars hold several statements
                                        // separated by ';'. Each one is compiled separately with
                                        // type argument 0, and items that are empty after trimming
                                        // NULs are skipped. For example, "a=1;;b=2" yields two
                                        // compiles.
                                        string[] strsExpr = strExpr.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                        for (int i1 = 0; i1 < strsExpr.Count(); i1++)
                                        {
                                            strExprItem1 = strsExpr[i1];
                                            strExprItem1 = strExprItem1.Trim("\0".ToCharArray());
                                            if (strExprItem1.Length == 0)
                                            {
                                                continue;
                                            }
                                            hExcuteCodeS.m_vcExcuteCodes.Clear();

                                            if (!hReversePolish.ExplainPoloshUseID(0, ref strExprItem1, ref m_AddVarSMgr, ref m_PtrVarS, ref m_InterMediateVarS, ref m_FVarSMgr, ref m_IVarSMgr, ref m_U32VarSMgr, ref hExcuteCodeS, ref BusSubPackTS, ref strError))
                                            {
                                                MessageBox.Show(strError);
                                                return false;
                                            }
                                            hReversePolish.CancelExcuteStatus(hExcuteCodeS.m_vcExcuteCodes.Count(), ref m_InterMediateVarS, ref hExcuteCodeS);
                                            int nCodeCount3 = hExcuteCodeS.m_vcExcuteCodes.Count();
                                            for (int dwIndex = 0; dwIndex < nCodeCount3; dwIndex++)
                                            {
                                                ExcuteCode hExcuteCode = new ExcuteCode();
                                                hExcuteCode = hExcuteCodeS.m_vcExcuteCodes[dwIndex];
                                                hExcuteCodesSInitStep.m_vcExcuteCodes.Add(hExcuteCode);
                                            }
                                        }
                                    }
                                    // The collected codes become the step's init-step program. For
                                    // a source kind that is neither variable nor function, this
                                    // list is empty.
                                    stepExcute.m_hExcuteSInitStep = hExcuteCodesSInitStep;
                                }
                            }
                        }
                        else
                        {
                            stepInfoT.boInitStep = false;
                            stepInfoT.dwInitStepID = 0;
                        }
                    }
                    else
                    {
                        stepInfoT.boInitStep = false;
                        stepInfoT.dwInitStepID = 0;
                    }
                }

                // The ending-step reference is only resolved and written back. It is not compiled
                // here, and unlike the init step it is not switched off when the result is zero.
                if (stepInfoT.boEndingStep)
                {
                    int indexInitStep = (int)(stepInfoT.dwEndingStepID);
                    if (stepInfoT.dwEndingStepID < vcParamNameS.Count)
                    {

                        dwVarID = gGetVarIDByParamName(vcParamNameS[indexInitStep]);
                        stepInfoT.dwEndingStepID = dwVarID;
                    }
                }








                // Auto-update expressions are attached to every step except stStop and stPause.
                // Those two types never receive the shared list.
                if ((stepExcute.btStepType != EnumStepType.stStop) &&
                    (stepExcute.btStepType != EnumStepType.stPause))
                {

                    // The compile happens once, at the first qualifying step. Every later
                    // qualifying step receives the same list object through vcExcuteCodeSList.
                    if (!boGenResStopCondExpr)
                    {
                        vcExcuteCodeSList.m_vcExcuteCodeSList.Clear();

                        // The custom variables compiled here are those of variable or transform
                        // source kind that are defined and set to update automatically. Each one
                        // becomes its own ExcuteCodeS in the list.
                        for (int ret = 0; ret < mainForm.m_AddConstomVarS.m_vcConstomVar.Count(); ret++)
                        {
                            if (mainForm.m_AddConstomVarS.m_vcConstomVar[ret].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar ||
                                mainForm.m_AddConstomVarS.m_vcConstomVar[ret].m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir)
                            {
                                if (mainForm.m_AddConstomVarS.m_vcConstomVar[ret].m_btDefineStatus == EnumVarDefineType.eVarDefineStatus_HasDefine &&
                                    mainForm.m_AddConstomVarS.m_vcConstomVar[ret].m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Auto)
                                {
                                    string strError = "";

                                    PtrVarS m_PtrVarS = mainForm.m_PtrVarS;
                                    FConstVarS m_FVarSMgr = mainForm.m_FConstVarS;
                                    IntConstVarS m_IVarSMgr = mainForm.m_IntConstVarS;
                                    U32ConstVarS m_U32VarSMgr = mainForm.m_U32ConstVarS;
                                    ExcuteCodeS hExcuteCodeS = new ExcuteCodeS();
                                    ReversePolish hReversePolish = new ReversePolish();
                                    MsgSubPackTS BusSubPackTS = mainForm.m_BusSubPackTS;
                                    ConstomVarS m_AddVarSMgr = mainForm.m_AddConstomVarS;
                                    InterMediateVarS m_InterMediateVarS = mainForm.m_InterMediateVarS;
                                    string strName = "";
                                    strName = new string(mainForm.m_AddConstomVarS.m_vcConstomVar[ret].m_vcchName);
                                    // As at the other compile sites, the name is used after
                                    // trimming NULs.
                                    strName = strName.Trim("\0".ToCharArray());
                                    string strExpr = new string(mainForm.m_AddConstomVarS.m_vcConstomVar[ret].m_vcchExpStr);

                                    byte varType = 0;

                                    if (mainForm.m_AddConstomVarS.m_vcConstomVar[ret].m_btValueType == TagValueType.eValue_float)
                                    {
                                        varType = 7;
                                    }
                                    // An empty expression skips that variable with continue,
                                    // leaving no entry in the list for it, unlike the init-step
                                    // path which switches a flag off.
                                    strExpr = strExpr.Trim("\0".ToCharArray());
                                    if (strExpr.Length == 0)
                                    {
                                        continue;
                                    }
                                    strExpr = strName + "=" + strExpr;
                                    hExcuteCodeS.m_vcExcuteCodes.Clear();
                                    if (!hReversePolish.ExplainPoloshUseID(varType, ref strExpr, ref m_AddVarSMgr, ref m_PtrVarS, ref m_InterMediateVarS, ref m_FVarSMgr, ref m_IVarSMgr, ref m_U32VarSMgr, ref hExcuteCodeS, ref BusSubPackTS, ref strError))
                                    {
                                        MessageBox.Show(strError);
                                        return false;
                                    }
                                    // The source text is logged with an "Expr: " prefix, followed
                                    // by one line per compiled code showing raw variable IDs.
                                    strExpr = "Expr: " + strExpr;
                                    WriteExprWithID(strExpr);
                                    int nCodeCount = hExcuteCodeS.m_vcExcuteCodes.Count();
                                    for (int dwIndex = 0; dwIndex < nCodeCount; dwIndex++)
                                    {
                                        strExpr = "";
                                        // A binary assignment is logged as "dst = src1 op src2",
                                        // using the IDs of the destination, the first source, the
                                        // operator and the second source.
                                        if (hExcuteCodeS.m_vcExcuteCodes[dwIndex].btExcuteCodeType == EnumExcuteCodeType.eExcu_BinaryAssign)
                                        {
                                            strExpr = hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hAssignDemo.dwDstVarID.ToString() + " = ";
                                            strExpr += hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hAssignDemo.dwSrcVar1ID.ToString() + " ";
                                            strExpr += hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hAssignDemo.dwOptID.ToString() + " ";
                                            strExpr += hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hAssignDemo.dwSrcVar2ID.ToString() + " ";
                                        }
                                        else if (hExcuteCodeS.m_vcExcuteCodes[dwIndex].btExcuteCodeType == EnumExcuteCodeType.eExcu_Assign ||
                                            hExcuteCodeS.m_vcExcuteCodes[dwIndex].btExcuteCodeType == EnumExcuteCodeType.eExcu_OneAssign)
                                        {
                                            strExpr = hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hAssignDemo.dwDstVarID.ToString() + " = ";
                                            strExpr += hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hAssignDemo.dwSrcVar1ID.ToString() + " ";
                                        }
                                        else if (hExcuteCodeS.m_vcExcuteCodes[dwIndex].btExcuteCodeType == EnumExcuteCodeType.eExcu_Function)
                                        {
                                            // A function call is logged as destination, function
                                            // ID, then its parameters separated by " ， ". For
                                            // example, two parameters 5 and 9 give "d = f ( 5 ， 9
                                            // ) ".
                                            strExpr = hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hFunDemo.dwDstVarID.ToString() + " = ";
                                            strExpr += hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hFunDemo.dwFunNameID.ToString() + " ( ";
                                            for (int i1 = 0; i1 < hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hFunDemo.dwParamCounts; i1++)
                                            {
                                                strExpr += hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hFunDemo.mFunParam.m_vcFuncParam[i1].ToString();
                                                if (i1 < hExcuteCodeS.m_vcExcuteCodes[dwIndex].m_hFunDemo.dwParamCounts - 1)
                                                {
                                                    strExpr += " ， ";
                                                }
                                            }              

                                            strExpr += " ) ";
                                        }
                                        WriteExprWithID(strExpr);
                                    }

                                    // Logging happens before CancelExcuteStatus, so the logged
                                    // codes are the ones as ExplainPoloshUseID produced them.
                                    hReversePolish.CancelExcuteStatus(hExcuteCodeS.m_vcExcuteCodes.Count(), ref m_InterMediateVarS, ref hExcuteCodeS);
                                    vcExcuteCodeSList.m_vcExcuteCodeSList.Add(hExcuteCodeS);
                                }
                            }
                        }
                        // Setting the flag after the loop means a step list with no qualifying
                        // step never builds the list, and the steps still get the empty shared
                        // instance.
                        boGenResStopCondExpr = true;
                    }
                    // The same object is assigned to each qualifying step, not a copy per step.
                    stepExcute.m_hExcuteCodesSList = vcExcuteCodeSList;
                }


                // Each stop-condition slot j is translated independently. Results are written to
                // index j of the unit's arrays, so positions line up with the source.
                for (int j = 0; j < stepInfoT.m_vcStopParamS.m_vcStopCondParam.Length; j++)
                {
                    // Null or disabled conditions leave slot j of the unit's arrays untouched.
                    if ((stepInfoT.m_vcStopParamS.m_vcStopCondParam[j] != null) &&
                        stepInfoT.IsEnableStopCondPrmBit(j))
                    {
                        ExcuteCodeS hExcuteCodesSJmpCond = new ExcuteCodeS();
                        StopCondParamDemo tmpStopCondParamDemo = new StopCondParamDemo();


                        // For stStop and stConditionAdd nothing is translated. Slot j still
                        // receives an empty code list and a fresh StopCondParamDemo.
                        if ((stepExcute.btStepType != EnumStepType.stStop) &&
                              (stepExcute.btStepType != EnumStepType.stConditionAdd))
                        {

                            UInt32 typeNewCond = 0;
                            UInt32 typeNewCondValue = 0;
                            UInt32 dwEndCond = 0;
                            TagValueType eValueTypeCond = TagValueType.eValue_u8;
                            TagValueType eValueTypeCondValue = TagValueType.eValue_u8;
                            dwEndCond = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCond;
                            // For end condition 48, the compared source is another variable,
                            // referenced by position or by raw ID. That ID also sets typeNewCond
                            // for the type check.
                            if (48 == dwEndCond)
                            {
                                UInt32 nOtherVarID = 0;
                                int indexInitStep = (int)(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID);
                                if (indexInitStep < vcParamNameS.Count)
                                {

                                    nOtherVarID = gGetVarIDByParamName(vcParamNameS[indexInitStep]);
                                }
                                else
                                {
                                    nOtherVarID = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                                }
                                typeNewCond = nOtherVarID;
                                tmpStopCondParamDemo.nSrcID = nOtherVarID;
                            }
                            else if (50 == dwEndCond)
                            {
                                // End condition 50 turns the loop layer into a source ID. A layer
                                // from 1 to 4 is made zero-based, so layer 3 gives 0x01400037 + 2
                                // = 0x01400039. Layers 0 or above 4 are added unchanged, and
                                // typeNewCond stays 0.
                                UInt32 nOtherVarID = stepInfoT.dwCndLoopLayer;
                                if (nOtherVarID > 0 && nOtherVarID <= 4)
                                {
                                    nOtherVarID--;
                                }
                                tmpStopCondParamDemo.nSrcID = 0x01400037u + nOtherVarID;
                            }
                            else
                            {
                                //根据停止条件获取对应存储区ID
                                tmpStopCondParamDemo.nSrcID = gGetStepStopArgSysID((EnumUnitType)(dwEndCond), stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp);
                                typeNewCond = tmpStopCondParamDemo.nSrcID;
                            }

                            // The operator is copied as it stands first. The sign-flip cases below
                            // may overwrite it.
                            tmpStopCondParamDemo.eOperator = (byte)(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp);

                            // When the value field is a reference, the threshold is another
                            // variable resolved by position or raw ID, and no constant or sign
                            // handling applies.
                            if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                            {
                                UInt32 nOtherVarValID = 0;
                                int indexInitStep = (int)(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValID);
                                if (indexInitStep < vcParamNameS.Count)
                                {

                                    nOtherVarValID = gGetVarIDByParamName(vcParamNameS[indexInitStep]);
                                }
                                else
                                {
                                    nOtherVarValID = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValID;
                                }
                                typeNewCondValue = nOtherVarValID;
                                tmpStopCondParamDemo.nDstID = nOtherVarValID;
                            }
                            else
                            {
                                UInt32 dwValueID = 0;
                                // Relative-time thresholds are split into a pair of UInt32 values.
                                // For example, 2,500,000 gives dwMs = 2 and dwNs = 500,000 * 1000
                                // = 500,000,000, stored in the U32U32 table.
                                if (dwEndCond == (uint)EnumUnitType.Unit_RelateTime)
                                {
                                    UInt32 dwMs = 0;
                                    UInt32 dwNs = 0;
                                    dwMs = (UInt32)((UInt64)stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue / 1000000);
                                    dwNs = (UInt32)((UInt64)stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue % 1000000 * 1000);
                                    dwValueID = mainForm.m_U32U32ConstVarS.gGetIDByValue(dwMs, dwNs);
                                }
                                else
                                {
                                    // For some source and step combinations, a non-negative
                                    // threshold is negated and the comparison reversed before
                                    // being stored.
                                    bool boIsNeedConverNeg = false; //是否需要对数值进行取反操作
                                    // For the charge-capacity sources on any discharge step type,
                                    // CMP_LARGE becomes CMP_SMALL and any other operator becomes
                                    // CMP_SMALL_EQUEL. For example, a threshold of 2.0 with
                                    // CMP_LARGE on stDChgCurr becomes -2.0 with CMP_SMALL.
                                    if ((tmpStopCondParamDemo.nSrcID == (uint)EnumCntPtr.STEP_OUTEND_CHG_CAP_AH) ||
                                        (tmpStopCondParamDemo.nSrcID == (uint)EnumCntPtr.STEP_OUTEND_CHG_CAP_WH))
                                    {
                                        if (stepInfoT.btStepType == EnumStepType.stDChgCurr ||
                                            stepInfoT.btStepType == EnumStepType.stDChgPower ||
                                            stepInfoT.btStepType == EnumStepType.stDChgVolt ||
                                            stepInfoT.btStepType == EnumStepType.stDChgRes ||
                                            stepInfoT.btStepType == EnumStepType.stDChgCurrVolt ||
                                            stepInfoT.btStepType == EnumStepType.stDChgPowerVolt)
                                        {
                                            if ((false == stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                                               && (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue >= 0))
                                            {
                                                boIsNeedConverNeg = true;
                                                if(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE){
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL);
                                                }
                                                else
                                                {
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL_EQUEL);
                                                }
                                            }
                                        }
                                        else if((EnumStepType.stPulse == stepInfoT.btStepType)&&
                                                bPulseIsDisChg(stepInfoT)){
                                            if ((false == stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                                           && (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue >= 0))
                                            {
                                                boIsNeedConverNeg = true;
                                                if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE)
                                                {
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL);
                                                }
                                                else
                                                {
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL_EQUEL);
                                                }
                                            }
                                        }
                                    }
                                    else if ((tmpStopCondParamDemo.nSrcID == (uint)EnumCntPtr.STEP_OUTEND_CHG_POW_AH) ||
                                        (tmpStopCondParamDemo.nSrcID == (uint)EnumCntPtr.STEP_OUTEND_CHG_POW_WH))
                                    {
                                        if ((false == stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                                           && (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue >= 0))
                                        {
                                            boIsNeedConverNeg = true;
                                            if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE)
                                            {
                                                tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL);
                                            }
                                            else
                                            {
                                                tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL_EQUEL);
                                            }
                                        }
                                    }
                                    //将停止条件为电压并且反向的情况进行判断

                                    if (dwEndCond == (uint)EnumUnitType.Unit_Ctrl_Val)
                                    {
                                        // For control-value conditions on voltage,
                                        // current-voltage, power-voltage or resistance discharge
                                        // steps, CMP_LESS becomes CMP_LARGE and any other operator
                                        // becomes CMP_LARGE_EQUEL.
                                        if (stepInfoT.btStepType == EnumStepType.stDChgVolt ||
                                            stepInfoT.btStepType == EnumStepType.stDChgCurrVolt ||
                                            stepInfoT.btStepType == EnumStepType.stDChgPowerVolt ||
                                            stepInfoT.btStepType == EnumStepType.stDChgRes)
                                        {
                                            if ((false == stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                                           && (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue >= 0))
                                            {
                                                boIsNeedConverNeg = true;
                                                if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS)
                                                {
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_LARGE);
                                                }
                                                else
                                                {
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_LARGE_EQUEL);
                                                }
                                            }
                                        } 
                                        else if (stepInfoT.btStepType == EnumStepType.stDChgPower)
                                        {
                                            // On a power discharge step the mapping instead
                                            // follows the capacity rule, with CMP_LARGE becoming
                                            // CMP_SMALL and the rest becoming CMP_SMALL_EQUEL.
                                            if ((false == stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                                           && (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue >= 0))
                                            {
                                                boIsNeedConverNeg = true;
                                                if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE)
                                                {
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL);
                                                }
                                                else
                                                {
                                                    tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL_EQUEL);
                                                }
                                            }
                                        }
                                        else if((EnumStepType.stPulse == stepInfoT.btStepType)&&
                                                bPulseIsDisChg(stepInfoT) &&
                                                ((uint)(EnumPulse_Style.voltage_style) == stepInfoT.stPulsePrm.dwPrmType)){

                                                // For discharging voltage-style pulses each operator
                                                // is mapped separately: LARGE to SMALL, LESS to
                                                // LARGE, LESS_EQUEL to LARGE_EQUEL, and any other to
                                                // SMALL_EQUEL.
                                                if ((false == stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                                           && (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue >= 0))
                                                {
                                                    boIsNeedConverNeg = true;
                                                    if(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE)
                                                    {
                                                        tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL);
                                                    }
                                                    else if(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS)
                                                    {
                                                        tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_LARGE);
                                                    }
                                                    else if(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS_EQUEL)
                                                    {
                                                        tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_LARGE_EQUEL);
                                                    }
                                                    else
                                                    {
                                                        tmpStopCondParamDemo.eOperator = (byte)(EnumCndStep_Operator.CMP_SMALL_EQUEL);
                                                    }
                                                }
                                        }

                                    }
                                    // Lookup falls through three tables, treating a zero ID as no
                                    // match: float first, then UInt64, then double. The UInt64
                                    // attempt uses the threshold without negation, while the
                                    // double attempt negates it again.
                                    if (boIsNeedConverNeg)
                                    {
                                        double tmpDData = -(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue);
                                        dwValueID = mainForm.m_FConstVarS.gGetIDByValue((float)tmpDData);
                                        if (dwValueID <= 0)
                                        {
                                            tmpDData = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue;
                                            dwValueID = mainForm.m_U64ConstVarS.gGetIDByValue((UInt64)tmpDData);
                                            if (dwValueID <= 0)
                                            {
                                                tmpDData = -(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue);
                                                dwValueID = mainForm.m_DConstVarS.gGetIDByValue((double)tmpDData);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a flip, the same float, UInt64, double fallback
                                        // order is used with the threshold as it stands.
                                        double tmpDData = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue;
                                        dwValueID = mainForm.m_FConstVarS.gGetIDByValue((float)tmpDData);
                                        if (dwValueID <= 0)
                                        {
                                            tmpDData = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue;
                                            dwValueID = mainForm.m_U64ConstVarS.gGetIDByValue((UInt64)tmpDData);
                                            if (dwValueID <= 0)
                                            {
                                                tmpDData = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].endCondValue;
                                                dwValueID = mainForm.m_DConstVarS.gGetIDByValue((double)tmpDData);
                                            }
                                        }
                                    }
                                    
                                }

                                // The resolved constant ID becomes the comparison target and
                                // drives the value side of the type check.
                                tmpStopCondParamDemo.nDstID = dwValueID;
                                typeNewCondValue = dwValueID;
                            }
                            // The value type is taken from the ID itself, using bits 0x00F00000
                            // shifted right by NEW_COL_PRT_AUXTEMPLW. It is read for both the
                            // source and the target.
                            eValueTypeCond = (TagValueType)(byte)((typeNewCond & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                            eValueTypeCondValue = (TagValueType)(byte)((typeNewCondValue & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                            // Matching types pass. If one side is u32u32 or u64, the other must be
                            // float or double; for example, a u64 source against a u32 constant
                            // aborts with a message naming step i + 1.
                            if (eValueTypeCond != eValueTypeCondValue)
                            {
                                if (eValueTypeCond == TagValueType.eValue_u32u32 || eValueTypeCond == TagValueType.eValue_u64)
                                {
                                    if (eValueTypeCondValue != TagValueType.eValue_float && eValueTypeCondValue != TagValueType.eValue_double)
                                    {
                                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (i + 1).ToString() + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr(EnumLangID.BuildTest_StopCondVarDataTypeError));
                                        return false;
                                    }
                                }
                                if (eValueTypeCondValue == TagValueType.eValue_u32u32 || eValueTypeCondValue == TagValueType.eValue_u64)
                                {
                                    if (eValueTypeCond != TagValueType.eValue_float && eValueTypeCond != TagValueType.eValue_double)
                                    {
                                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (i + 1).ToString() + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr(EnumLangID.BuildTest_StopCondVarDataTypeError));
                                        return false;
                                    }
                                }
                            }
                            // The jump type and jump number are narrowed into the byte action type
                            // and the ushort action parameter.
                            tmpStopCondParamDemo.eActType = (byte)(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwJumpType);
                            tmpStopCondParamDemo.eActPara = (ushort)(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo);
                            // At most one action parameter kind applies. A call parameter is
                            // checked first, then SetSMB, then SetBusEx; when none of them is set,
                            // nActPrm is 0.
                            if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm)
                            {
                                ConstomVar hConstomVar = new ConstomVar();
                                ExcuteCodeS hExcuteCodeS = new ExcuteCodeS();
                                ReversePolish hReversePolish = new ReversePolish();
                                PtrVarS m_PtrVarS = mainForm.m_PtrVarS;
                                FConstVarS m_FVarSMgr = mainForm.m_FConstVarS;
                                IntConstVarS m_IVarSMgr = mainForm.m_IntConstVarS;
                                U32ConstVarS m_U32VarSMgr = mainForm.m_U32ConstVarS;
                                MsgSubPackTS BusSubPackTS = mainForm.m_BusSubPackTS;
                                ConstomVarS m_AddVarSMgr = mainForm.m_AddConstomVarS;
                                InterMediateVarS m_InterMediateVarS = mainForm.m_InterMediateVarS;

                                // The called variable is found by name when the field is a list
                                // position, or by ID when its top byte is 0x04. Any other raw ID
                                // aborts with a calculation-variable error.
                                int indexInitStep = (int)(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm);
                                if (indexInitStep < vcParamNameS.Count)
                                {
                                    hConstomVar = m_AddVarSMgr.gGetConstomVarByName(vcParamNameS[indexInitStep].strName);
                                }
                                else
                                {
                                    UInt32 iVarID = stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm;
                                    iVarID = iVarID & 0xff000000;
                                    if (0x04000000 == iVarID)
                                    {
                                        hConstomVar = m_AddVarSMgr.gGetConstomVarByID(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm);
                                    }
                                    else
                                    {
                                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (i + 1).ToString() + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr(EnumLangID.BuildTest_CalcuteVarError));
                                        return false;
                                    }
                                }
                                // A missing variable, an empty name or an empty expression turns
                                // the call off in the source condition and stores nActPrm 0.
                                if (hConstomVar == null)
                                {
                                    stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm = false;
                                    stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm = 0;
                                    tmpStopCondParamDemo.nActPrm = (UInt32)0;
                                }
                                else
                                {
                                    string strName = "";
                                    strName = new string(hConstomVar.m_vcchName);
                                    strName = strName.Trim("\0".ToCharArray());
                                    if (strName.Length == 0)
                                    {
                                        stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm = false;
                                        stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm = 0;
                                        tmpStopCondParamDemo.nActPrm = (UInt32)0;
                                    }
                                    else
                                    {
                                        string strError = "";
                                        string strExpr = "";
                                        strExpr = new string(hConstomVar.m_vcchExpStr);
                                        strExpr = strExpr.Trim("\0".ToCharArray());
                                        if (strExpr.Length == 0)
                                        {
                                            stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm = false;
                                            stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm = 0;
                                            tmpStopCondParamDemo.nActPrm = (UInt32)0;
                                        }
                                        else
                                        {
                                            if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar ||
                                            hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir)
                                            {
                                                // Variable-kind callees are compiled as "name=expr"
                                                // and appended to this condition's own code list,
                                                // hExcuteCodesSJmpCond.
                                                strExpr = strName + "=" + strExpr;
                                                hExcuteCodeS.m_vcExcuteCodes.Clear();
                                                byte varType = 0;
                                                if (hConstomVar.m_btValueType == TagValueType.eValue_float)
                                                {
                                                    varType = 7;
                                                }
                                                if (!hReversePolish.ExplainPoloshUseID(varType, ref strExpr, ref m_AddVarSMgr, ref m_PtrVarS, ref m_InterMediateVarS, ref m_FVarSMgr, ref m_IVarSMgr, ref m_U32VarSMgr, ref hExcuteCodeS, ref BusSubPackTS, ref strError))
                                                {
                                                    MessageBox.Show(strError);
                                                    return false;
                                                }
                                                hReversePolish.CancelExcuteStatus(hExcuteCodeS.m_vcExcuteCodes.Count(), ref m_InterMediateVarS, ref hExcuteCodeS);
                                                int nCodeCount = hExcuteCodeS.m_vcExcuteCodes.Count();
                                                for (int dwIndex = 0; dwIndex < nCodeCount; dwIndex++)
                                                {
                                                    ExcuteCode hExcuteCode = new ExcuteCode();

                                                    hExcuteCode = hExcuteCodeS.m_vcExcuteCodes[dwIndex];

                                                    hExcuteCodesSJmpCond.m_vcExcuteCodes.Add(hExcuteCode);
                                                }
                                            }
                                            else if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                                            {
                                                string strExprItem1 = "";
                                                // For function-kind callees, an empty statement
                                                // after trimming turns the call off and stops the
                                                // loop. Codes already appended from earlier
                                                // statements stay in the list.
                                                string[] strsExpr = strExpr.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int i1 = 0; i1 < strsExpr.Count(); i1++)
                                                {
                                                    strExprItem1 = strsExpr[i1];
                                                    strExprItem1 = strExprItem1.Trim("\0".ToCharArray());
                                                    if (strExprItem1.Length == 0)
                                                    {
                                                        stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm = false;
                                                        stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm = 0;
                                                        tmpStopCondParamDemo.nActPrm = (UInt32)0;
                                                        break;
                                                    }
                                                    hExcuteCodeS.m_vcExcuteCodes.Clear();

                                                    if (!hReversePolish.ExplainPoloshUseID(0, ref strExprItem1, ref m_AddVarSMgr, ref m_PtrVarS, ref m_InterMediateVarS, ref m_FVarSMgr, ref m_IVarSMgr, ref m_U32VarSMgr, ref hExcuteCodeS, ref BusSubPackTS, ref strError))
                                                    {
                                                        MessageBox.Show(strError);
                                                        return false;
                                                    }
                                                    hReversePolish.CancelExcuteStatus(hExcuteCodeS.m_vcExcuteCodes.Count(), ref m_InterMediateVarS, ref hExcuteCodeS);
                                                    int nCodeCount2 = hExcuteCodeS.m_vcExcuteCodes.Count();
                                                    for (int dwIndex = 0; dwIndex < nCodeCount2; dwIndex++)
                                                    {
                                                        ExcuteCode hExcuteCode = new ExcuteCode();
                                                        hExcuteCode = hExcuteCodeS.m_vcExcuteCodes[dwIndex];
                                                        hExcuteCodesSJmpCond.m_vcExcuteCodes.Add(hExcuteCode);
                                                    }
                                                }
                                            }
                                            // nActPrm is 1 only while the call flag is still set.
                                            // A callee of another source kind compiles nothing but
                                            // still gets 1.
                                            if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm)
                                            {
                                                tmpStopCondParamDemo.nActPrm = (UInt32)1;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bSetSMB)
                            {
                                // SetSMB sets nActPrm to 1 only when dwSetSMBID is a valid
                                // position in mainForm's SetSMB list. Otherwise nActPrm keeps the
                                // value a new StopCondParamDemo holds.
                                SetSMBStS hSetSMBsts = mainForm.m_SetSMBsts;

                                int indexInitStep = (int)(stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwSetSMBID);

                                if ((stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bSetSMB) &&
                                    ((hSetSMBsts.m_vcSetSMBStS.Count()) > indexInitStep)
                                    )
                                {
                                    tmpStopCondParamDemo.nActPrm = (UInt32)1;
                                }
                            }
                            else if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].m_bSetBusEx)
                            {
                                // SetBusEx sets nActPrm to 1 only for the two listed bus IDs. Any
                                // other ID leaves it at its initial value.
                                if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwSetBusExID == 0x20800001 ||
                                    stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwSetBusExID == 0x20800000)
                                {
                                    tmpStopCondParamDemo.nActPrm = (UInt32)1;
                                }
                            }
                            else
                            {
                                tmpStopCondParamDemo.nActPrm = (UInt32)0;
                            }
                        }

                        // Cycle steps have their delay zeroed both in the translated record and in
                        // the source condition.
                        if (stepExcute.btStepType == EnumStepType.stCycle)
                        {
                            tmpStopCondParamDemo.nDelayTime = 0;
                            stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].nDelayTime = 0;
                        }

                        // The code list and the record are stored at index j, matching the source
                        // condition's position in its array.
                        stepExcute.m_hExcuteCodesStopCondDemo.m_vcExcuteCodeSDemo[j] = hExcuteCodesSJmpCond;
                        stepExcute.m_hStopCondParamsDemo.m_vcStopCondParamDemo[j] = tmpStopCondParamDemo;
                    }
                }
                // The finished unit is appended after all its sections are built. An early return
                // skips this, so a step that fails is never added.
                stepInfoExcutes.m_vcStep.Add(stepExcute);
            }
            // Reached only when every step has converted without a compile or type error.
            return true;
        }
    }
}
