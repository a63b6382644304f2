/*
 * Handles in-place editing of two list views: the step's mode-argument cells and its
 * protection/record condition rows. Editor helpers lay a combo box or borderless text box over a
 * clicked sub-item's bounds, keep that sub-item in the control's Tag and focus it. Save helpers
 * turn the typed text back into an ITEM_VALUE_SINGLE, a PrtAndRecParam or the matching m_stepTCfg
 * entry, using mParamUnit to pick display units. getJumpTo and getPrtRecCond rebuild the option
 * lists that the combo boxes show. All of them share m_curritemSimple, m_currRow, m_currClm,
 * m_stepTCfg, m_prtAndRecParams and the static m_btCtrlBindRow.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using OfficeOpenXml;
namespace PridaLix
{
	public partial class winFormStepOtherParam : Form
	{
		/// <summary>
		/// Rebuilds listJumpTo and the cbxJumpTo items. Each step type in the case list gets the
		/// same eight actions in a fixed order. Any other step type leaves both lists empty.
		/// </summary>
		private void getJumpTo()
		{
			// Clearing first stops repeated calls from adding duplicate actions.
			this.listJumpTo.Clear();
			switch (this.m_curritemSimple.dwStepType)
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
			case EnumStepType.stLCCCCV:
			case EnumStepType.stPulse:
			case EnumStepType.stSim:
			case EnumStepType.stPCCCV:
			case EnumStepType.stDChgVolt:
			case EnumStepType.stDChgCurrVolt:
			case EnumStepType.stChgPowerVolt:
			case EnumStepType.stDChgPowerVolt:
			case EnumStepType.stConstom:
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_JUMP);
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_NEXT_STEP);
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_SUSPEND);
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_STOP);
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_PROTECT);
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_COMPLETE);
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_GET_CAP);
				this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_AND);
				break;
			}
			// Combo items are added in listJumpTo order, so combo index m always stands for
			// listJumpTo[m].
			this.cbxJumpTo.Items.Clear();
			for (int i = 0; i < this.listJumpTo.Count; i++)
			{
				this.cbxJumpTo.Items.Add(Misc.EnumCndStepJumpTypeToStr(this.listJumpTo[i]));
			}
		}

		/// <summary>
		/// Lays cbxJumpTo over the cell, 1 pixel in from the left and 1 pixel up, and starts it
		/// with the cell's current text. A null sub-item does nothing.
		/// </summary>
		private void editJumpToItem(ListViewItem.ListViewSubItem subItem)
		{
			if (subItem != null)
			{
				Rectangle bounds = subItem.Bounds;
				this.cbxJumpTo.Bounds = new Rectangle(bounds.Left + 1, bounds.Top - 1, bounds.Width - 1, bounds.Height);
				this.cbxJumpTo.Text = subItem.Text;
				this.cbxJumpTo.Visible = true;
				Misc.BringToFrontOfList(this.cbxJumpTo);
				// Tag keeps the sub-item being edited, which ties the floating control back to its
				// cell.
				this.cbxJumpTo.Tag = subItem;
				this.cbxJumpTo.Select();
				this.cbxJumpTo.Focus();
			}
		}

		/// <summary>
		/// Lays the borderless txtStepParam over the cell, tinted with ckColor. It also stamps the
		/// time it opened, which itxtStepParam_Click compares against uTimerOut.
		/// </summary>
		private void editStepParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
		{
			if (subItem != null)
			{
				Rectangle bounds = subItem.Bounds;
				this.txtStepParam.Bounds = new Rectangle(bounds.Left + 2, bounds.Top + 5, bounds.Width - 3, bounds.Height - 3);
				this.txtStepParam.BorderStyle = BorderStyle.None;
				this.txtStepParam.Text = subItem.Text;
				this.txtStepParam.BackColor = ckColor;
				this.txtStepParam.Visible = true;
				Misc.BringToFrontOfList(this.txtStepParam);
				this.txtStepParam.Tag = subItem;
				this.txtStepParam.Select();
				this.txtStepParam.Focus();
				// A click on the text box within uTimerOut of this stamp opens the variable
				// selection dialog.
				this.u64TimeStepParam = this.GetCurrentTimeUnix();
			}
		}

		/// <summary>
		/// Reacts only to a click that comes within uTimerOut of the editor opening. It resets the
		/// stamp to 0, so the elapsed time becomes large and a later click does nothing until the
		/// editor is opened again.
		/// </summary>
		private void itxtStepParam_Click(object sender, EventArgs e)
		{
			string strVarName = "";
			if (this.GetCurrentTimeUnix() - this.u64TimeStepParam <= this.uTimerOut)
			{
				this.u64TimeStepParam = 0UL;
				// The config row is the first step's dwLineID minus 1 plus the current row. For
				// example, a first line ID of 5 and row 2 give m_stepTCfg[6].
				StepInfoT info = this.m_stepTCfg[this.m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + this.m_currRow];
				byte btDBCMode = 0;
				this.parentForm.GetVarDBCMode(ref btDBCMode);
				winFromSelConstom winFromSelConstom = new winFromSelConstom(this.msgPackAddS, this.addConstomVarS, btDBCMode, 1);
				winFromSelConstom.StartPosition = FormStartPosition.CenterParent;
				DialogResult dialogResult = winFromSelConstom.ShowDialog();
				// Nothing changes unless the dialog returns OK, the form is editable and the
				// dialog reports a selection.
				if (dialogResult == DialogResult.OK && !this.m_bReadOnly && winFromSelConstom.m_bSelSta)
				{
					// Outside the aux-variable path, mode 1 shows a custom variable's name and
					// mode 2 shows a message sub-pack's name. Any other mode leaves the cell text
					// unchanged.
					if (!winFromSelConstom.m_bAuxVar)
					{
						if (winFromSelConstom.m_btMode == 1)
						{
							ConstomVar constomSel = winFromSelConstom.m_ConstomSel;
							if (!this.m_bReadOnly)
							{
								// Overwrites the cell when the row already has that column.
								// Otherwise it appends a new sub-item.
								if (this.listView_ModeArg.Items[this.m_currRow].SubItems.Count > this.m_currClm)
								{
									this.listView_ModeArg.Items[this.m_currRow].SubItems[this.m_currClm].Text = new string(constomSel.m_vcchName);
								}
								else
								{
									this.listView_ModeArg.Items[this.m_currRow].SubItems.Add(new string(constomSel.m_vcchName));
								}
								this.listView_ModeArg.Items[this.m_currRow].SubItems[this.m_currClm].ForeColor = Color.FromArgb(255, 0, 0);
							}
						}
						else
						{
							if (winFromSelConstom.m_btMode == 2)
							{
								MsgSubPackT msgSubPack = winFromSelConstom.m_MsgSubPack;
								if (!this.m_bReadOnly)
								{
									if (this.listView_ModeArg.Items[this.m_currRow].SubItems.Count > this.m_currClm)
									{
										this.listView_ModeArg.Items[this.m_currRow].SubItems[this.m_currClm].Text = new string(msgSubPack.m_vcchName);
									}
									else
									{
										this.listView_ModeArg.Items[this.m_currRow].SubItems.Add(new string(msgSubPack.m_vcchName));
									}
									this.listView_ModeArg.Items[this.m_currRow].SubItems[this.m_currClm].ForeColor = Color.FromArgb(255, 0, 0);
								}
							}
						}
						if (!this.m_bReadOnly)
						{
							// The item is changed as a local copy and stored back at index
							// m_currRow before the method returns.
							ITEM_VALUE_SINGLE clickedItem = this.m_curritemSimple.m_ListSINGLEStep[this.m_currRow];
							ListViewItem.ListViewSubItem subItem = this.listView_ModeArg.Items[this.m_currRow].SubItems[this.m_currClm];
							// Only column 2, the mode-argument value column, is bound to a
							// variable. Its numeric value is zeroed and m_bModeArgValueSetVar
							// marks it as variable-driven.
							if (2 == this.m_currClm)
							{
								clickedItem.modeArgValue = 0.0;
								clickedItem.m_bModeArgValueSetVar = true;
								this.m_curritemSimple.m_ListSINGLEStep[this.m_currRow] = clickedItem;
								info.dwCtlParam = 0U;
								info.boCtlParamValType = true;
								// The control parameter becomes the ID that the parent form
								// resolves from the dialog's selection. strVarName is passed by
								// ref to that lookup.
								info.dwCtlParam = this.parentForm.gGetParamNameIDBywinSel(ref winFromSelConstom, ref strVarName);
								// Reopening the editor restarts the timer, so a quick follow-up
								// click can open the dialog again.
								this.editStepParamValueItem(subItem, this.m_clkTxtBackColor);
								return;
							}
						}
					}
					else
					{
						// An auxiliary variable only changes the cell text. No color is set and
						// the step item is not touched.
						this.listView_ModeArg.Items[this.m_currRow].SubItems[this.m_currClm].Text = winFromSelConstom.strAuxName;
						ListViewItem.ListViewSubItem subItem = this.listView_ModeArg.Items[this.m_currRow].SubItems[this.m_currClm];
						if (2 == this.m_currClm)
						{
							this.editStepParamValueItem(subItem, this.m_clkTxtBackColor);
						}
					}
				}
			}
		}

		/// <summary>
		/// Commits text typed into the mode-argument value cell. It acts only on column 2 and only
		/// when the item's bitMap has pos_modePara. It either stores a converted number or binds a
		/// variable, then updates the pos_modeParaValue bit.
		/// </summary>
		private void strSaveARG_VALUE(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value)
		{
			if (column == 2 && (clickedItem.bitMap & bts_single_new.pos_modePara) != 0)
			{
				if (this.txtStepParam.Visible)
				{
					// Hiding the editor and setting the static m_btCtrlBindRow to -1 marks that no
					// row is bound to an editor now.
					this.txtStepParam.Visible = false;
					winFormStepOtherParam.m_btCtrlBindRow = -1;
				}
				// Text accepted by Misc.IsMinusNumber is treated as a number. Any other text is
				// treated as a variable name.
				if (Misc.IsMinusNumber(value))
				{
					double dModeArgValue = 0.0;
					// For current, voltage, capacity, power and IR, a user-chosen unit in
					// mParamUnit (any value above 0) overrides modeArg. For example, CurUnit 0
					// falls back to eUnit_Curr.
					if (EnumUnitType.eUnit_Curr == clickedItem.modeArg)
					{
						if (this.mParamUnit.CurUnit > 0)
						{
							dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.CurUnit);
						}
						else
						{
							dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
						}
					}
					else
					{
						if (EnumUnitType.eUnit_Volt == clickedItem.modeArg)
						{
							if (this.mParamUnit.VolUnit > 0)
							{
								dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.VolUnit);
							}
							else
							{
								dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
							}
						}
						else
						{
							if (EnumUnitType.eUnit_Cap == clickedItem.modeArg)
							{
								if (this.mParamUnit.CapUnit > 0)
								{
									dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.CapUnit);
								}
								else
								{
									dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
								}
							}
							else
							{
								if (EnumUnitType.eUnit_Power == clickedItem.modeArg)
								{
									if (this.mParamUnit.PowerUnit > 0)
									{
										dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.PowerUnit);
									}
									else
									{
										dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
									}
								}
								else
								{
									if (EnumUnitType.eUnit_IR == clickedItem.modeArg)
									{
										if (this.mParamUnit.IRUnit > 0)
										{
											dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.IRUnit);
										}
										else
										{
											dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
										}
									}
									else
									{
										// Every other unit type is converted with modeArg
										// directly.
										dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
									}
								}
							}
						}
					}
					// A numeric value clears the variable binding in both the item and its config
					// row, setting boCtlParamValType to false and dwCtlParam to 0.
					clickedItem.m_bModeArgValueSetVar = false;
					clickedItem.modeArgValue = dModeArgValue;
					this.m_stepTCfg[this.m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + line].boCtlParamValType = false;
					this.m_stepTCfg[this.m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + line].dwCtlParam = 0U;
					// Returns the converted double as text, so the caller receives the converted
					// value rather than what was typed.
					value = dModeArgValue.ToString();
				}
				else
				{
					// WinForms ignores a sub-item's own ForeColor unless UseItemStyleForSubItems
					// is false, so this must come before the colour is set.
					this.listView_ModeArg.Items[line].UseItemStyleForSubItems = false;
					int nVarType = 0;
					if (this.parentForm.CheckIsVar(value, ref nVarType))
					{
						this.listView_ModeArg.Items[line].SubItems[column].ForeColor = Color.Black;
					}
					else
					{
						// An unknown name is shown in red and looked up with type 1. A known name
						// is shown in black and keeps the type that CheckIsVar returned.
						this.listView_ModeArg.Items[line].SubItems[column].ForeColor = Color.Red;
						this.listView_ModeArg.Items[line].SubItems[column].Text = value;
						nVarType = 1;
					}
					clickedItem.modeArgValue = 0.0;
					clickedItem.m_bModeArgValueSetVar = true;
					// For a variable, the config row stores a zero value, sets the variable flag
					// and takes the ID that the parent form resolves from the name and type.
					this.m_stepTCfg[this.m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + line].dCtlParamValue = 0.0;
					this.m_stepTCfg[this.m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + line].boCtlParamValType = true;
					this.m_stepTCfg[this.m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + line].dwCtlParam = this.parentForm.gGetVarIDByVarNameType(value, nVarType);
				}
				// Non-empty text sets pos_modeParaValue and empty text clears it, in both the
				// numeric and the variable branch.
				if (value.Length > 0)
				{
					clickedItem.bitMap |= bts_single_new.pos_modeParaValue;
				}
				else
				{
					clickedItem.bitMap &= ~bts_single_new.pos_modeParaValue;
				}
			}
		}

		/// <summary>
		/// Owner-draws each cbxStepParam entry as black text on white. When e.Index is -1, only the
		/// background is painted. An empty item list draws nothing.
		/// </summary>
		private void cmboxStepParam_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (this.cbxStepParam.Items.Count > 0)
			{
				// The brushes made here are disposed after each draw.
				Brush backBrush = new SolidBrush(Color.White);
				Brush foreBrush = new SolidBrush(Color.Black);
				e.Graphics.FillRectangle(backBrush, e.Bounds);
				if (e.Index >= 0)
				{
					e.Graphics.DrawString(this.cbxStepParam.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
				}
				backBrush.Dispose();
				foreBrush.Dispose();
			}
		}

		/// <summary>
		/// Same overlay as the step-parameter editor, but for txtPrtRecCond and with no click
		/// timer.
		/// </summary>
		private void editPrtRecParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
		{
			if (subItem != null)
			{
				Rectangle bounds = subItem.Bounds;
				this.txtPrtRecCond.Bounds = new Rectangle(bounds.Left + 2, bounds.Top + 5, bounds.Width - 3, bounds.Height - 3);
				this.txtPrtRecCond.BorderStyle = BorderStyle.None;
				this.txtPrtRecCond.Text = subItem.Text;
				this.txtPrtRecCond.BackColor = ckColor;
				this.txtPrtRecCond.Visible = true;
				Misc.BringToFrontOfList(this.txtPrtRecCond);
				this.txtPrtRecCond.Tag = subItem;
				this.txtPrtRecCond.Select();
				this.txtPrtRecCond.Focus();
			}
		}

		/// <summary>
		/// Builds the condition types the current row may choose. Running step types get three
		/// record types, then each protection type whose m_dictPrtParam flag (keys 10 to 22, which
		/// must exist) is false, then eight chamber placeholders. stPause gets one chamber
		/// placeholder, and any other step type gets none.
		/// </summary>
		private void getPrtRecCond()
		{
			this.listPrtRecParam.Clear();
			switch (this.m_curritemSimple.dwStepType)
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
			case EnumStepType.stLCCCCV:
			case EnumStepType.stPulse:
			case EnumStepType.stSim:
			case EnumStepType.stPCCCV:
			case EnumStepType.stDChgVolt:
			case EnumStepType.stDChgCurrVolt:
			case EnumStepType.stChgPowerVolt:
			case EnumStepType.stDChgPowerVolt:
			case EnumStepType.stConstom:
			{
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_RcrTime);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_RcrVolt);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_RcrCurr);
				if (!this.m_dictPrtParam[10])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtCurrUpper);
				}
				if (!this.m_dictPrtParam[11])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtCurrLower);
				}
				if (!this.m_dictPrtParam[12])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtVoltUpper);
				}
				if (!this.m_dictPrtParam[13])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtVoltLower);
				}
				if (!this.m_dictPrtParam[14])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtCapUpper);
				}
				if (!this.m_dictPrtParam[15])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtEngUpper);
				}
				if (!this.m_dictPrtParam[16])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtVoltInspect);
				}
				if (!this.m_dictPrtParam[17])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtSingleVoltUpper);
				}
				if (!this.m_dictPrtParam[18])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtSingleVoltLower);
				}
				if (!this.m_dictPrtParam[19])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtTemptureUpper);
				}
				if (!this.m_dictPrtParam[20])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtTemptureLower);
				}
				if (!this.m_dictPrtParam[21])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtVoltDiff);
				}
				if (!this.m_dictPrtParam[22])
				{
					this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_PrtCurrDiff);
				}
				// Each of the eight chamber placeholders stands for one chamber bit. Rows that
				// already use a chamber parameter each remove one placeholder below.
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				// Each other row removes only the first matching entry. The current row is skipped
				// so its own type stays in the list and can be shown as selected. For example,
				// three other chamber rows leave five placeholders.
				for (int k = 0; k < this.m_prtAndRecParams.Count; k++)
				{
					if (k != this.m_currRow)
					{
						for (int l = 0; l < this.listPrtRecParam.Count; l++)
						{
							if (this.listPrtRecParam[l] == this.m_prtAndRecParams[k].dwParamType)
							{
								this.listPrtRecParam.RemoveAt(l);
								break;
							}
						}
					}
				}
				break;
			}
			// A pause step offers a single chamber entry, less one if another row already holds a
			// chamber parameter.
			case EnumStepType.stPause:
				this.listPrtRecParam.Add(EnumStepTPrmPos.ePos_ChamberParam);
				for (int i = 0; i < this.m_prtAndRecParams.Count; i++)
				{
					if (i != this.m_currRow)
					{
						for (int j = 0; j < this.listPrtRecParam.Count; j++)
						{
							if (this.listPrtRecParam[j] == this.m_prtAndRecParams[i].dwParamType)
							{
								this.listPrtRecParam.RemoveAt(j);
								break;
							}
						}
					}
				}
				break;
			}
			this.cbxPrtRecParam.Items.Clear();
			string strParamText = "";
			int nChamberPos = 0;
			int nChamberBit = 0;
			// Each ePos_ChamberParam entry asks GetChamberParam for the next chamber bit (nChamberBit)
			// and its running count (nChamberPos). Once the count reaches 8, the loop stops, so no more
			// items are listed after that.
			for (int m = 0; m < this.listPrtRecParam.Count; m++)
			{
				if (this.listPrtRecParam[m] == EnumStepTPrmPos.ePos_ChamberParam)
				{
					this.GetChamberParam(ref nChamberBit, ref nChamberPos);
					if (nChamberPos == 8)
					{
						break;
					}
					nChamberPos++;
				}
				// When a pause step has exactly one entry, its bit is forced to 128, whatever
				// GetChamberParam returned.
				if (this.m_curritemSimple.dwStepType == EnumStepType.stPause && this.listPrtRecParam.Count == 1)
				{
					nChamberBit = 128;
				}
				strParamText = this.EnumStepTPrmPosToStr(this.listPrtRecParam[m], nChamberBit);
				this.cbxPrtRecParam.Items.Add(strParamText);
				// Requires m_currRow to index m_prtAndRecParams. A chamber entry is selected only
				// when its bit equals the row's nChamberParam, and that bit is then cleared from
				// nChamberParamIndex.
				if (this.listPrtRecParam[m] == this.m_prtAndRecParams[this.m_currRow].dwParamType)
				{
					if (this.m_prtAndRecParams[this.m_currRow].dwParamType == EnumStepTPrmPos.ePos_ChamberParam)
					{
						if (nChamberBit == this.m_prtAndRecParams[this.m_currRow].nChamberParam)
						{
							this.cbxPrtRecParam.SelectedIndex = m;
							this.nChamberParamIndex &= ~nChamberBit;
						}
					}
					else
					{
						this.cbxPrtRecParam.SelectedIndex = m;
					}
				}
			}
		}

		/// <summary>
		/// Lays cbxPrtRecParam over the condition cell, with the same offsets and Tag use as the
		/// jump-to editor.
		/// </summary>
		private void selectPrtRecCondItem(ListViewItem.ListViewSubItem subItem)
		{
			if (subItem != null)
			{
				Rectangle bounds = subItem.Bounds;
				this.cbxPrtRecParam.Bounds = new Rectangle(bounds.Left + 1, bounds.Top - 1, bounds.Width - 1, bounds.Height);
				this.cbxPrtRecParam.Text = subItem.Text;
				this.cbxPrtRecParam.Visible = true;
				Misc.BringToFrontOfList(this.cbxPrtRecParam);
				this.cbxPrtRecParam.Tag = subItem;
				this.cbxPrtRecParam.Select();
				this.cbxPrtRecParam.Focus();
			}
		}

		/// <summary>
		/// Maps a condition type to its localized label through multLangMng. Chamber labels join
		/// the BuildTest_Inc text with a label picked by the bit value (1, 2, 4 up to 128).
		/// </summary>
		private string EnumStepTPrmPosToStr(EnumStepTPrmPos eStepPrmPos, int nChamberParam = 0)
		{
			string result = "";
			switch (eStepPrmPos)
			{
			case EnumStepTPrmPos.ePos_PrtVoltUpper:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);
				break;
			case EnumStepTPrmPos.ePos_PrtVoltLower:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);
				break;
			case EnumStepTPrmPos.ePos_PrtCurrUpper:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);
				break;
			case EnumStepTPrmPos.ePos_PrtCurrLower:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);
				break;
			case EnumStepTPrmPos.ePos_PrtCapUpper:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);
				break;
			case EnumStepTPrmPos.ePos_PrtEngUpper:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);
				break;
			case EnumStepTPrmPos.ePos_PrtVoltInspect:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);
				break;
			case EnumStepTPrmPos.ePos_PrtTemptureUpper:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
				break;
			case EnumStepTPrmPos.ePos_PrtTemptureLower:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
				break;
			case EnumStepTPrmPos.ePos_PrtSingleVoltUpper:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);
				break;
			case EnumStepTPrmPos.ePos_PrtSingleVoltLower:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);
				break;
			case EnumStepTPrmPos.ePos_PrtVoltDiff:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);
				break;
			case EnumStepTPrmPos.ePos_PrtCurrDiff:
				result = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);
				break;
			case EnumStepTPrmPos.ePos_RcrTime:
				result = multLangMng.GetLangStr(EnumLangID.Arb_RcrTimeInterval);
				break;
			case EnumStepTPrmPos.ePos_RcrVolt:
				result = multLangMng.GetLangStr(EnumLangID.Arb_RcrVoltChange);
				break;
			case EnumStepTPrmPos.ePos_RcrCurr:
				result = multLangMng.GetLangStr(EnumLangID.Arb_RcrCurrChange);
				break;
			// Any bit value not listed, including the default 0, leaves the result empty.
			case EnumStepTPrmPos.ePos_ChamberParam:
				if (nChamberParam == 1)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_WorkTempture);
				}
				else if (nChamberParam == 2)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
				}
				else if (nChamberParam == 4)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
				}
				else if (nChamberParam == 8)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_WorkHumidity);
				}
				else if (nChamberParam == 16)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityUp);
				}
				else if (nChamberParam == 32)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityDown);
				}
				else if (nChamberParam == 64)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_Settlingtime);
				}
				else if (nChamberParam == 128)
				{
					result = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
					result += multLangMng.GetLangStr(EnumLangID.BuildTest_TimeOut);
				}
				break;
			default:
				// Unknown types append their raw value as eight hex digits. For example, 0x1F
				// gives "(0x0000001F)".
				result = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_InvalidPrmtPos) + string.Format("(0x{0:X8})", (uint)eStepPrmPos);
				break;
			}
			return result;
		}

		/// <summary>
		/// Same owner-draw as cbxStepParam, applied to cbxPrtRecParam.
		/// </summary>
		private void cmboxPrtRecParam_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (this.cbxPrtRecParam.Items.Count > 0)
			{
				Brush backBrush = new SolidBrush(Color.White);
				Brush foreBrush = new SolidBrush(Color.Black);
				e.Graphics.FillRectangle(backBrush, e.Bounds);
				if (e.Index >= 0)
				{
					e.Graphics.DrawString(this.cbxPrtRecParam.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
				}
				backBrush.Dispose();
				foreBrush.Dispose();
			}
		}

		/// <summary>
		/// Commits the value cell (column 2) of a protection/record row. Numeric text is converted
		/// to the type's unit and written back. Empty text deletes the row. Any other text changes
		/// nothing.
		/// </summary>
		private void strSavePrtRec_VALUE(int line, int column, ref string value)
		{
			if (column == 2)
			{
				if (this.txtPrtRecCond.Visible)
				{
					this.txtPrtRecCond.Visible = false;
					winFormStepOtherParam.m_btCtrlBindRow = -1;
				}
				// The editor is hidden before this check, so even an out-of-range line closes it.
				if (line >= this.m_prtAndRecParams.Count)
				{
					return;
				}
				if (Misc.IsMinusNumber(value))
				{
					// The entry is copied into prtRecParam and written back only at the end, because a
					// changed copy is not stored into the list by itself.
					PrtAndRecParam prtRecParam = this.m_prtAndRecParams[line];
					switch (this.m_prtAndRecParams[line].dwParamType)
					{
					// The record interval always uses the time unit. Voltage, current, capacity
					// and energy types prefer the mParamUnit choice when it is above 0.
					case EnumStepTPrmPos.ePos_RcrTime:
						prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Time);
						break;
					case EnumStepTPrmPos.ePos_PrtVoltUpper:
					case EnumStepTPrmPos.ePos_PrtVoltLower:
					case EnumStepTPrmPos.ePos_PrtVoltInspect:
					case EnumStepTPrmPos.ePos_PrtSingleVoltUpper:
					case EnumStepTPrmPos.ePos_PrtSingleVoltLower:
					case EnumStepTPrmPos.ePos_RcrVolt:
					{
						if (this.mParamUnit.VolUnit > 0)
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.VolUnit);
						}
						else
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
						}
						break;
					}
					case EnumStepTPrmPos.ePos_PrtCurrUpper:
					case EnumStepTPrmPos.ePos_PrtCurrLower:
					case EnumStepTPrmPos.ePos_RcrCurr:
					{
						if (this.mParamUnit.CurUnit > 0)
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.CurUnit);
						}
						else
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);
						}
						break;
					}
					case EnumStepTPrmPos.ePos_PrtCapUpper:
					{
						if (this.mParamUnit.CapUnit > 0)
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.CapUnit);
						}
						else
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
						}
						break;
					}
					case EnumStepTPrmPos.ePos_PrtEngUpper:
					{
						if (this.mParamUnit.EngUnit > 0)
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, (EnumUnitType)this.mParamUnit.EngUnit);
						}
						else
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Eng);
						}
						break;
					}
					// Temperature limits always use the fixed temperature unit.
					case EnumStepTPrmPos.ePos_PrtTemptureUpper:
					case EnumStepTPrmPos.ePos_PrtTemptureLower:
						prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
						break;
					// The difference limits ignore mParamUnit and use fixed voltage or current
					// units. A value above 0 sets bDefaultType, but nothing here sets it back to
					// false.
					case EnumStepTPrmPos.ePos_PrtVoltDiff:
					{
						prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
						if (prtRecParam.dParamValue > 0.0)
						{
							prtRecParam.bDefaultType = true;
						}
						break;
					}
					case EnumStepTPrmPos.ePos_PrtCurrDiff:
					{
						prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);
						if (prtRecParam.dParamValue > 0.0)
						{
							prtRecParam.bDefaultType = true;
						}
						break;
					}
					// Chamber bits 1 to 32 use the temperature unit and bits 64 and 128 use
					// eUnit_CycleID. Any other bit leaves dParamValue as it was.
					case EnumStepTPrmPos.ePos_ChamberParam:
					{
						if (prtRecParam.nChamberParam == 1)
						{
							prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
						}
						else
						{
							if (prtRecParam.nChamberParam == 2)
							{
								prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
							}
							else
							{
								if (prtRecParam.nChamberParam == 4)
								{
									prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
								}
								else
								{
									if (prtRecParam.nChamberParam == 8)
									{
										prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
									}
									else
									{
										if (prtRecParam.nChamberParam == 16)
										{
											prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
										}
										else
										{
											if (prtRecParam.nChamberParam == 32)
											{
												prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
											}
											else
											{
												if (prtRecParam.nChamberParam == 64)
												{
													prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_CycleID);
												}
												else
												{
													if (prtRecParam.nChamberParam == 128)
													{
														prtRecParam.dParamValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_CycleID);
													}
												}
											}
										}
									}
								}
							}
						}
						break;
					}
					}
					// Only the unit-converted dParamValue is stored for the row; the value handed
					// back here is taken from that converted dParamValue.
					value = prtRecParam.dParamValue.ToString();
					this.m_prtAndRecParams[line] = prtRecParam;
					return;
				}
				// Deleting the entry moves every later entry in m_prtAndRecParams down one index.
				if (value == "")
				{
					this.m_prtAndRecParams.RemoveAt(line);
				}
			}
		}
	}
}
