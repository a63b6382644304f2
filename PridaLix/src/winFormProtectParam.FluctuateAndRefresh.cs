/*
 * Moves protection settings between the form's list views and text boxes and the
 * ProfessialProtectParam held in m_ProfProtectParam. The Set methods rebuild a table from the
 * parameter object as three fixed rows, and GetCurBiasSettingData reads the current-fluctuation
 * table back into per-row flags and arrays. A mouse-up on a fluctuation table records the clicked
 * row and column in the m_currRow…/m_currClm… fields and opens an inline editor on columns 1 to 3.
 * The matching Leave handler checks those fields, copies the editor text into the sub-item held in
 * its Tag, and re-reads the whole table. FreshProfessialProtectParam fills the rise or the drop
 * table according to the step type and a volt-or-capacity flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace PridaLix
{
	//状态保护
    public partial class winFormProtectParam : Form
	{
     
        /// <summary>
        /// Reads fixed rows 0, 1 and 2 of listCurrFluctuate, which SetCurBiasSettingData always
        /// creates. Columns 1 and 2 are parsed in capacity units and column 3 in current units. A
        /// row is switched on only when at least one of its three parsed values is above zero. In
        /// that case its flag is set and its array is overwritten. Otherwise only the flag is
        /// cleared, and the array keeps its previous numbers.
        /// </summary>
        private void GetCurBiasSettingData()
        {
            double dCurBias1Value = 0, dCurBias2Value = 0;
            double dCurBias3Value = 0;
            // An empty table returns early, leaving bTelletia_CurBiasSetting and all row settings
            // unchanged.
            if (listCurrFluctuate.Items.Count < 1)
            {
                return;
            }
            // Set as soon as the table has any row, even if all three rows then turn out to be
            // switched off.
            m_ProfProtectParam.bTelletia_CurBiasSetting = true;
            // The first row keeps the full double for each value, as rows two and three do.
            dCurBias1Value = Misc.ChangeToValue(listCurrFluctuate.Items[0].SubItems[1].Text, EnumUnitType.eUnit_Cap);
            dCurBias2Value = Misc.ChangeToValue(listCurrFluctuate.Items[0].SubItems[2].Text, EnumUnitType.eUnit_Cap);
            dCurBias3Value = Misc.ChangeToValue(listCurrFluctuate.Items[0].SubItems[3].Text, EnumUnitType.eUnit_Curr);
            // Example: the texts parse to 0, 0 and 2. The current value 2 is above zero, so
            // bCurBiasSetting1 becomes true and the array holds {0, 0, 2}. If all three are zero
            // or negative, the row counts as unset.
            if (dCurBias1Value > 0 || dCurBias2Value > 0 || dCurBias3Value > 0)
            {
                m_ProfProtectParam.bCurBiasSetting1 = true;
                m_ProfProtectParam.dTelletia_PrtCurrBias1[0] = dCurBias1Value;
                m_ProfProtectParam.dTelletia_PrtCurrBias1[1] = dCurBias2Value;
                m_ProfProtectParam.dTelletia_PrtCurrBias1[2] = dCurBias3Value;
            }
            else
            {
                m_ProfProtectParam.bCurBiasSetting1 = false;
            }
            dCurBias1Value = 0;
            dCurBias2Value = 0;
            dCurBias3Value = 0;
            // The second row follows the same rule, writing only bCurBiasSetting2 and
            // dTelletia_PrtCurrBias2.
            dCurBias1Value = Misc.ChangeToValue(listCurrFluctuate.Items[1].SubItems[1].Text, EnumUnitType.eUnit_Cap);
            dCurBias2Value = Misc.ChangeToValue(listCurrFluctuate.Items[1].SubItems[2].Text, EnumUnitType.eUnit_Cap);
            dCurBias3Value = Misc.ChangeToValue(listCurrFluctuate.Items[1].SubItems[3].Text, EnumUnitType.eUnit_Curr);
            if (dCurBias1Value > 0 || dCurBias2Value > 0 || dCurBias3Value > 0)
            {
                m_ProfProtectParam.bCurBiasSetting2 = true;
                m_ProfProtectParam.dTelletia_PrtCurrBias2[0] = dCurBias1Value;
                m_ProfProtectParam.dTelletia_PrtCurrBias2[1] = dCurBias2Value;
                m_ProfProtectParam.dTelletia_PrtCurrBias2[2] = dCurBias3Value;
            }
            else
            {
                m_ProfProtectParam.bCurBiasSetting2 = false;
            }
            dCurBias1Value = 0;
            dCurBias2Value = 0;
            dCurBias3Value = 0;
            // The third row follows the same rule into bCurBiasSetting3 and
            // dTelletia_PrtCurrBias3, and this is the last row read. Any further rows in the table
            // are ignored.
            dCurBias1Value = Misc.ChangeToValue(listCurrFluctuate.Items[2].SubItems[1].Text, EnumUnitType.eUnit_Cap);
            dCurBias2Value = Misc.ChangeToValue(listCurrFluctuate.Items[2].SubItems[2].Text, EnumUnitType.eUnit_Cap);
            dCurBias3Value = Misc.ChangeToValue(listCurrFluctuate.Items[2].SubItems[3].Text, EnumUnitType.eUnit_Curr);
            if (dCurBias1Value > 0 || dCurBias2Value > 0 || dCurBias3Value > 0)
            {
                m_ProfProtectParam.bCurBiasSetting3 = true;
                m_ProfProtectParam.dTelletia_PrtCurrBias3[0] = dCurBias1Value;
                m_ProfProtectParam.dTelletia_PrtCurrBias3[1] = dCurBias2Value;
                m_ProfProtectParam.dTelletia_PrtCurrBias3[2] = dCurBias3Value;
            }
            else
            {
                m_ProfProtectParam.bCurBiasSetting3 = false;
            }
        }
        /// <summary>
        /// Rebuilds listCurrFluctuate from m_ProfProtectParam as exactly three rows labelled "1" to
        /// "3". Every row gets three sub-items after its label, so SubItems[1..3] exist for the
        /// mouse handler and for GetCurBiasSettingData. A switched-off row shows empty cells
        /// instead of its stored numbers. BeginUpdate/EndUpdate hold back redrawing while the items
        /// are cleared and re-added.
        /// </summary>
        private void SetCurBiasSettingData()
        {           
            string tempStrValue = "";
            listCurrFluctuate.BeginUpdate();
            listCurrFluctuate.Items.Clear();
            ListViewItem item = listCurrFluctuate.Items.Add("1");
            if (m_ProfProtectParam.bCurBiasSetting1)
            {
                // The first two values are formatted in capacity units and the third in current
                // units, matching how GetCurBiasSettingData parses the same columns.
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias1[2], EnumUnitType.eUnit_Curr);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                // Empty placeholders keep this row at four cells, like an enabled row.
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            item = listCurrFluctuate.Items.Add("2");
            if (m_ProfProtectParam.bCurBiasSetting2)
            {
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias2[2], EnumUnitType.eUnit_Curr);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            item = listCurrFluctuate.Items.Add("3");
            if (m_ProfProtectParam.bCurBiasSetting3)
            {
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtCurrBias3[2], EnumUnitType.eUnit_Curr);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            listCurrFluctuate.EndUpdate();
        }

        /// <summary>
        /// Runs when the voltage rise-count box loses focus. If its checkbox is ticked, the text is
        /// parsed, cast to uint and capped at 5. When capped, the box is rewritten to "5" and a
        /// localized message built from three strings is shown. Example: "8" is stored as 5, while
        /// "3" is stored as 3. If the checkbox is clear, the flag is cleared and the count is reset
        /// to 0 whatever the box holds.
        /// </summary>
        private void VoltFlucUpCount_Leave(object sender, EventArgs e)
		{
            if (this.cBoxVoltFlucUpCnt.Checked)
            {
                string buff = this.tBoxVoltFlucUpCount.Text;
                m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = (uint)Misc.ChangeToValue(buff, EnumUnitType.eUnit_CycleID);
                if (m_ProfProtectParam.dwTelletia_VoltRiseErrorCount>5)
                {
                    m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = 5;
                    this.tBoxVoltFlucUpCount.Text = "5";
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
                }
                // The enable flag is set even when the parsed count is 0.
                m_ProfProtectParam.bTelletia_VoltRiseErrorCount = true;
            }
            else
            {
                m_ProfProtectParam.bTelletia_VoltRiseErrorCount = false;
                m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = 0;
            }
		}

		/// <summary>
		/// Commits an inline edit of the voltage-fluctuation table. It acts only when the sender is
		/// a TextBox whose Tag holds a sub-item and the row and column stored by
		/// listVoltFluctuate_MouseUp are valid. The column must be above 0, so the row-label column
		/// is never written. The text is copied as typed, without parsing, and then
		/// GetCCVolBiasSettingData is called to read the table back.
		/// </summary>
		private void VoltageFluc_Leave(object sender, EventArgs e)
		{
			if (sender is TextBox)
			{
                TextBox currTextBox = (TextBox)(sender);
                if ((currTextBox.Tag is ListViewItem.ListViewSubItem) &&
                    (m_currRowlistVoltFluc >= 0) &&
                    (m_currClmlistVoltFluc > 0))
                {
                    string buff = currTextBox.Text;
                    (currTextBox.Tag as ListViewItem.ListViewSubItem).Text = buff;
                    GetCCVolBiasSettingData();
                }
			}
		}

		/// <summary>
		/// Same commit path for the current-fluctuation table. Calling GetCurBiasSettingData
		/// afterwards re-reads all three rows, so the model reflects the whole table and not just
		/// the edited cell.
		/// </summary>
		private void CurrentFluc_Leave(object sender, EventArgs e)
		{
            if (sender is TextBox)
            {
                TextBox currTextBox = (TextBox)(sender);
                if ((currTextBox.Tag is ListViewItem.ListViewSubItem) &&
                    (m_currRowlistCurrFluc >= 0) &&
                    (m_currClmlistCurrFluc > 0))
                {
                    string buff = currTextBox.Text ;
                    (currTextBox.Tag as ListViewItem.ListViewSubItem).Text = buff;
                    GetCurBiasSettingData();
                }
            }
		}

        /// <summary>
        /// Same parse, cap-at-5 and reset rule as VoltFlucUpCount_Leave. Here the checkbox is
        /// cBoxCurrFluctuate and the values go to the current rise-count fields.
        /// </summary>
        private void CurrFlucUpCount_Leave(object sender, EventArgs e)
		{
            if (this.cBoxCurrFluctuate.Checked)
            {
                string buff = this.tBoxCurrFlucUpCount.Text;
                m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = (uint)Misc.ChangeToValue(buff, EnumUnitType.eUnit_CycleID);
                if (m_ProfProtectParam.dwTelletia_CurrRiseErrorCount>5)
                {
                    m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = 5;
                    this.tBoxCurrFlucUpCount.Text = "5";
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
                }
                m_ProfProtectParam.bTelletia_CurrRiseErrorCount = true;
            }
            else
            {
                m_ProfProtectParam.bTelletia_CurrRiseErrorCount = false;
                m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = 0;
            }
		}

		//浮充电压波动参数，鼠标事件
		private void listVoltFluctuate_MouseUp(object sender, MouseEventArgs e)
		{
			// Called before any hit testing, so it runs on every mouse-up, including clicks that
			// end up editing nothing.
			hideDynamicCtrls();

			Point ptMousePos = new Point();
			// The position comes from Control.MousePosition converted to client coordinates, not
			// from the event arguments.
			ptMousePos = listVoltFluctuate.PointToClient(Control.MousePosition);
			Point ptViewMousePos = new Point(ptMousePos.X, ptMousePos.Y);

			// HitTest yields a null item when the point is not on a row, for example on the header
			// or in blank space below the rows.
			ListViewItem item = listVoltFluctuate.HitTest(ptViewMousePos).Item;

			if (item != null)
			{
				m_currRowlistVoltFluc = listVoltFluctuate.Items.IndexOf(item);
			}
            else
            {
                // Fallback when no row was hit. The threshold is (header image height + top
                // margin) * 2, and clicks at or above it map to row 0 while lower clicks are
                // ignored. Example: image height 16 and margin 3 give (16 + 3) * 2 = 38, so Y = 30
                // selects row 0 and Y = 50 returns. This needs an image list on the first column
                // header.
                ListView lvw = listVoltFluctuate;
                int imgHeight = lvw.Columns[0].ImageList.ImageSize.Height;
                imgHeight += lvw.Margin.Top;
                imgHeight *= 2;
                if (ptViewMousePos.Y > imgHeight)
                {
                    return;
                }
                m_currRowlistVoltFluc = 0; 
            }
			// Finds the column by summing widths in Columns order until the running right edge
			// passes X. Example: widths 40, 80, 80, 80 and X = 100 give 40 and then 120 > 100, so
			// column 1. If X is past all columns, the loop ends at Columns.Count.
			int nTotalWidth = 0;
			int clientCol;
			for (clientCol = 0; clientCol < listVoltFluctuate.Columns.Count; clientCol++)
			{
				nTotalWidth += listVoltFluctuate.Columns[clientCol].Width;
				if (nTotalWidth > ptViewMousePos.X)
				{
					break;
				}
			}
			if (clientCol >= listVoltFluctuate.Columns.Count)
			{
				return;
			}

			// Stored for VoltageFluc_Leave, which only commits when this column is above 0.
			m_currClmlistVoltFluc = clientCol;

			// Indexing SubItems by the column number relies on every row having cells through
			// column 3, as the Set methods build them.
			ListViewItem.ListViewSubItem sub = listVoltFluctuate.Items[m_currRowlistVoltFluc].SubItems[m_currClmlistVoltFluc];

			// Only the three value columns open the editor. Column 0 is the row label, and the
			// colour passed is a light green.
			if ((m_currClmlistVoltFluc == 1) || 
                (m_currClmlistVoltFluc == 2) || 
                (m_currClmlistVoltFluc == 3))
			{
                editVoltFlucInputParamItem(sub, Color.FromArgb(144, 238, 144));
			}
		}

		/// <summary>
		/// Mirrors listVoltFluctuate_MouseUp for the current-fluctuation table. The row and column
		/// go into m_currRowlistCurrFluc and m_currClmlistCurrFluc, which CurrentFluc_Leave checks.
		/// </summary>
		private void listCurrFluctuate_MouseUp(object sender, MouseEventArgs e)
		{
			hideDynamicCtrls();

			Point ptMousePos = new Point();
			ptMousePos = listCurrFluctuate.PointToClient(Control.MousePosition);
			Point ptViewMousePos = new Point(ptMousePos.X, ptMousePos.Y);

			ListViewItem item = listCurrFluctuate.HitTest(ptViewMousePos).Item;

			if (item != null)
			{
				m_currRowlistCurrFluc = listCurrFluctuate.Items.IndexOf(item);
			}
            else
            {
                ListView lvw = listCurrFluctuate;
                int imgHeight = lvw.Columns[0].ImageList.ImageSize.Height;
                imgHeight += lvw.Margin.Top;
                imgHeight *= 2;
                if (ptViewMousePos.Y > imgHeight)
                {
                    return;
                }
                m_currRowlistCurrFluc = 0;
            }

			int nTotalWidth = 0;
			int clientCol;
			for (clientCol = 0; clientCol < listCurrFluctuate.Columns.Count; clientCol++)
			{
				nTotalWidth += listCurrFluctuate.Columns[clientCol].Width;
				if (nTotalWidth > ptViewMousePos.X)
				{
					break;
				}
			}
			if (clientCol >= listCurrFluctuate.Columns.Count)
			{
				return;
			}

			m_currClmlistCurrFluc = clientCol;

            ListViewItem.ListViewSubItem sub = listCurrFluctuate.Items[m_currRowlistCurrFluc].SubItems[m_currClmlistCurrFluc];

            // Columns 1 to 3 are the only cells that GetCurBiasSettingData reads back.
            if ((m_currClmlistCurrFluc == 1) || (m_currClmlistCurrFluc == 2) || (m_currClmlistCurrFluc == 3))
            {
                editCurrFlucInputParamItem(sub, Color.FromArgb(144, 238, 144));
            }
		}

        /// <summary>
        /// Rebuilds listVoltChgUp in voltage mode as three rows, each with five cells. The cells
        /// are two voltages, a time in milliseconds, a comparison operator and a final voltage. A
        /// row whose bCVVSpeedSetting flag is false gets five empty cells.
        /// </summary>
        private void SetCVRiseSpeedVoltData(ProfessialProtectParam mProfProtectParam)
        {           
            string tempStrValue = "";
            listVoltChgUp.BeginUpdate();
            listVoltChgUp.Items.Clear();
            ListViewItem item = listVoltChgUp.Items.Add("1");
            if (mProfProtectParam.bCVVSpeedSetting1)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting1[0], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting1[1], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                // The operator is stored as a double in slot 3. The cast to int truncates it, so
                // 2.0 and 2.9 both become 2, and the result is cast to EnumCndStep_Operator_old
                // and turned into text.
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_CVVoltSpeedSetting1[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            item = listVoltChgUp.Items.Add("2");
            if (mProfProtectParam.bCVVSpeedSetting2)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting2[0], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting2[1], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_CVVoltSpeedSetting2[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            item = listVoltChgUp.Items.Add("3");
            if (mProfProtectParam.bCVVSpeedSetting3)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting3[0], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting3[1], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_CVVoltSpeedSetting3[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVVoltSpeedSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            } 
            listVoltChgUp.EndUpdate();
        }

        /// <summary>
        /// Capacity-mode variant for the same listVoltChgUp table, so it replaces whatever the
        /// voltage variant put there. Slots 0 and 1 are formatted as capacity and slot 2 as
        /// milliseconds. Slot 4 is still formatted in voltage units. FreshProfessialProtectParam
        /// calls only one of the two variants per refresh.
        /// </summary>
        private void SetCVRiseSpeedCapData(ProfessialProtectParam mProfProtectParam)
        { 
            string tempStrValue = "";
            listVoltChgUp.BeginUpdate();
            listVoltChgUp.Items.Clear();
            ListViewItem item = listVoltChgUp.Items.Add("1");
            if (mProfProtectParam.bCVCapSpeedSetting1)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_CVCapSpeedSetting1[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            item = listVoltChgUp.Items.Add("2");
            if (mProfProtectParam.bCVCapSpeedSetting2)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_CVCapSpeedSetting2[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            item = listVoltChgUp.Items.Add("3");
            if (mProfProtectParam.bCVCapSpeedSetting3)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_CVCapSpeedSetting3[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_CVCapSpeedSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            listVoltChgUp.EndUpdate();
        }

        /// <summary>
        /// Voltage-mode fill of the discharge drop table listVoltDChgDrop from the DCVVoltDescend
        /// arrays. It uses the same five-cell layout and the same empty-cell rule as
        /// SetCVRiseSpeedVoltData.
        /// </summary>
        private void SetDCVDescendSpeedVoltData(ProfessialProtectParam mProfProtectParam)        
        {
            string tempStrValue = "";
            listVoltDChgDrop.BeginUpdate();
            listVoltDChgDrop.Items.Clear();
            ListViewItem item = listVoltDChgDrop.Items.Add("1");
            if (mProfProtectParam.bDCVVDescendSetting1)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting1[0], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting1[1], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_DCVVoltDescendSetting1[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            item = listVoltDChgDrop.Items.Add("2");
            if (mProfProtectParam.bDCVVDescendSetting2)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting2[0], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting2[1], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_DCVVoltDescendSetting2[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            item = listVoltDChgDrop.Items.Add("3");
            if (mProfProtectParam.bDCVVDescendSetting3)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting3[0], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting3[1], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_DCVVoltDescendSetting3[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVVoltDescendSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            listVoltDChgDrop.EndUpdate();

        }

        /// <summary>
        /// Capacity-mode fill of listVoltDChgDrop. It replaces the voltage-mode rows and keeps slot
        /// 4 in voltage units.
        /// </summary>
        private void SetDCVDescendSpeedCapData(ProfessialProtectParam mProfProtectParam)        
        {
            string tempStrValue = "";
            listVoltDChgDrop.BeginUpdate();
            listVoltDChgDrop.Items.Clear();
            ListViewItem item = listVoltDChgDrop.Items.Add("1");
            if (mProfProtectParam.bDCVCapDescendSetting1)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_DCVCapDescendSetting1[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            item = listVoltDChgDrop.Items.Add("2");
            if (mProfProtectParam.bDCVCapDescendSetting2)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_DCVCapDescendSetting2[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            item = listVoltDChgDrop.Items.Add("3");
            if (mProfProtectParam.bDCVCapDescendSetting3)
            {
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(tempStrValue);
                tempStrValue = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)(int)mProfProtectParam.dTelletia_DCVCapDescendSetting3[3]);
                item.SubItems.Add(tempStrValue);
                tempStrValue = Misc.ChangeToString(mProfProtectParam.dTelletia_DCVCapDescendSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(tempStrValue);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            listVoltDChgDrop.EndUpdate();
        }

        /// <summary>
        /// The six charge step types refresh the rise controls and the five discharge types refresh
        /// the drop controls. The two lists share no value, so at most one branch runs, and any
        /// other step type changes nothing. The table is filled whether or not the enable flag is
        /// set.
        /// </summary>
        private void FreshProfessialProtectParam(EnumStepType currStepType, ProfessialProtectParam mProfProtectParam)
        {
            if ((currStepType == EnumStepType.stChgCurr)||
                (currStepType == EnumStepType.stChgVolt)||             
                (currStepType == EnumStepType.stChgCurrVolt)||
                (currStepType == EnumStepType.stChgPowerVolt)||
                (currStepType == EnumStepType.stChgPower)||
                (currStepType == EnumStepType.stChgRes))
            {
                // The checkbox is only ever ticked here. A false flag leaves it in whatever state
                // it already had.
                if (mProfProtectParam.bTelletia_CVSpeedSetting)//标志位要求改变
                {
                    checkVoltChgUpRate.Checked = true;
                }
                // True selects voltage mode. Both radio buttons are set explicitly, so the mode
                // shown always matches the table that is filled.
                if (mProfProtectParam.bTelletia_CVSpeedCapOrVolt)//标志位要求改变
                {
                    radioBtnVoltCutChgUp.Checked = true;
                    radioBtnCapCutChgUp.Checked = false;
                    SetCVRiseSpeedVoltData(mProfProtectParam);
                }
                else
                {
                    radioBtnVoltCutChgUp.Checked = false;
                    radioBtnCapCutChgUp.Checked = true;
                    SetCVRiseSpeedCapData(mProfProtectParam);
                }
            }
            if ((currStepType == EnumStepType.stDChgCurr) ||
               (currStepType == EnumStepType.stDChgVolt) ||
               (currStepType == EnumStepType.stDChgCurrVolt) ||
               (currStepType == EnumStepType.stDChgPower) ||
               (currStepType == EnumStepType.stDChgRes))
            {
                // As in the charge branch, a false flag leaves checkVoltDChgDropRate unchanged
                // rather than clearing it.
                if (mProfProtectParam.bTelletia_DCVDescendSetting)//标志位要求改变
                {
                    checkVoltDChgDropRate.Checked = true;
                }
                // True selects voltage mode for the drop table.
                if (mProfProtectParam.bTelletia_DCVDescendCapOrVolt)//标志位要求改变
                {
                    radioBtnVoltCutDChgDrop.Checked = true;
                    radioBtnCapCutDChgDrop.Checked = false;
                    SetDCVDescendSpeedVoltData(mProfProtectParam);
                }
                else
                {
                    radioBtnVoltCutDChgDrop.Checked = false;
                    radioBtnCapCutDChgDrop.Checked = true;
                    SetDCVDescendSpeedCapData(mProfProtectParam);
                }
            }
        }

        /// <summary>
        /// Runs on every text change of the absolute-current box. If the text holds more than one
        /// '.', it is cut just before the second one, so "1.2.3" becomes "1.2". Writing Text back
        /// raises this handler again. That nested run sees a single dot and stores the value, then
        /// this run continues and stores the same value once more.
        /// </summary>
        private void tBoxCurrentAbsoluteValue_TextChanged(object sender, EventArgs e)
        {
           
            string buff = this.tBoxCurrentAbsoluteValue.Text;

            if (Regex.Matches(buff, @"\.").Count > 1)
            {
                int firstDotIndex = buff.IndexOf('.');
                int secondDotIndex = buff.IndexOf('.', firstDotIndex + 1);
                buff = buff.Substring(0, secondDotIndex);
                this.tBoxCurrentAbsoluteValue.Text = buff;
            }

            // When the current-protect checkbox is ticked, the text is parsed in current units and
            // the protection flag is set. When it is clear, the flag is cleared and the value is
            // zeroed, and the text is ignored.
            if (cBoxCurrProtect.Checked ==true)
            {
                m_ProfProtectParam.dTelletia_CCPrtCurAbs = Misc.ChangeToValue(buff, EnumUnitType.eUnit_Curr);
                m_ProfProtectParam.bTelletia_CCPrtCurProtect = true;
            }
            else
            {
                m_ProfProtectParam.bTelletia_CCPrtCurProtect = false;
                m_ProfProtectParam.dTelletia_CCPrtCurAbs = 0;
            }
        }

    }
}
