/*
 * Copies protection-parameter settings between m_ProfProtectParam and three list views, each
 * holding three fixed rows numbered "1" to "3". The Set methods clear a list and rebuild it from
 * flag/array pairs, showing an array only when its flag is set. The Get methods parse the cells
 * back into the same arrays and recompute each flag from whether any parsed field is above zero.
 * The voltage and capacity descend-speed pairs share listVoltDChgDrop; they differ in the unit
 * used for the first two columns and in the value written to bTelletia_DCVDescendCapOrVolt, so the
 * Get that runs must match the Set that last filled the list. Time cells pass through the dwS/dwNS
 * parts of an st_DeltaRate and are recombined before being stored.
 */
using System;
using System.Windows.Forms;


namespace PridaLix {
    public partial class winFormProtectParam : Form {

    #region CV Rise Speed  Cap

        /// <summary>
        /// Rebuilds listVoltChgUp from the three bCVCapSpeedSetting flags and their
        /// dTelletia_CVCapSpeedSetting arrays, one row per pair. An enabled row gets five cells
        /// taken from array indexes 0 to 4 in order: two capacity values, a time, an operator name
        /// and a voltage.
        /// </summary>
        private void SetCVRiseSpeedCapData() {
            String lv_tmpChar = "";

            // BeginUpdate holds off redrawing until the EndUpdate at the end of the method. Clear
            // drops the earlier rows, so calling this again replaces the three rows instead of
            // adding three more.
            listVoltChgUp.BeginUpdate();
            listVoltChgUp.Items.Clear();

            // Items.Add returns the new row, and its text "1" is SubItems[0] of that row. The five
            // cells added below become SubItems[1] to SubItems[5].
            ListViewItem lv_listItem_Volt_Chg_Up = listVoltChgUp.Items.Add("1");
            // The array is read only when the flag is set. Otherwise its stored numbers are left
            // alone and the row shows blanks.
            if(m_ProfProtectParam.bCVCapSpeedSetting1) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[0], EnumUnitType.eUnit_Cap);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[1], EnumUnitType.eUnit_Cap);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                // Slot 2 holds a time value and is formatted with the millisecond time unit, not
                // the capacity unit used for slots 0 and 1.
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                // Slot 3 holds an operator kept as a number in the double array. Casting it to
                // EnumCndStep_Operator_old lets EnumCndStepOpToStrOld turn it into the display
                // text. In the descend-speed readers, that same kind of text is matched against
                // m_vcOpt.
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[3]);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
            } else {
                // A disabled row still gets five blank cells, so it has the same subitem count as
                // an enabled row and every column index exists on every row.
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
            }

            // Row 2 uses the same five-cell layout, taken from bCVCapSpeedSetting2 and
            // dTelletia_CVCapSpeedSetting2.
            lv_listItem_Volt_Chg_Up = listVoltChgUp.Items.Add("2");
            if(m_ProfProtectParam.bCVCapSpeedSetting2) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[0], EnumUnitType.eUnit_Cap);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[1], EnumUnitType.eUnit_Cap);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[3]);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
            }

            // Row 3 repeats the layout for the third flag/array pair, which completes the fixed
            // set of three rows.
            lv_listItem_Volt_Chg_Up = listVoltChgUp.Items.Add("3");
            if(m_ProfProtectParam.bCVCapSpeedSetting3) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[0], EnumUnitType.eUnit_Cap);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[1], EnumUnitType.eUnit_Cap);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[3]);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Volt_Chg_Up.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
                lv_listItem_Volt_Chg_Up.SubItems.Add("");
            }

            // Pairs with the BeginUpdate above, so the list repaints once with all three rows
            // instead of once per added cell.
            listVoltChgUp.EndUpdate();
        }

    #endregion
    #region CC + V Fluctuate

        /// <summary>
        /// Reads the three rows of listVoltFluctuate back into the CC voltage-bias arrays of
        /// m_ProfProtectParam. Cells 1 and 2 are parsed as capacity and cell 3 as voltage. A row is
        /// stored and flagged on when at least one of the three parsed values is above zero;
        /// otherwise it is flagged off.
        /// </summary>
        private void GetCCVolBiasSettingData() {
            // These three locals carry one row's parsed values at a time. They are reused for rows
            // 0, 1 and 2.
            Double lv_bgnCapBias = 0;
            Double lv_endCapBias = 0;
            Double lv_Volt = 0;

            // An empty list returns early and leaves every flag and array as it was. Past this
            // check, rows 0, 1 and 2 are indexed directly, so the list must hold all three, as
            // SetCCVolBiasSettingData builds it.
            if(listVoltFluctuate.Items.Count <= 0)
                return;

            // This flag is set true whenever the list has rows, even if all three rows below turn
            // out to be disabled.
            m_ProfProtectParam.bTelletia_CCVolBiasSetting = true;

            //0
            lv_bgnCapBias = Misc.ChangeToValue(listVoltFluctuate.Items[0].SubItems[1].Text, EnumUnitType.eUnit_Cap);
            // The cell indexes match the order SetCCVolBiasSettingData writes: SubItems[0] is the
            // row number, so data starts at 1.
            lv_endCapBias = Misc.ChangeToValue(listVoltFluctuate.Items[0].SubItems[2].Text, EnumUnitType.eUnit_Cap);
            lv_Volt = Misc.ChangeToValue(listVoltFluctuate.Items[0].SubItems[3].Text, EnumUnitType.eUnit_Volt);

            // Example: the two capacity cells parse to 0 and the voltage to 3.6, so the test
            // passes and all three values, zeros included, are stored. If all three are zero or
            // negative, only the flag is cleared and the array keeps its earlier contents.
            if(lv_bgnCapBias > 0 || lv_endCapBias > 0 || lv_Volt > 0) {
                // The flag is what SetCCVolBiasSettingData checks before displaying this array, so
                // it must be set together with the values.
                m_ProfProtectParam.bCCVBiasSetting1 = true;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting1[0] = lv_bgnCapBias;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting1[1] = lv_endCapBias;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting1[2] = lv_Volt;
            } else
                m_ProfProtectParam.bCCVBiasSetting1 = false;


            //1
            lv_bgnCapBias = 0;
            // These resets are overwritten at once by the parses below, so each row's result
            // depends only on its own cells.
            lv_endCapBias = 0;
            lv_Volt = 0;

            // Row index 1 fills the second flag/array pair using the same positive-value rule.
            lv_bgnCapBias = Misc.ChangeToValue(listVoltFluctuate.Items[1].SubItems[1].Text, EnumUnitType.eUnit_Cap);
            lv_endCapBias = Misc.ChangeToValue(listVoltFluctuate.Items[1].SubItems[2].Text, EnumUnitType.eUnit_Cap);
            lv_Volt = Misc.ChangeToValue(listVoltFluctuate.Items[1].SubItems[3].Text, EnumUnitType.eUnit_Volt);

            if(lv_bgnCapBias > 0 || lv_endCapBias > 0 || lv_Volt > 0) {
                m_ProfProtectParam.bCCVBiasSetting2 = true;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting2[0] = lv_bgnCapBias;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting2[1] = lv_endCapBias;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting2[2] = lv_Volt;
            } else
                m_ProfProtectParam.bCCVBiasSetting2 = false;

            //2
            lv_bgnCapBias = 0;
            lv_endCapBias = 0;
            lv_Volt = 0;

            // Row index 2 fills the third pair. With it, all three rows that
            // SetCCVolBiasSettingData creates have been read.
            lv_bgnCapBias = Misc.ChangeToValue(listVoltFluctuate.Items[2].SubItems[1].Text, EnumUnitType.eUnit_Cap);
            lv_endCapBias = Misc.ChangeToValue(listVoltFluctuate.Items[2].SubItems[2].Text, EnumUnitType.eUnit_Cap);
            lv_Volt = Misc.ChangeToValue(listVoltFluctuate.Items[2].SubItems[3].Text, EnumUnitType.eUnit_Volt);

            if(lv_bgnCapBias > 0 || lv_endCapBias > 0 || lv_Volt > 0) {
                m_ProfProtectParam.bCCVBiasSetting3 = true;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting3[0] = lv_bgnCapBias;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting3[1] = lv_endCapBias;
                m_ProfProtectParam.dTelletia_CCVolBiasSetting3[2] = lv_Volt;
            } else
                m_ProfProtectParam.bCCVBiasSetting3 = false;
        }

        /// <summary>
        /// Does the reverse of GetCCVolBiasSettingData: it rebuilds listVoltFluctuate as three rows
        /// from bCCVBiasSetting1..3 and their arrays. Slots 0 and 1 are formatted as capacity and
        /// slot 2 as voltage, which matches the columns and units the getter parses.
        /// </summary>
        private void SetCCVolBiasSettingData() {
            String lv_tmpChar = "";

            listVoltFluctuate.BeginUpdate();
            // Clearing first keeps the list at exactly three rows, which the getter needs when it
            // indexes Items[0] to Items[2].
            listVoltFluctuate.Items.Clear();

            ListViewItem lv_listItem_CC_V = listVoltFluctuate.Items.Add("1");
            if(m_ProfProtectParam.bCCVBiasSetting1) {
                // Slots 0 and 1 go to cells 1 and 2, which the getter reads back as the begin and
                // end capacity bias.
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting1[0], EnumUnitType.eUnit_Cap);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting1[1], EnumUnitType.eUnit_Cap);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting1[2], EnumUnitType.eUnit_Volt);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
            } else {
                // A disabled row still gets three blank cells, so SubItems[1] to SubItems[3] exist
                // when the getter reads it.
                lv_listItem_CC_V.SubItems.Add("");
                lv_listItem_CC_V.SubItems.Add("");
                lv_listItem_CC_V.SubItems.Add("");
            }

            // The second row is built from bCCVBiasSetting2 and dTelletia_CCVolBiasSetting2 with
            // the same three-cell layout.
            lv_listItem_CC_V = listVoltFluctuate.Items.Add("2");
            if(m_ProfProtectParam.bCCVBiasSetting2) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting2[0], EnumUnitType.eUnit_Cap);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting2[1], EnumUnitType.eUnit_Cap);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting2[2], EnumUnitType.eUnit_Volt);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_CC_V.SubItems.Add("");
                lv_listItem_CC_V.SubItems.Add("");
                lv_listItem_CC_V.SubItems.Add("");
            }

            // The third row completes the fixed three that GetCCVolBiasSettingData indexes.
            lv_listItem_CC_V = listVoltFluctuate.Items.Add("3");
            if(m_ProfProtectParam.bCCVBiasSetting3) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting3[0], EnumUnitType.eUnit_Cap);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting3[1], EnumUnitType.eUnit_Cap);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCVolBiasSetting3[2], EnumUnitType.eUnit_Volt);
                lv_listItem_CC_V.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_CC_V.SubItems.Add("");
                lv_listItem_CC_V.SubItems.Add("");
                lv_listItem_CC_V.SubItems.Add("");
            }

            // Ends the batched update begun above, so the three rows appear in a single repaint.
            listVoltFluctuate.EndUpdate();
        }
    #endregion

    #region DCV Descend Speed --Voltage--
        /// <summary>
        /// Parses the three rows of listVoltDChgDrop into the voltage descend-speed arrays. Each
        /// row passes through an st_DeltaRate: cells 1 and 2 as voltage, cell 3 as time split into
        /// whole and remainder parts, cell 4 matched against operator names, and cell 5 as voltage.
        /// The parts are then flattened into a five-slot array in the order that
        /// SetDCVDescendSpeedVoltData displays.
        /// </summary>
        private void GetDCVDescendSpeedVoltData() {
            String lv_tmpChar = "";
            // lv_DeltaRate is reused for all three rows. Every field it uses is reassigned for
            // each row, so no value carries over from a previous row.
            st_DeltaRate lv_DeltaRate = new st_DeltaRate(0);

            // An empty list leaves every flag and array unchanged. Otherwise Items[0] to Items[2]
            // and SubItems up to index 5 must exist, as the Set methods build them.
            if(listVoltDChgDrop.Items.Count <= 0)
                return;

            // True marks the list as holding voltage limits. GetDCVDescendSpeedCapData sets the
            // same flag to false, so whichever of the two getters runs last decides its value.
            m_ProfProtectParam.bTelletia_DCVDescendCapOrVolt = true;

            //0
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[1].Text;
            lv_DeltaRate.dBgn = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[2].Text;
            lv_DeltaRate.dEnd = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[3].Text;
            // The cast to uint happens before the division, so any fraction is dropped first.
            // Example: a parsed 2500000.7 becomes 2500000, which gives dwS = 2.
            lv_DeltaRate.tmNS.dwS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) / 1000000;
            // The remainder part comes from the same cell parsed a second time: 2500000 % 1000000
            // = 500000, and multiplying by 1000 gives dwNS = 500000000.
            lv_DeltaRate.tmNS.dwNS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            // CMP_Invld is the fallback. It stays in place when no entry of m_vcOpt produces text
            // equal to the cell.
            lv_DeltaRate.dwOpt = EnumCndStep_Operator.CMP_Invld;
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[4].Text;
            // This is a linear search over m_vcOpt by display text. The first match wins, so if
            // two entries share the same text, the earlier one is used.
            for(int i = 0; i < m_vcOpt.Count; ++i) {
                if(lv_tmpChar == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i])) {
                    lv_DeltaRate.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            // Cell 5 is parsed as voltage in both the voltage and capacity readers.
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[5].Text;
            lv_DeltaRate.dDeltaVolt = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);

            // The operator is not part of this test. A row whose only content is an operator
            // counts as disabled, so its flag is cleared and its array keeps its older values.
            if(lv_DeltaRate.dBgn > 0 || lv_DeltaRate.dEnd > 0 || lv_DeltaRate.tmNS.dwS > 0 || lv_DeltaRate.tmNS.dwNS > 0 || lv_DeltaRate.dDeltaVolt > 0) {
                m_ProfProtectParam.bDCVVDescendSetting1 = true;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[0] = lv_DeltaRate.dBgn;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[1] = lv_DeltaRate.dEnd;
                // Recombines the two parts: 2 * 1000000 + 500000000 / 1000 = 2500000. The integer
                // part of the parsed time is restored, and that is the value
                // SetDCVDescendSpeedVoltData formats back into cell 3.
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[2] = lv_DeltaRate.tmNS.dwS * 1000000 + lv_DeltaRate.tmNS.dwNS / 1000;
                // The operator is stored as its numeric value, via ulong, in a double slot.
                // SetDCVDescendSpeedVoltData casts it back to EnumCndStep_Operator_old to get its
                // display text.
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[3] = (ulong)lv_DeltaRate.dwOpt;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[4] = lv_DeltaRate.dDeltaVolt;
            } else
                m_ProfProtectParam.bDCVVDescendSetting1 = false;


            //1
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[1].Text;
            // Row index 1 goes through the same parse, split, lookup and test, and fills the
            // second flag/array pair.
            lv_DeltaRate.dBgn = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[2].Text;
            lv_DeltaRate.dEnd = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[3].Text;
            lv_DeltaRate.tmNS.dwS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) / 1000000;
            lv_DeltaRate.tmNS.dwNS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) % 1000000 *1000;
            lv_DeltaRate.dwOpt = EnumCndStep_Operator.CMP_Invld;
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[4].Text;
            for(int i = 0; i < m_vcOpt.Count; ++i) {
                if(lv_tmpChar == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i])) {
                    lv_DeltaRate.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[5].Text;
            lv_DeltaRate.dDeltaVolt = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);

            if(lv_DeltaRate.dBgn > 0 || lv_DeltaRate.dEnd > 0 || lv_DeltaRate.tmNS.dwS > 0 || lv_DeltaRate.tmNS.dwNS > 0 || lv_DeltaRate.dDeltaVolt > 0) {
                m_ProfProtectParam.bDCVVDescendSetting2 = true;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[0] = lv_DeltaRate.dBgn;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[1] = lv_DeltaRate.dEnd;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[2] = lv_DeltaRate.tmNS.dwS * 1000000 + lv_DeltaRate.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[3] = (ulong)lv_DeltaRate.dwOpt;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[4] = lv_DeltaRate.dDeltaVolt;
            } else
                m_ProfProtectParam.bDCVVDescendSetting2 = false;

            //2
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[1].Text;
            // Row index 2 fills the third pair the same way, which completes the three rows the
            // Set methods always create.
            lv_DeltaRate.dBgn = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[2].Text;
            lv_DeltaRate.dEnd = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[3].Text;
            lv_DeltaRate.tmNS.dwS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) / 1000000;
            lv_DeltaRate.tmNS.dwNS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            lv_DeltaRate.dwOpt = EnumCndStep_Operator.CMP_Invld;
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[4].Text;
            for(int i = 0; i < m_vcOpt.Count; ++i) {
                if(lv_tmpChar == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i])) {
                    lv_DeltaRate.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[5].Text;
            lv_DeltaRate.dDeltaVolt = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);

            if(lv_DeltaRate.dBgn > 0 || lv_DeltaRate.dEnd > 0 || lv_DeltaRate.tmNS.dwS > 0 || lv_DeltaRate.tmNS.dwNS > 0 || lv_DeltaRate.dDeltaVolt > 0) {
                m_ProfProtectParam.bDCVVDescendSetting3 = true;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[0] = lv_DeltaRate.dBgn;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[1] = lv_DeltaRate.dEnd;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[2] = lv_DeltaRate.tmNS.dwS * 1000000 + lv_DeltaRate.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[3] = (ulong)lv_DeltaRate.dwOpt;
                m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[4] = lv_DeltaRate.dDeltaVolt;
            } else
                m_ProfProtectParam.bDCVVDescendSetting3 = false;
        }

        /// <summary>
        /// Fills listVoltDChgDrop from the three voltage descend-speed flag/array pairs. Slots 0, 1
        /// and 4 are shown as voltage, slot 2 as time and slot 3 as an operator name. The column
        /// order is the one GetDCVDescendSpeedVoltData parses.
        /// </summary>
        private void SetDCVDescendSpeedVoltData() {
            String lv_tmpChar = "";

            listVoltDChgDrop.BeginUpdate();
            // Clearing is needed because SetDCVDescendSpeedCapData fills this same list. Without
            // it, the rows from both methods would pile up and the getters would index the wrong
            // rows.
            listVoltDChgDrop.Items.Clear();

            // The row number is the item text, in SubItems[0]. The five data cells follow at
            // SubItems[1] to SubItems[5].
            ListViewItem lv_listItem_Cap_Raise = listVoltDChgDrop.Items.Add("1");
            if(m_ProfProtectParam.bDCVVDescendSetting1) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[0], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[1], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                // Slot 2 holds the recombined time value that the getter stored.
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                // The numeric operator in slot 3 becomes the text that the getter's m_vcOpt lookup
                // will match when the list is read back.
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[3]);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
            } else {
                // Five blanks keep a disabled row six subitems wide, so the getter's SubItems[5]
                // access stays in range.
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
            }

            // The second row comes from bDCVVDescendSetting2 and its array, in the same layout.
            lv_listItem_Cap_Raise = listVoltDChgDrop.Items.Add("2");
            if(m_ProfProtectParam.bDCVVDescendSetting2) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[0], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[1], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[3]);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
            }

            // The third row comes from bDCVVDescendSetting3, completing the three rows the getters
            // index.
            lv_listItem_Cap_Raise = listVoltDChgDrop.Items.Add("3");
            if(m_ProfProtectParam.bDCVVDescendSetting3) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[0], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[1], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[3]);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
            }

            // Closes the batched update, so the list repaints once.
            listVoltDChgDrop.EndUpdate();
        }
#endregion

    #region DCV Descend Speed  --Cap--
        /// <summary>
        /// The capacity counterpart of GetDCVDescendSpeedVoltData. It reads the same list with the
        /// same cell layout, but cells 1 and 2 are parsed as capacity instead of voltage. Cell 5 is
        /// still parsed as voltage, and the results go into the DCVCapDescend flag/array pairs.
        /// </summary>
        private void GetDCVDescendSpeedCapData() {
            String lv_tmpChar = "";
            st_DeltaRate lv_DeltaRate = new st_DeltaRate(0);

            if(listVoltDChgDrop.Items.Count <= 0)
                return;

            // False marks capacity mode. It is the opposite of what the voltage getter writes to
            // this flag.
            m_ProfProtectParam.bTelletia_DCVDescendCapOrVolt = false;

            //0
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[1].Text;
            // The same text parsed here as capacity and by the voltage getter as voltage can give
            // different numbers. That is why the getter must match the Set that filled the list.
            lv_DeltaRate.dBgn = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Cap);
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[2].Text;
            lv_DeltaRate.dEnd = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Cap);
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[3].Text;
            // The time split is the same as in the voltage reader: the value is truncated to uint,
            // then divided by 1000000 for dwS, and the remainder is multiplied by 1000 for dwNS.
            lv_DeltaRate.tmNS.dwS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) / 1000000;
            lv_DeltaRate.tmNS.dwNS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            lv_DeltaRate.dwOpt = EnumCndStep_Operator.CMP_Invld;
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[4].Text;
            // Same operator lookup as before: the first entry of m_vcOpt whose display text equals
            // the cell wins, and the fallback is CMP_Invld.
            for(int i = 0; i < m_vcOpt.Count; ++i) {
                if(lv_tmpChar == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i])) {
                    lv_DeltaRate.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            lv_tmpChar = listVoltDChgDrop.Items[0].SubItems[5].Text;
            lv_DeltaRate.dDeltaVolt = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);

            // A row is enabled if any of begin, end, either time part or the delta voltage is
            // above zero. If not, the flag is cleared and the array is left as it was.
            if(lv_DeltaRate.dBgn > 0 || lv_DeltaRate.dEnd > 0 || lv_DeltaRate.tmNS.dwS > 0 || lv_DeltaRate.tmNS.dwNS > 0 || lv_DeltaRate.dDeltaVolt > 0) {
                m_ProfProtectParam.bDCVCapDescendSetting1 = true;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[0] = lv_DeltaRate.dBgn;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[1] = lv_DeltaRate.dEnd;
                // Example: dwS = 2 and dwNS = 500000000 are stored as 2500000.
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[2] = lv_DeltaRate.tmNS.dwS * 1000000 + lv_DeltaRate.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[3] = (ulong)lv_DeltaRate.dwOpt;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[4] = lv_DeltaRate.dDeltaVolt;
            } else
                m_ProfProtectParam.bDCVCapDescendSetting1 = false;

            //1
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[1].Text;
            // Row index 1 fills bDCVCapDescendSetting2 and its array with the same rules.
            lv_DeltaRate.dBgn = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Cap);
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[2].Text;
            lv_DeltaRate.dEnd = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Cap);
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[3].Text;
            lv_DeltaRate.tmNS.dwS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) / 1000000;
            lv_DeltaRate.tmNS.dwNS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) % 1000000 *1000;
            lv_DeltaRate.dwOpt = EnumCndStep_Operator.CMP_Invld;
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[4].Text;
            for(int i = 0; i < m_vcOpt.Count; ++i) {
                if(lv_tmpChar == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i])) {
                    lv_DeltaRate.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            lv_tmpChar = listVoltDChgDrop.Items[1].SubItems[5].Text;
            lv_DeltaRate.dDeltaVolt = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);

            if(lv_DeltaRate.dBgn > 0 || lv_DeltaRate.dEnd > 0 || lv_DeltaRate.tmNS.dwS > 0 || lv_DeltaRate.tmNS.dwNS > 0 || lv_DeltaRate.dDeltaVolt > 0) {
                m_ProfProtectParam.bDCVCapDescendSetting2 = true;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[0] = lv_DeltaRate.dBgn;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[1] = lv_DeltaRate.dEnd;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[2] = lv_DeltaRate.tmNS.dwS * 1000000 + lv_DeltaRate.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[3] = (ulong)lv_DeltaRate.dwOpt;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[4] = lv_DeltaRate.dDeltaVolt;
            } else
                m_ProfProtectParam.bDCVCapDescendSetting2 = false;

            //2
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[1].Text;
            // Row index 2 fills the third capacity pair.
            lv_DeltaRate.dBgn = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Cap);
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[2].Text;
            lv_DeltaRate.dEnd = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Cap);
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[3].Text;
            lv_DeltaRate.tmNS.dwS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) / 1000000;
            lv_DeltaRate.tmNS.dwNS = (uint)Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            lv_DeltaRate.dwOpt = EnumCndStep_Operator.CMP_Invld;
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[4].Text;
            for(int i = 0; i < m_vcOpt.Count; ++i) {
                if(lv_tmpChar == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i])) {
                    lv_DeltaRate.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            lv_tmpChar = listVoltDChgDrop.Items[2].SubItems[5].Text;
            lv_DeltaRate.dDeltaVolt = Misc.ChangeToValue(lv_tmpChar, EnumUnitType.eUnit_Volt);

            if(lv_DeltaRate.dBgn > 0 || lv_DeltaRate.dEnd > 0 || lv_DeltaRate.tmNS.dwS > 0 || lv_DeltaRate.tmNS.dwNS > 0 || lv_DeltaRate.dDeltaVolt > 0) {
                m_ProfProtectParam.bDCVCapDescendSetting3 = true;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[0] = lv_DeltaRate.dBgn;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[1] = lv_DeltaRate.dEnd;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[2] = lv_DeltaRate.tmNS.dwS * 1000000 + lv_DeltaRate.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[3] = (ulong)lv_DeltaRate.dwOpt;
                m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[4] = lv_DeltaRate.dDeltaVolt;
            } else
                m_ProfProtectParam.bDCVCapDescendSetting3 = false;
        }

        /// <summary>
        /// The capacity counterpart of SetDCVDescendSpeedVoltData. It rebuilds the shared
        /// listVoltDChgDrop from the DCVCapDescend pairs, formatting slots 0 and 1 as capacity, so
        /// the result is meant to be read back by GetDCVDescendSpeedCapData.
        /// </summary>
        private void SetDCVDescendSpeedCapData() {
            String lv_tmpChar = "";

            listVoltDChgDrop.BeginUpdate();
            // Clearing replaces whatever rows the voltage variant left in this shared list.
            listVoltDChgDrop.Items.Clear();

            ListViewItem lv_listItem_Cap_Raise = listVoltDChgDrop.Items.Add("1");
            if(m_ProfProtectParam.bDCVCapDescendSetting1) {
                // Begin and end are formatted with the capacity unit, which matches the unit the
                // capacity getter uses to parse them.
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[0], EnumUnitType.eUnit_Cap);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[1], EnumUnitType.eUnit_Cap);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[3]);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                // Slot 4 stays a voltage value in the capacity layout as well.
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
            } else {
                // Blank cells keep disabled rows the same width as enabled ones.
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
            }

            // The second row comes from bDCVCapDescendSetting2 and its array.
            lv_listItem_Cap_Raise = listVoltDChgDrop.Items.Add("2");
            if(m_ProfProtectParam.bDCVCapDescendSetting2) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[0], EnumUnitType.eUnit_Cap);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[1], EnumUnitType.eUnit_Cap);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[3]);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
            }

            // The third row comes from bDCVCapDescendSetting3, which keeps the list at three rows.
            lv_listItem_Cap_Raise = listVoltDChgDrop.Items.Add("3");
            if(m_ProfProtectParam.bDCVCapDescendSetting3) {
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[0], EnumUnitType.eUnit_Cap);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[1], EnumUnitType.eUnit_Cap);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[2], EnumUnitType.eUnit_Time_MillS);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[3]);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
                lv_tmpChar = Misc.ChangeToString(m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[4], EnumUnitType.eUnit_Volt);
                lv_listItem_Cap_Raise.SubItems.Add(lv_tmpChar);
            } else {
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
                lv_listItem_Cap_Raise.SubItems.Add("");
            }

            // Ends the update begun at the top, so the three rows show up in one repaint.
            listVoltDChgDrop.EndUpdate();
        }
    #endregion

    }
}
