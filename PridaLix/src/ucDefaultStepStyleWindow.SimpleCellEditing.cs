/*
 * Handles two jobs for the simple step grid of this control: counting a step's protection and
 * chamber settings that are set but not shown in a visible column, and starting an in-place edit
 * of one cell in listDftStyleStepCfg. EditSubLabelInSimpleStep first asks IsEditableInSimpleStep
 * whether the cell may change. That answer depends only on the column and the step type stored in
 * m_dataAdvSimple for that row. Once a cell passes, its text is split into a bare value and a unit
 * kept in m_strEditUnit, the row is recorded in m_btCtrlBindRow, and the editor matching the
 * column is opened. Because the rules read m_dataAdvSimple while the text comes from the list
 * view, both must hold the same rows in the same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Schema;
using PridaLix;

namespace PridaLix {
    public partial class ucDefaultStepStyleWindow : UserControl {

        /// <summary>
        /// Returns how many protection limits and chamber settings are active on stepInfo but have
        /// no visible column: a protection key is examined only when dictPrtParamOnShow marks it
        /// false, while chamber bits are counted whatever the dictionary says. It is not read-only:
        /// the current-lower check writes into stepInfo. The largest possible result is 21, made up
        /// of 13 protection keys and 8 chamber bits.
        /// </summary>
        private int GetStepOtherPrtParamNum(StepInfoT stepInfo) {
            int ret = 0;
            ChlParamUnitVal strValueUnit = mainForm.m_ParamUnit;
            // Pause steps count only the chamber timeout and return at once, skipping every
            // protection key and the other seven chamber bits. For example, a pause with bit 7
            // enabled and nTimeOut = 30 gives 1, and the same step with nTimeOut = 0 gives 0.
            if (stepInfo.btStepType == EnumStepType.stPause) {
                if (stepInfo.mChamberParam.IsPosEnableBit(7) && stepInfo.mChamberParam.nTimeOut > 0) {
                    ret++;
                }
                return ret;
            }
            // A limit counts when its type flag is false and the step holds its own value
            // different from fDefaultValue. If the step still holds fDefaultValue and the main
            // form is writable, the limit is counted instead when the default profile for the
            // step's kind is nonzero.
            if (dictPrtParamOnShow[10] == false) {
                // If the type flag is true, neither branch can match, so the limit is never
                // counted, whatever its value.
                if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue != fDefaultValue) {
                    ret++;
                }
                else if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue == fDefaultValue && mainForm.m_bReadOnly == false) {
                    // The profile is chosen in order: charge, then discharge, then rest. Any other
                    // step type adds nothing in the fallback branch, even if a default exists.
                    if (Misc.IsChgStep(stepInfo.btStepType)) {
                        // Math.Abs lets a negative default count as set. For example, a default of
                        // -5 counts whenever fDefPrmVal is below 5.
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest) {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                }
            }
            // Unlike the other limits, the current-lower check also writes into stepInfo. It
            // clears dwPrtCurrLower each time it counts, and in the fallback branch it copies the
            // profile default into dPrtCurrLowerValue.
            if (dictPrtParamOnShow[11] == false) {
                if (stepInfo.boPrtCurrLowerType == false && stepInfo.dPrtCurrLowerValue != fDefaultValue) {
                    stepInfo.dwPrtCurrLower = 0;
                    ret++;
                }
                else if (stepInfo.boPrtCurrLowerType == false && stepInfo.dPrtCurrLowerValue == fDefaultValue && mainForm.m_bReadOnly == false) {
                    if (Misc.IsChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal) {
                            stepInfo.dwPrtCurrLower = 0;
                            // The copied value keeps its sign; only the threshold test uses its
                            // magnitude.
                            stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
                            ret++;
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal) {
                            stepInfo.dwPrtCurrLower = 0;
                            stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
                            ret++;
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest) {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal) {
                            stepInfo.dwPrtCurrLower = 0;
                            stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
                            ret++;
                        }
                    }
                }
            }
            // The voltage-upper check follows the same pattern as the current-upper one, using the
            // dVoltUpper defaults of the matching profile, and it changes nothing in stepInfo.
            if (dictPrtParamOnShow[12] == false) {
                if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue != fDefaultValue) {
                    ret++;
                }
                else if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue == fDefaultValue && mainForm.m_bReadOnly == false) {
                    if (Misc.IsChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest) {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                }
            }
            // The voltage-lower check uses the same two branches, reading dVoltLower from the
            // charge, discharge or rest profile.
            if (dictPrtParamOnShow[13] == false) {
                if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue != fDefaultValue) {
                    ret++;
                }
                else if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue == fDefaultValue && mainForm.m_bReadOnly == false) {
                    if (Misc.IsChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest) {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal) {
                            ret++;
                        }
                    }
                }
            }
            // Capacity upper is the last limit with a profile fallback. Keys after this one are
            // counted only from the step's own values.
            if (dictPrtParamOnShow[14] == false) {
                if (stepInfo.boPrtCapUpperType == false && stepInfo.dPrtCapUpperValue != fDefaultValue) {
                    ret++;
                }
                else if (stepInfo.boPrtCapUpperType == false && stepInfo.dPrtCapUpperValue == fDefaultValue && mainForm.m_bReadOnly == false) {
                    if (Misc.IsChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType)) {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest) {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal) {
                            ret++;
                        }
                    }
                }
            }
            // Keys 15 through 20 have no profile fallback and ignore the read-only state. Each
            // counts only when its type flag is false and the step's own value differs from
            // fDefaultValue. They are checked in the order 15, 19, 20, 16, 17, 18, which does not
            // change the total.
            if (dictPrtParamOnShow[15] == false) {
                if (stepInfo.boPrtEngUpperType == false && stepInfo.dPrtEngUpperValue != fDefaultValue) {
                    ret++;
                }
            }
            if (dictPrtParamOnShow[19] == false) {
                if (stepInfo.boPrtTemptureUpperType == false && stepInfo.dPrtTemptureUpperValue != fDefaultValue) {
                    ret++;
                }
            }
            if (dictPrtParamOnShow[20] == false) {
                if (stepInfo.boPrtTemptureLowerType == false && stepInfo.dPrtTemptureLowerValue != fDefaultValue) {
                    ret++;
                }
            }
            if (dictPrtParamOnShow[16] == false) {
                if (stepInfo.boPrtVoltInspectType == false && stepInfo.dPrtVoltInspectValue != fDefaultValue) {
                    ret++;
                }
            }
            if (dictPrtParamOnShow[17] == false) {
                if (stepInfo.boPrtSingleVoltUpperType == false && stepInfo.dPrtSingleVoltUpperValue != fDefaultValue) {
                    ret++;
                }
            }
            if (dictPrtParamOnShow[18] == false) {
                if (stepInfo.boPrtSingleVoltLowerType == false && stepInfo.dPrtSingleVoltLowerValue != fDefaultValue) {
                    ret++;
                }
            }
            // Keys 21 and 22 read mProfPrtParam rather than a type flag. Each counts once when its
            // enable flag is set and either its absolute or its percentage threshold is positive.
            // For example, an absolute value of 0 with a percentage of 5 counts, while both at 0
            // do not.
            if (dictPrtParamOnShow[21] == false) {
                if (stepInfo.mProfPrtParam.bTelletia_PrtVolProtect) {
                    if (stepInfo.mProfPrtParam.dTelletia_PrtVolAbs > 0 || stepInfo.mProfPrtParam.dTelletia_PrtVolPerCentage > 0) {
                        ret++;
                    }
                }
            }
            if (dictPrtParamOnShow[22] == false) {
                if (stepInfo.mProfPrtParam.bTelletia_CCPrtCurProtect) {
                    if (stepInfo.mProfPrtParam.dTelletia_CCPrtCurAbs > 0 || stepInfo.mProfPrtParam.dTelletia_CCPrtCurPerCentage > 0) {
                        ret++;
                    }
                }
            }
            // The eight chamber bits are counted without checking dictPrtParamOnShow. Temperature
            // and humidity values count when they are nonzero, so a negative setpoint counts too.
            if (stepInfo.mChamberParam.IsPosEnableBit(0) && stepInfo.mChamberParam.fTempture != 0) {
                ret++;
            }
            if (stepInfo.mChamberParam.IsPosEnableBit(1) && stepInfo.mChamberParam.fTemptureUpper != 0) {
                ret++;
            }
            if (stepInfo.mChamberParam.IsPosEnableBit(2) && stepInfo.mChamberParam.fTemptureLower != 0) {
                ret++;
            }
            if (stepInfo.mChamberParam.IsPosEnableBit(3) && stepInfo.mChamberParam.fHumidity != 0) {
                ret++;
            }
            if (stepInfo.mChamberParam.IsPosEnableBit(4) && stepInfo.mChamberParam.fHumidityUpper != 0) {
                ret++;
            }
            if (stepInfo.mChamberParam.IsPosEnableBit(5) && stepInfo.mChamberParam.fHumidityLower != 0) {
                ret++;
            }
            // Settling time and timeout must be strictly positive to count, so a negative value is
            // ignored here.
            if (stepInfo.mChamberParam.IsPosEnableBit(6) && stepInfo.mChamberParam.nSettlingtime > 0) {
                ret++;
            }
            // This repeats the pause-step timeout test, so every step type counts the timeout in
            // the same way.
            if (stepInfo.mChamberParam.IsPosEnableBit(7) && stepInfo.mChamberParam.nTimeOut > 0) {
                ret++;
            }
            return ret;
        }

        /// <summary>
        /// Starts editing cell (nRow, nCol) of the simple step list. It returns false on any early
        /// exit and true once a column case has run. The cell's displayed text is rewritten to the
        /// bare value before the editor opens, so the unit suffix is gone from the list view until
        /// something writes it back.
        /// </summary>
        private bool EditSubLabelInSimpleStep(int nRow, int nCol, bool bClickDoulbe = false) {
            // When this control is read-only, every cell is refused before any state changes.
            if (m_bReadOnly) {
                return false;
            }
            // Editability is checked against m_dataAdvSimple before the list view bounds are
            // checked, so a row beyond m_dataAdvSimple is refused here first.
            if (false == IsEditableInSimpleStep(nRow, nCol)) {
                return false;
            }
            // The selection is cleared even when one of the bounds checks below then refuses the
            // edit.
            listDftStyleStepCfg.SelectedItems.Clear();
            if (nRow >= this.listDftStyleStepCfg.Items.Count) {
                return false;
            }
            if (nCol >= this.listDftStyleStepCfg.Items[nRow].SubItems.Count) {
                return false;
            }
            ListViewItem.ListViewSubItem subLabelRowCol = this.listDftStyleStepCfg.Items[nRow].SubItems[nCol];
            // The row is stored before any editor opens and is overwritten by each edit that gets
            // this far.
            m_btCtrlBindRow = nRow;
            String strOld = "";
            strOld = subLabelRowCol.Text;
            int nIndex = 0;
            switch (nCol) {
            // Column 2 holds the step name. The name combo box is configured with true only when
            // the current text matches the display string for a stop step.
            case 2:
                if (strOld.Equals(Misc.EnumStepTypeToStr(EnumStepType.stStop))) {
                    this.setCbxStepName(true);
                } else {
                    this.setCbxStepName(false);
                }
                this.editStepNameItem(subLabelRowCol);
                break;
            case 3:
            case 4:
                // Cycle rows show "prefix:value". The prefix, colon included, becomes
                // m_strEditUnit and the control label, and the cell keeps only what follows. For
                // example, "N:5" gives the label "N:" and the cell text "5".
                if (this.m_dataAdvSimple[nRow].dwStepType == EnumStepType.stCycle) {
                    nIndex = strOld.IndexOf(':');
                    // If the text has no colon, or no parenthesis in the branch below,
                    // m_strEditUnit and the label keep whatever they held from an earlier edit.
                    if (nIndex != -1) {
                        m_strEditUnit = strOld.Substring(0, nIndex + 1);
                        CpnCtrlParam.label1.Text = strOld.Substring(0, nIndex + 1);
                        subLabelRowCol.Text = strOld.Substring(nIndex + 1);
                    }
                } else {
                    // Other rows show "value(unit)". Only the value is kept from the text, so
                    // "3.5(A)" becomes "3.5". The unit itself comes from GetCurrSelectItemUnit,
                    // not from the parsed suffix.
                    nIndex = strOld.IndexOf('(');
                    if (nIndex != -1) {
                        GetCurrSelectItemUnit(ref m_strEditUnit, nRow, nCol);
                        CpnCtrlParam.label1.Text = m_strEditUnit;
                        subLabelRowCol.Text = strOld.Substring(0, nIndex);
                    }
                }
                // Columns 3 and 4 share one control-parameter editor; only the text preparation
                // above differs between cycle and non-cycle rows.
                this.editCtrlParamValueItem(subLabelRowCol, m_clkTxtBackColor);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
                // For the stop-condition columns the unit is looked up whether or not the text has
                // a parenthesis; only the stripping depends on finding one.
                nIndex = strOld.IndexOf('(');
                if (nIndex != -1) {
                    GetCurrSelectItemUnit(ref m_strEditUnit, nRow, nCol);
                    subLabelRowCol.Text = strOld.Substring(0, nIndex);
                } else {
                    GetCurrSelectItemUnit(ref m_strEditUnit, nRow, nCol);
                }
                this.editStopCondValueItem(subLabelRowCol, m_clkTxtBackColor);
                break;
            // Columns 10 through 20 follow the same strip-and-lookup pattern as columns 5 to 8,
            // but open the end-time editor instead.
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                nIndex = strOld.IndexOf('(');
                if (nIndex != -1) {
                    GetCurrSelectItemUnit(ref m_strEditUnit, nRow, nCol);
                    subLabelRowCol.Text = strOld.Substring(0, nIndex);
                } else {
                    GetCurrSelectItemUnit(ref m_strEditUnit, nRow, nCol);
                }
                this.editEndTimeValueItem(subLabelRowCol, m_clkTxtBackColor);
                break;
            case 9:
                // The record-parameter column opens only on a single click; a double click returns
                // false before any state is changed.
                if (bClickDoulbe) {
                    return false;
                }
                // The editor state is seeded from the original text, before any stripping.
                SetEditRecordParamValue(strOld);
                this.editRecordParamValueItem(subLabelRowCol, m_clkTxtBackColor);
                break;
            // Column 23 is always refused here, even though the row and column were already bound.
            case 23:
                return false;
            case 21:
            case 22:
                // As with column 9, a double click is refused and only a single click opens this
                // editor.
                if (bClickDoulbe) {
                    return false;
                }
                // The column number is passed along with the original text so that columns 21 and
                // 22 can be told apart.
                SetPrtDiffParamValue(nCol, strOld);
                this.editPrtDiffParamValueItem(subLabelRowCol, m_clkTxtBackColor);
                break;
            }
            return true;
        }

        /// <summary>
        /// Decides from the column and the row's step type whether a cell may be edited. Any column
        /// and step-type pair that no branch lists falls through to the final false, so the
        /// explicit false branches only document the cases. Because the branches are tested in
        /// order, a column matched by an earlier branch never reaches a later group.
        /// </summary>
        private bool IsEditableInSimpleStep(int clkLine, int clkColumn, bool bClickDoulbe = false) {
            // Rows past the end of m_dataAdvSimple are refused before it is indexed.
            if (clkLine >= m_dataAdvSimple.Count) {
                return false;
            }
            // The row at index m_nCurMaxLine + 1 is never editable, whatever its step type.
            if (clkLine == m_nCurMaxLine + 1) {
                return false;
            }
            // Column 1 is refused for every step type.
            if (1 == clkColumn) {
                return false;
            } else if (2 == clkColumn) {
                // Only the two condition step types lock the name column; every other type may
                // change its name.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                }
                return true;
            } else if (3 == clkColumn) {
                // Column 3 opens for the current, power, resistance, combined-with-voltage, cycle
                // and custom types. Pure-voltage, rest, stop, pause and the other listed types
                // stay locked.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            } else if (4 == clkColumn) {
                // Column 4 opens for the types that carry a voltage setpoint and for cycle rows.
                // For example, stChgCurrVolt may edit both columns 3 and 4, while stChgVolt may
                // edit only column 4.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            } else if (5 == clkColumn) {
                // In column 5, plain charge-current and discharge-current steps are locked while
                // most other working types, including stChgVolt, are open.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            } else if (6 == clkColumn) {
                // For a stop step this branch is empty, so column 6 falls through to the final
                // false.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop) {
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            } else if (7 == clkColumn) {
                // Column 7 is open for every working type except cycle. Stop, pause and the two
                // condition types stay locked.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            } else if (8 == clkColumn) {
                // Column 8 uses the same list as column 7 but also opens for cycle. A cycle row is
                // therefore editable in columns 3, 4, 5, 6 and 8, but not in column 7.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            } else if (NEW_COL_REC_PARAM == clkColumn || NEW_COL_SET_VALUE == clkColumn || NEW_COL_INIT_STEP == clkColumn || NEW_COL_OPTION == clkColumn || NEW_COL_PRT_CAPUP == clkColumn || NEW_COL_PRT_ENGUP == clkColumn || 16 == clkColumn || NEW_COL_PRT_AUXVOLTUP == clkColumn || NEW_COL_PRT_AUXVOLTLW == clkColumn || NEW_COL_PRT_AUXTEMPLW == clkColumn || NEW_COL_PRT_AUXTEMPUP == clkColumn || NEW_COL_PRT_VOLTDIFF == clkColumn || 22 == clkColumn) {
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            } else if (9 == clkColumn) {
                // Column 9 uses the same list as column 7 minus stPulse, which is locked here even
                // though it is open in the grouped columns above.
                if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurr || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stRest || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPower || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stMeasureRes || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stSim || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgCurrVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stDChgPowerVolt || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConstom) {
                    return true;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPulse) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCycle || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stStop) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPause || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stLCCCCV || m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stPCCCV) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stConditionAdd) {
                    return false;
                } else if (m_dataAdvSimple[clkLine].dwStepType == EnumStepType.stCondition) {
                    return false;
                }
            }
            return false;
        }
    }
}
