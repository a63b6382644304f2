/*
 * Decides which cells of the step-parameter form's tables may be edited, fills the end-condition
 * combo box with the condition types a step type allows, writes combo-box choices back into the
 * step's data, and adds a new end condition. The rules in use follow tabControl1.SelectedIndex:
 * tab 0 is the end-condition table, tab 1 a table whose editable cells depend only on the step
 * type, and any other tab the table backed by m_prtAndRecParams. End-condition display rows map
 * through m_listboEndCondRow to indexes in m_curritemSimple.m_ListSINGLEStep, and bits in each
 * item's bitMap record which of its fields are set; IsEditable reads those bits and
 * saveTComboxCfgData sets or clears them. getStopCond fills cbxStopCond and listStopCond in step,
 * so a combo index is also an index into listStopCond, which saving relies on. selectStopCondItem
 * places the combo over a clicked cell before the user picks; saving then updates both the list
 * item and the matching m_stepTCfg entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PridaLix
{
    /// <summary>
    /// 这是一个调用窗体，用于输入常温工步其他参数的
    /// </summary>
    public partial class winFormStepOtherParam : Form
    {
        /// <summary>
        /// Returns whether the cell (clkLine, clkColumn) of the table on the selected tab may be
        /// edited. Any case not matched below, including unlisted columns, unlisted step types and
        /// rows outside the handled range, falls through to the final return false.
        /// </summary>
        private bool IsEditable(int clkLine, int clkColumn, bool bClickDoulbe = false)
        {
            // The tab index picks the rule set: 0 for end conditions, 1 for the per-step-type
            // table, any other value for the table backed by m_prtAndRecParams.
            int nTabInd = tabControl1.SelectedIndex;

            if (0 == nTabInd)
            {
                #region 结束条件

                // Row guard: clkLine must have an entry in m_listboEndCondRow and the mapped index
                // must lie inside m_ListSINGLEStep; both are checked before any list is indexed
                // below, so out-of-range clicks return false instead of throwing.
                if (clkLine >= m_listboEndCondRow.Count)
                    return false;
                if (m_listboEndCondRow[clkLine] >= m_curritemSimple.m_ListSINGLEStep.Count)
                    return false;

                // Column 1 (condition type) is judged by the type of the whole step in
                // m_curritemSimple, not by the row's own item, so for an allowed step type every
                // row that passes the guard is editable here.
                if (1 == clkColumn)
                {
                    switch (m_curritemSimple.dwStepType)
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
                        // Stop, pause, the two CCCV variants and the condition step types can
                        // never have their condition type chosen in this column.
                        case EnumStepType.stStop:
                            return false;
                        case EnumStepType.stPause:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        case EnumStepType.stCondition:
                        default:
                            return false;
                            // 功能未定义
                    }
                }
                else if (2 == clkColumn)
                {
                    // 保护
                    if ((uint)m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].endCond == 0)
                        return false;

                    // Columns 2 to 5 unlock one after another: each first needs a nonzero endCond
                    // (checked just above), then column 2 needs pos_endCond, columns 3 and 4 also
                    // need pos_endCondOp, and column 5 also needs pos_endCondValue. The row item's
                    // own dwStepType is used here, so condition rows follow the same bit rules as
                    // ordinary steps.
                    switch (m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].dwStepType)
                    {
                        // stStop breaks out of the switch and reaches the method's final return
                        // false, giving the same result as the explicit returns of the other
                        // locked types.
                        case EnumStepType.stStop:
                            break;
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
                            // Example: a charge-current row whose endCond is set but whose bitMap
                            // lacks pos_endCond returns false; once saveTComboxCfgData sets that
                            // bit, this cell opens.
                            if ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                return false;
                            else
                                return true;
                        case EnumStepType.stPause:
                        case EnumStepType.stLCCCCV:
                        case EnumStepType.stPCCCV:
                            return false;
                        case EnumStepType.stConditionAdd:
                            return false;
                        case EnumStepType.stCondition:
                            if ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                return false;
                            else
                                return true;
                        default:
                            return false;
                    }
                }
                else if (3 == clkColumn)
                {
                    // 保护
                    if ((uint)m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].endCond == 0)
                        return false;

                    switch (m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].dwStepType)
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
                            // Column 3 also needs the operator bit, which saveTComboxCfgData sets
                            // when a condition type is chosen or in its case 2, so this cell stays
                            // locked until one of those has run.
                            if (((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondOp) == 0))
                                return false;
                            else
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
                            if (((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondOp) == 0))
                                return false;
                            else
                                return true;
                        default:
                            return false;
                    }
                }
                else if (4 == clkColumn)
                {
                    // 保护
                    if ((uint)m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].endCond == 0)
                        return false;

                    // Column 4 follows the column 3 rules except for cycles.
                    switch (m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].dwStepType)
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
                            if (((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondOp) == 0))
                                return false;
                            else
                                return true;
                        // A cycle row is never editable in column 4, whatever its bits are.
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
                            if (((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondOp) == 0))
                                return false;
                            else
                            {
                                // A condition row passing the bit checks is still locked in column
                                // 4 when the whole step is a cycle; here the outer step type
                                // decides rather than the row's own type.
                                if (m_curritemSimple.dwStepType == EnumStepType.stCycle)
                                    return false;
                                else
                                    return true;
                            }
                        default:
                            return false;
                    }
                }
                else if (5 == clkColumn)
                {
                    // 保护
                    if ((uint)m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].endCond == 0)
                        return false;

                    switch (m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].dwStepType)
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
                            // Column 5 is the end of the chain and needs all three bits: condition
                            // type, operator and value. Clearing pos_endCondValue while saving
                            // therefore locks this column again.
                            if (((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondOp) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondValue) == 0))
                                return false;
                            else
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
                            if (((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCond) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondOp) == 0)
                                || ((m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[clkLine]].bitMap & bts_single_new.pos_endCondValue) == 0))
                                return false;
                            else
                                return true;
                        default:
                            return false;
                    }
                }
                #endregion
            }
            else if (1 == nTabInd)
            {
                // On tab 1 only the whole step's type matters. For these single-target step types
                // just row 0 is handled: column 1 is read-only and column 2 editable; every other
                // row or column drops to the final false.
                if (EnumStepType.stChgCurr == m_curritemSimple.dwStepType
                    || EnumStepType.stDChgCurr == m_curritemSimple.dwStepType
                    || EnumStepType.stChgVolt == m_curritemSimple.dwStepType
                    || EnumStepType.stDChgVolt == m_curritemSimple.dwStepType
                    || EnumStepType.stDChgPower == m_curritemSimple.dwStepType
                    || EnumStepType.stChgPower == m_curritemSimple.dwStepType
                    || EnumStepType.stDChgRes == m_curritemSimple.dwStepType
                    || EnumStepType.stChgRes == m_curritemSimple.dwStepType)
                {
                    if (1 == clkColumn)
                    {
                        if (0 == clkLine)
                            return false;
                    }
                    else if (2 == clkColumn)
                    {
                        if (0 == clkLine)
                            return true;
                    }
                }
                else if (EnumStepType.stCycle == m_curritemSimple.dwStepType
                    || EnumStepType.stChgCurrVolt == m_curritemSimple.dwStepType
                    || EnumStepType.stDChgCurrVolt == m_curritemSimple.dwStepType
                    || EnumStepType.stChgPowerVolt == m_curritemSimple.dwStepType
                    || EnumStepType.stDChgPowerVolt == m_curritemSimple.dwStepType)
                {
                    // Cycle steps and the combined current/power-with-voltage steps get the same
                    // pattern over two rows: rows 0 and 1 are read-only in column 1 and editable
                    // in column 2.
                    if (1 == clkColumn)
                    {
                        if (0 == clkLine)
                            return false;
                        else if (1 == clkLine)
                            return false;
                    }
                    else if (2 == clkColumn)
                    {
                        if (0 == clkLine)
                            return true;
                        else if (1 == clkLine)
                            return true;
                    }
                }
                else if (EnumStepType.stRest == m_curritemSimple.dwStepType)
                {
                    // From here down each listed step type returns false at once, so none of these
                    // types has an editable cell on tab 1; types not listed anywhere in this chain
                    // end at the final false as well.
                    return false;
                }
                else if (EnumStepType.stStop == m_curritemSimple.dwStepType)
                {
                    return false;
                }
                else if (EnumStepType.stMeasureRes == m_curritemSimple.dwStepType)
                {
                    return false;
                }
                else if (EnumStepType.stPause == m_curritemSimple.dwStepType)
                {
                    return false;
                }
                else if (EnumStepType.stCycVolt == m_curritemSimple.dwStepType)
                {
                    return false;
                }
                else if (EnumStepType.stLCCCCV == m_curritemSimple.dwStepType)
                {
                    return false;
                }
                else if (EnumStepType.stPulse == m_curritemSimple.dwStepType)
                {
                    return false;
                }
                else if (EnumStepType.stSim == m_curritemSimple.dwStepType || EnumStepType.stPCCCV == m_curritemSimple.dwStepType)
                {
                    return false;
                }
            }
            else
            {
                // 点右边的表才会这样
				// 当前有效
				if (EnumStepType.stChgCurr == m_curritemSimple.dwStepType
					|| EnumStepType.stDChgCurr == m_curritemSimple.dwStepType
					|| EnumStepType.stChgVolt == m_curritemSimple.dwStepType
					|| EnumStepType.stRest == m_curritemSimple.dwStepType
					|| EnumStepType.stChgCurrVolt == m_curritemSimple.dwStepType
					|| EnumStepType.stDChgPower == m_curritemSimple.dwStepType
					|| EnumStepType.stChgPower == m_curritemSimple.dwStepType
					|| EnumStepType.stDChgRes == m_curritemSimple.dwStepType
					|| EnumStepType.stChgRes == m_curritemSimple.dwStepType
					|| EnumStepType.stMeasureRes == m_curritemSimple.dwStepType
					|| EnumStepType.stCycVolt == m_curritemSimple.dwStepType
					|| EnumStepType.stPulse == m_curritemSimple.dwStepType
					|| EnumStepType.stSim == m_curritemSimple.dwStepType
					|| EnumStepType.stDChgVolt == m_curritemSimple.dwStepType
					|| EnumStepType.stDChgCurrVolt == m_curritemSimple.dwStepType
					|| EnumStepType.stChgPowerVolt == m_curritemSimple.dwStepType
					|| EnumStepType.stDChgPowerVolt == m_curritemSimple.dwStepType)
				{
					// Column 1 accepts clkLine up to m_prtAndRecParams.Count inclusive, one row
					// past the last entry, while column 2 stops at the last existing entry.
					// Example: with 3 entries, column 1 accepts rows 0 to 3 and column 2 rows 0 to
					// 2. stCycle and stConstom are not in this list, so their cells stay locked.
					if (((1 == clkColumn) && (clkLine <= m_prtAndRecParams.Count))
						|| ((2 == clkColumn) && (clkLine < m_prtAndRecParams.Count)))
					{
						return true;
					}
				}
                else if (EnumStepType.stPause == m_curritemSimple.dwStepType)
                {
                    // A pause step exposes only row 0, in columns 1 and 2.
                    if (((1 == clkColumn) && (clkLine == 0))
                        || ((2 == clkColumn) && (clkLine == 0)))
                    {
                        return true;
                    }
                }
            }

            // Shared exit for every case that did not return above.
            return false;
        }

        // 获取符合当前工步条件的结束条件数据项
        private void getStopCond()
        {
            // listStopCond and cbxStopCond.Items are rebuilt in step, one entry each per pass, so
            // combo index i always names the unit type listStopCond[i]; saveTComboxCfgData reads
            // listStopCond with the combo's SelectedIndex and depends on this alignment.
            listStopCond.Clear();

            // 按工步类型的不同，符合条件的结束条件项是不一样的(不一样)，条件结束时只能选择当前工步类型预设的结束条件
            List<EnumUnitType> listUnitType = new List<EnumUnitType>(0);
            // The full set of candidate condition types; the types a step type excludes are
            // removed further down and what remains becomes the choices.
            listUnitType.Add(EnumUnitType.eUnit_Invld);
            listUnitType.Add(EnumUnitType.eUnit_Volt);
            listUnitType.Add(EnumUnitType.eUnit_Curr);
            listUnitType.Add(EnumUnitType.eUnit_RateStatic);
            listUnitType.Add(EnumUnitType.eUnit_RateDynamic);
            listUnitType.Add(EnumUnitType.eUnit_Time);
            listUnitType.Add(EnumUnitType.eUnit_Cap);
            listUnitType.Add(EnumUnitType.eUnit_Eng);
            listUnitType.Add(EnumUnitType.eUnit_RSOC);
            listUnitType.Add(EnumUnitType.eUnit_ASOC);
            listUnitType.Add(EnumUnitType.eUnit_Tempture);
            listUnitType.Add(EnumUnitType.eUnit_Power);
            listUnitType.Add(EnumUnitType.eUnit_Fading);
            listUnitType.Add(EnumUnitType.eUnit_IR);
            listUnitType.Add(EnumUnitType.eUnit_CycleID);
            listUnitType.Add(EnumUnitType.eUnit_OtherVar);
            // A dictionary keyed by the type makes removal by value direct; only its keys are read
            // later.
            Dictionary<EnumUnitType, EnumUnitType> dicUnitType = new Dictionary<EnumUnitType, EnumUnitType>(0);
            for (int i = 0; i < listUnitType.Count; i++)
            {
                dicUnitType[listUnitType[i]] = listUnitType[i];
            }
            // listUnitType is emptied here and reused as the exclusion list.
            listUnitType.Clear();

            // Each case lists types to remove, not to offer. Example: stChgCurr removes Curr,
            // RateStatic, RateDynamic, IR and, below, CycleID, leaving 11 of the 16: Invld, Volt,
            // Time, Cap, Eng, RSOC, ASOC, Tempture, Power, Fading and OtherVar.
            switch (m_curritemSimple.dwStepType)
            {
                case EnumStepType.stCycle:
                    listUnitType.Add(EnumUnitType.eUnit_Curr);
                    listUnitType.Add(EnumUnitType.eUnit_Time);
                    listUnitType.Add(EnumUnitType.eUnit_Eng);
                    listUnitType.Add(EnumUnitType.eUnit_Power);
                    // eUnit_VoltC is not in the initial set; the ContainsKey check below turns its
                    // removal into a no-op.
                    listUnitType.Add(EnumUnitType.eUnit_VoltC);
                    listUnitType.Add(EnumUnitType.eUnit_IR);
                    break;
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                    listUnitType.Add(EnumUnitType.eUnit_Curr);
                    listUnitType.Add(EnumUnitType.eUnit_RateStatic);
                    listUnitType.Add(EnumUnitType.eUnit_RateDynamic);
                    listUnitType.Add(EnumUnitType.eUnit_IR);
                    break;
                case EnumStepType.stChgVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    listUnitType.Add(EnumUnitType.eUnit_Volt);
                    listUnitType.Add(EnumUnitType.eUnit_IR);
                    break;
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                    listUnitType.Add(EnumUnitType.eUnit_Power);
                    listUnitType.Add(EnumUnitType.eUnit_IR);
                    break;
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                    listUnitType.Add(EnumUnitType.eUnit_Fading);
                    listUnitType.Add(EnumUnitType.eUnit_IR);
                    break;
                case EnumStepType.stRest:
                    listUnitType.Add(EnumUnitType.eUnit_Tempture);
                    listUnitType.Add(EnumUnitType.eUnit_IR);
                    listUnitType.Add(EnumUnitType.eUnit_Fading);
                    break;
                case EnumStepType.stPulse:
                    listUnitType.Add(EnumUnitType.eUnit_IR);
                    listUnitType.Add(EnumUnitType.eUnit_Fading);
                    break;
                case EnumStepType.stConstom:
                    listUnitType.Add(EnumUnitType.eUnit_Tempture);
                    listUnitType.Add(EnumUnitType.eUnit_Fading);
                    break;
                // Step types without a case exclude nothing here, so they are offered every type
                // except CycleID.
                default:
                    break;
            }

            // For a cycle step CycleID stays, while Curr, Time, Eng, Power and IR are removed,
            // again leaving 11 choices.
            if (m_curritemSimple.dwStepType != EnumStepType.stCycle)   // 除了循环，循环参数只能有1个判断
                listUnitType.Add(EnumUnitType.eUnit_CycleID);
            for (int i = 0; i < listUnitType.Count; i++)
            {
                // Types absent from the dictionary are skipped, so duplicates or unknown entries
                // in the exclusion list do no harm.
                if (dicUnitType.ContainsKey(listUnitType[i]))
                {
                    dicUnitType.Remove(listUnitType[i]);
                }
            }
            listUnitType.Clear();

            // 加入到下拉框中
            cbxStopCond.Items.Clear();
            bool bFind = false;
            // The row being edited is m_currRow; its item decides which entry gets preselected.
            // m_currRow must map to a valid index of m_ListSINGLEStep, otherwise the indexer
            // throws.
            ITEM_VALUE_SINGLE itemStopCond = m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[m_currRow]];       // 当前结束条件参数
            foreach (KeyValuePair<EnumUnitType, EnumUnitType> pair in dicUnitType)
            {
                // eUnit_Invld (value 0) is shown as an empty item, giving the user a way to clear
                // the condition; no case removes it, so it is offered for every step type.
                if (0 == (uint)pair.Key)
                {
                    cbxStopCond.Items.Add("");
                    listStopCond.Add(pair.Key);
                    continue;
                }

				// The label is the type's name, followed for most types by a unit suffix.
				string strTmp = "";
				strTmp = Misc.EnumUnitTypeToStr(pair.Key);

                //带单位的显示
                if (EnumUnitType.eUnit_Time != pair.Key && EnumUnitType.eUnit_CycleID != pair.Key && EnumUnitType.eUnit_OtherVar != pair.Key)
                {
                    if (EnumUnitType.eUnit_Curr == pair.Key)
                    {
                        // A positive unit setting in mParamUnit, cast to EnumUnitType, replaces
                        // the type's default unit in the suffix; zero or below keeps the default.
                        // The same rule repeats for voltage, capacity, power, IR and energy.
                        if (mParamUnit.CurUnit > 0)
                            strTmp += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CurUnit);
                        else
                            strTmp += Misc.UnitStrWithTag(pair.Key);
                    }
                    else if (EnumUnitType.eUnit_Volt == pair.Key)
                    {
                        if (mParamUnit.VolUnit > 0)
                            strTmp += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.VolUnit);
                        else
                            strTmp += Misc.UnitStrWithTag(pair.Key);
                    }
                    else if (EnumUnitType.eUnit_Cap == pair.Key)
                    {
                        if (mParamUnit.CapUnit > 0)
                            strTmp += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CapUnit);
                        else
                            strTmp += Misc.UnitStrWithTag(pair.Key);
                    }
                    else if (EnumUnitType.eUnit_Power == pair.Key)
                    {
                        if (mParamUnit.PowerUnit > 0)
                            strTmp += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.PowerUnit);
                        else
                            strTmp += Misc.UnitStrWithTag(pair.Key);
                    }
                    else if (EnumUnitType.eUnit_IR == pair.Key)
                    {
                        if (mParamUnit.IRUnit > 0)
                            strTmp += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.IRUnit);
                        else
                            strTmp += Misc.UnitStrWithTag(pair.Key);
                    }
                    else if (EnumUnitType.eUnit_Eng == pair.Key)
                    {
                        if (mParamUnit.EngUnit > 0)
                            strTmp += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.EngUnit);
                        else
                            strTmp += Misc.UnitStrWithTag(pair.Key);
                    }
                    else
                        strTmp += Misc.UnitStrWithTag(pair.Key);
                }

                // Item and type are added together so both lists grow by one and stay aligned.
                cbxStopCond.Items.Add(strTmp);
                listStopCond.Add(pair.Key);
                
                // 如果结束条件有设置参数，则将cbxStopCond.Text设置为结束条件参数
                if ((itemStopCond.bitMap & bts_single_new.pos_endCond) != 0 && itemStopCond.endCond == pair.Key)
                {
                    if (itemStopCond.endCond == EnumUnitType.eUnit_OtherVar)    // 条件参数包括了参数选择
                    {
                        strTmp = "";
                        // For OtherVar the parameter name from parentForm is added as an extra
                        // item, also mapped to OtherVar, and becomes the text; if the name is
                        // empty no item is added and the text is set to an empty string.
                        strTmp = parentForm.getParamNameByIDNoTips(itemStopCond.endCondID);
                        if (!strTmp.Equals(""))
                        {
                            cbxStopCond.Items.Add(strTmp);
                            listStopCond.Add(pair.Key);
                        }
                    }

                    // For all other types strTmp still holds the label added just above, so the
                    // matching entry is what the combo shows.
                    cbxStopCond.Text = strTmp;
                    bFind = true;
                }
            }
            // With no match the first combo entry is selected and the row item is left unchanged.
            if (!bFind)
            {
                if (listStopCond.Count > 0)
                {
                    cbxStopCond.SelectedIndex = 0;
                    return;
                }

                // 把选择的结束条件设置为无效
                itemStopCond.endCond = EnumUnitType.eUnit_Invld;
                itemStopCond.bitMap &= (~bts_single_new.pos_endCond);
                itemStopCond.endCondOp = EnumCndStep_Operator.CMP_Invld;
                // 回写
				m_curritemSimple.m_ListSINGLEStep[0] = itemStopCond;
            }
        }

        // 列表响应和保存列表里的用户所输入的数据
        private void selectStopCondItem(ListViewItem.ListViewSubItem subItem)
        {
            // A null subitem leaves the combo as it is.
            if (subItem != null)
            {
                Rectangle rect = subItem.Bounds;
                // The combo is laid over the cell one pixel in from the left, one pixel up and one
                // pixel narrower, so it covers the cell's text.
                cbxStopCond.Bounds = new Rectangle(rect.Left + 1, rect.Top - 1, rect.Width - 1, rect.Height);
                cbxStopCond.Text = subItem.Text;
                cbxStopCond.Visible = true;
                Misc.BringToFrontOfList(cbxStopCond);
                // Tag keeps the edited subitem so later code can tell which cell the combo belongs
                // to.
                cbxStopCond.Tag = subItem;
                // Select and Focus give the combo keyboard focus, so the user can pick straight
                // away.
                cbxStopCond.Select();
                cbxStopCond.Focus();
            }
        }
        /// <summary>
        /// Saves the combo choice for cell (line, column) on the selected tab into the backing
        /// data. strValue is passed by ref and is replaced only when case 5 corrects a jump step
        /// number. Tab 1 is not handled here, so saving there changes nothing.
        /// </summary>
        private void saveTComboxCfgData(int line, int column, ref string strValue)
        {
            int nTabInd = tabControl1.SelectedIndex;
            if (0 == nTabInd)
            {
                #region 结束条件

                ITEM_VALUE_SIMPLE_STEP item_s = m_curritemSimple;
                ITEM_VALUE_SINGLE item = item_s.m_ListSINGLEStep[m_listboEndCondRow[line]];
                // stepTmp is the m_stepTCfg entry for this row: the index is the first item's line
                // ID minus one, plus the row's mapped offset. Example: first line ID 10 and
                // mapping 2 give index 11.
                StepInfoT stepTmp = m_stepTCfg[item_s.m_ListSINGLEStep[0].dwLineID - 1 + m_listboEndCondRow[line]];
                switch (column)
                {
                    #region second column
                    case 1:
                        // 结束条件
                        if (cbxStopCond.Visible)
                        {
                            // Hiding the combo and setting m_btCtrlBindRow to -1 ends the editor's
                            // binding to a row.
                            cbxStopCond.Visible = false;
                            m_btCtrlBindRow = -1;
                        }
                        // nSelectIndex must be a valid index into listStopCond; -1 (nothing
                        // selected) would make the List indexer throw in the lines below.
                        int nSelectIndex = cbxStopCond.SelectedIndex;
                        string sStopCond = cbxStopCond.Text;
                        // First choice for the row: the condition bit is set, the operator is
                        // derived from the step type and the chosen type is stored, while the
                        // value and aux fields are left untouched.
                        if ((item.bitMap & bts_single_new.pos_endCond) == 0)
                        {
                            item.bitMap |= bts_single_new.pos_endCond;
                            // The operator bit is set early only for a newly chosen time condition.
                            if (EnumUnitType.eUnit_Time == listStopCond[nSelectIndex])
                                item.bitMap |= bts_single_new.pos_endCondOp;
                            StepInfoT stepInfoT = new StepInfoT();
                            // The step type comes from the m_stepTCfg entry at
                            // SearchStepLineNo(item.dwStepID) minus one, not from stepTmp.
                            item.endCondOp = stepInfoT.GetEndCondOperator(m_stepTCfg[SearchStepLineNo(item.dwStepID) - 1].btStepType, listStopCond[nSelectIndex]);
                            item.endCond = listStopCond[nSelectIndex];
                        }
						// Change branch: runs when a different non-empty type is chosen, or when
						// OtherVar is kept but the combo shows the plain OtherVar label rather
						// than a parameter name. Example: a row at Time switched to Volt enters
						// here and loses its value; a new row set to Volt above already has
						// endCond Volt, so this branch is skipped and its value bits stay as they
						// were.
						if (((item.endCond != listStopCond[nSelectIndex]) && ((uint)listStopCond[nSelectIndex] != 0)) ||
							((item.endCond == listStopCond[nSelectIndex]) && (listStopCond[nSelectIndex] == EnumUnitType.eUnit_OtherVar) && sStopCond.Equals(Misc.EnumUnitTypeToStr(EnumUnitType.eUnit_OtherVar))))
						{
							item.bitMap |= bts_single_new.pos_endCond;
							item.bitMap |= bts_single_new.pos_endCondOp;
							// Clearing the value and aux bits and zeroing endCondValue locks
							// column 5 in IsEditable until a new value is saved.
							item.bitMap &= (~bts_single_new.pos_endCondValue);
							item.bitMap &= (~bts_single_new.pos_endCondAux);
							// endCond is set to Invld here and given its final type at the end of
							// this branch.
							item.endCond = EnumUnitType.eUnit_Invld;    // 先置为无效，以免判断条件一致不进行更改
							item.endCondValue = 0;

                            if (listStopCond[nSelectIndex] == EnumUnitType.eUnit_OtherVar)       // 条件参数包含了参数选择
                            {
                                // For OtherVar, the text of the clicked list-view cell decides how
                                // the parameter is chosen.
                                ListViewItem.ListViewSubItem itemSub = listView_EndCond.Items[m_currRow].SubItems[m_currClm];
								// 辅通道使用的是按钮选择，在某些判断框中没有实现辅通道选择
								if (itemSub.Text.Equals("AuxVolt_") || 
									itemSub.Text.Equals("AuxTemp_") || 
									itemSub.Text.Equals("AuxPressure_"))
								{
									// The three aux texts bind the row and hand the cell to
									// editStopCondItem.
									m_btCtrlBindRow = m_currRow;
									editStopCondItem(itemSub, m_clkTxtBackColor);
								}
								else
								{
									// Otherwise the parameter and value IDs are copied from the
									// first stop-condition parameter of the row's step config, but
									// only when that entry is not null.
									if (m_stepTCfg[m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + m_listboEndCondRow[line]].m_vcStopParamS.m_vcStopCondParam[0] != null)
									{
										item.endCondID = m_stepTCfg[m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + m_listboEndCondRow[line]].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;
										item.endCondValVarID = m_stepTCfg[m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + m_listboEndCondRow[line]].m_vcStopParamS.m_vcStopCondParam[0].endCondValID;
									}
								}
                            }

							StepInfoT stepInfoT = new StepInfoT();
							// A changed condition starts again with the next-step action and with
							// m_bCallPrm cleared.
							item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
							item.m_bCallPrm = false;
							item.endCondOp = stepInfoT.GetEndCondOperator(m_stepTCfg[SearchStepLineNo(item.dwStepID) - 1].btStepType, listStopCond[nSelectIndex]);
							item.endCond = listStopCond[nSelectIndex];
						}
						// Choosing the empty Invld entry clears all four condition bits, the type
						// and the value; with endCond zero, IsEditable then locks columns 2 to 5
						// for this row.
						if (0 == (uint)listStopCond[nSelectIndex])
						{
							item.bitMap &= (~bts_single_new.pos_endCond);
							item.bitMap &= (~bts_single_new.pos_endCondOp);
							item.bitMap &= (~bts_single_new.pos_endCondValue);
							item.bitMap &= (~bts_single_new.pos_endCondAux);
							item.endCond = EnumUnitType.eUnit_Invld;
							item.endCondValue = 0;
						}
                        break;
                    #endregion

                    #region third column
                    case 2:
                        // 比较符
                        int nOprIndex = cbxStopOpr.SelectedIndex;
                        // The operator combo index maps through listStopOpr, so that list must be
                        // aligned with cbxStopOpr's items, and nothing selected (-1) would throw.
                        item.bitMap |= bts_single_new.pos_endCondOp;
                        item.endCondOp = listStopOpr[nOprIndex];
                        break;
                    #endregion

                    #region fifth column
                    case 5:
                        // 跳转到
                        if (cbxJumpTo.SelectedIndex >= 1)
                        {
                            int nJumpTo = cbxJumpTo.SelectedIndex;
                            item.bitMap |= bts_single_new.pos_jumpStepNo;
                            item.dwJumpType = listJumpTo[nJumpTo];
                        }
                        else
                        {
                            string sJumpTo = "";
                            sJumpTo = cbxJumpTo.Text;
                            // Empty text means the next-step action.
                            if (!sJumpTo.Equals(""))
                            {
                                uint nJumpStepNo = 0;
                                // Numeric text becomes an explicit jump to that step number.
                                if (Misc.IsNumber(sJumpTo))
                                {
                                    nJumpStepNo = Convert.ToUInt32(sJumpTo);

                                    item.bitMap |= bts_single_new.pos_jumpStepNo;
                                    item.dwJumpType = TagCondActType.ENUM_COND_ACT_JUMP;

                                    // 跳转的工步号不在当前列表里
                                    if (nJumpStepNo > m_stepTCfg[m_stepTCfg.Count - 1].dwStepID || nJumpStepNo == item.dwStepID)
                                    {
                                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_JumpStepNoErr));
                                        // The first later entry whose step ID exceeds the row's
                                        // becomes the target and is returned through strValue.
                                        // Example: own step 5, last ID 12, typed 20: a following
                                        // entry with ID 6 gives dwJumpNo 6 and strValue "6". If no
                                        // entry qualifies, dwJumpNo keeps its old value while the
                                        // type is already set to jump.
                                        for (int i = item_s.m_ListSINGLEStep[0].dwLineID + m_listboEndCondRow[line]; i < m_stepTCfg.Count; i++)
                                        {
                                            // The search starts after the StepInfoT entry of this
                                            // end-condition row (stepTmp).
                                            if (stepTmp.dwStepID < m_stepTCfg[i].dwStepID)
                                            {
                                                item.dwJumpNo = (uint)m_stepTCfg[i].dwStepID;
                                                strValue = ((uint)m_stepTCfg[i].dwStepID).ToString();
                                                break;
                                            }
                                        }
                                    }
                                    else
                                        item.dwJumpNo = nJumpStepNo;
                                }
                                else    // 输入了非法数字
                                {
                                    // Non-numeric text is handled like empty text.
                                    item.bitMap |= bts_single_new.pos_jumpStepNo;
                                    item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                                }
                            }
                            else
                            {
                                item.bitMap |= bts_single_new.pos_jumpStepNo;
                                item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                            }
                        }
                        break;
                    #endregion

                    default:
                        break;
                }
				// Every tab 0 column, including 3 and 4 which change nothing here, writes the item
				// back and runs the conversion into stepTmp.
				m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[line]] = item;
                // 结束条件为两个Tab共享,转换
                GetStepInfoTFromListItem(ref stepTmp, item);
                #endregion
            }
            else if (1 != nTabInd)
            {
                // 记录参数
                int nSelectIndex = cbxPrtRecParam.SelectedIndex;
                if (cbxPrtRecParam.Visible)
                {
                    cbxPrtRecParam.Visible = false;
                    m_btCtrlBindRow = -1;
                }

                PrtAndRecParam prtAndRecParam = m_prtAndRecParams[line];
                prtAndRecParam.dwParamType = listPrtRecParam[nSelectIndex];
                // The chamber value is reset before each save so an earlier chamber choice does
                // not survive a change of type; only ePos_ChamberParam sets it again.
                prtAndRecParam.nChamberParam = 0;
                if (prtAndRecParam.dwParamType == EnumStepTPrmPos.ePos_ChamberParam)
                {
                    SetChamberParam(ref prtAndRecParam.nChamberParam, nSelectIndex);
                }
                // UpdateChamberParam runs before the edited entry is written back on the next
                // line.
                UpdateChamberParam();
                m_prtAndRecParams[line] = prtAndRecParam;
            }
        }

        /// <summary>新建条件
        /// </summary>
        private int data_AddEndCond()
        {
            // Returns 0 when an existing empty item was filled, or else the line ID that was
            // passed to data_AddCondition.
            int iStepID = 0;
            bool canAddClick = true;
            // 只设置控制条件，其他条件并不设置，点击的同时重新开始转储工步
            for (int i = 0; i < m_curritemSimple.m_ListSINGLEStep.Count; i++)
            {
                // The first item with no condition type and no condition bit is reused instead of
                // adding a new one.
                ITEM_VALUE_SINGLE item = m_curritemSimple.m_ListSINGLEStep[i];
                if (0 == (uint)item.endCond && (item.bitMap & bts_single_new.pos_endCond) == 0)
                {
                    canAddClick = false;
                    item.endCond = EnumUnitType.eUnit_Time;
                    item.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    // Default condition: Time with CMP_LARGE_EQUEL and value 60000000, followed by
                    // the next-step action.
                    item.endCondValue = 60000000;
                    item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                    // bitMap is replaced rather than combined, so any other bits the item held are
                    // dropped; with the condition, operator and value bits all set, IsEditable
                    // opens columns 2 to 5 at once.
                    item.bitMap = bts_single_new.pos_endCond | bts_single_new.pos_endCondOp | bts_single_new.pos_endCondValue | bts_single_new.pos_endCondAux | bts_single_new.pos_control1Type | bts_single_new.pos_control2Type;

                    // The matching m_stepTCfg entry (line ID minus one) is updated from the item
                    // and stored back.
                    StepInfoT stepTmp = m_stepTCfg[item.dwLineID - 1];
                    GetStepInfoTFromListItem(ref stepTmp, item);
                    m_stepTCfg[item.dwLineID - 1] = stepTmp;

                    // The item's display row is its line index relative to m_nItemSimpleRow;
                    // adding it to m_listboEndCondRow lets IsEditable and saving reach the new
                    // row.
                    m_listboEndCondRow.Add(item.dwLineID - 1 - m_nItemSimpleRow);
                    setSelectTSubItemDftValue();
                    listView_EndCond_DrawAllItems();
                    // Only one empty item is filled per call.
                    break;
                }
            }

			if (canAddClick)
			{
				// Otherwise the line ID of the last item is passed on. Example: first line ID 7
				// with 3 items gives 9.
				iStepID = m_curritemSimple.m_ListSINGLEStep[0].dwLineID + m_curritemSimple.m_ListSINGLEStep.Count - 1;
				data_AddCondition(iStepID);
			}

            return iStepID;
        }

    }
}
