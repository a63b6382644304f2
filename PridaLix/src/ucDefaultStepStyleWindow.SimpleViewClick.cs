/*
 * Handles a click on the simplified step list using the stored mouse point and button. It
 * hit-tests the row and finds the column from the summed column widths. A right click shows the
 * context menu. A left click may add starter rows, set the jump step, start a cell edit, add an
 * end condition or open a parameter dialog for the step type. m_dataAdvSimple holds the simplified
 * rows, while m_dataAdv and m_stepTCfg hold the full step lines in matching order.
 * GetStepTRowInSimple and SearchStepLineNoInSimple translate between the two numberings. Every
 * exit sets m_bInitStep to true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;

namespace PridaLix
{
	public partial class ucDefaultStepStyleWindow : UserControl
	{
		#region EVENTS_LIST_SIMPLE
		/// <summary>
		/// Relies on m_PointMouse, m_MouseButton, m_bCtrl and m_bShift being set before the call.
		/// Leaves m_currRow, m_currClm, m_currMainRow and m_lastRow describing the click, which the
		/// other handlers read.
		/// </summary>
		void listDftStyleStepCfg_ClickSimple()
		{
			int clmIdx = 0;
			// The scroll position of bar 0 is added to x when matching columns, so the comparison
			// uses content coordinates rather than visible ones.
			int l = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 0);
			mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 1);
			int x = m_PointMouse.X;
			int y = m_PointMouse.Y;

			Point p = new Point(x, y);
			// HitTest gives no item when the click lands outside every row, such as on empty space
			// or the header.
			var li = listDftStyleStepCfg.HitTest(p).Item;
			int p_selectidx1 = -1, width = 0;

			if (li != null)
			{
				p_selectidx1 = listDftStyleStepCfg.Items.IndexOf(li);
			}
			else
			{
				// When rows exist, a click on empty space changes nothing.
				if (m_dataAdvSimple.Count > 0)
				{
					m_bInitStep = true;
					return;
				}
				else
				{
					ListView lv = listDftStyleStepCfg;

					// With an empty list, the header band is estimated as the column image height
					// plus the top margin, doubled. For example, 16 + 3 = 19 gives 38, so clicks
					// with y above 38 are ignored.
					int head_height = lv.Columns[0].ImageList.ImageSize.Height;

					head_height += lv.Margin.Top;

					head_height *= 2;

					if (y > head_height)
					{
						m_bInitStep = true;
						return;
					}

					// A header click in an empty list is treated as row 0, so the starter-row
					// insertion below can run.
					m_currRow = 0;
				}
			}

			width = 0;
			// Adds column widths until they pass x + l. For widths 40, 60, 80 with x = 90 and l =
			// 20, the totals are 40, 100, 180, so column 2 is chosen. If no total passes, clmIdx
			// ends at Count and the click is dropped.
			for (clmIdx = 0; clmIdx < listDftStyleStepCfg.Columns.Count; clmIdx++)
			{
				width += listDftStyleStepCfg.Columns[clmIdx].Width;
				if (width > x + l) break;
			}

			if (clmIdx >= listDftStyleStepCfg.Columns.Count)
			{
				m_bInitStep = true;
				return;
			}

			m_currClm = clmIdx;

			// p_selectidx1 is -1 when no item was hit, so this branch only takes rows that have
			// backing data.
			if (p_selectidx1 < m_dataAdvSimple.Count && p_selectidx1 >= 0)
			{
				m_currRow = p_selectidx1;
			}
			else
			{
				// Reached when a list item exists beyond the data rows. Only delete, style and
				// file info are offered there, then the previous row is selected again.
				if (m_dataAdvSimple.Count > 0)
				{
					if (m_MouseButton == MouseButtons.Right && !m_bReadOnly)
					{
						menuOnList.Items[0].Visible = false;	//addst*after
						menuOnList.Items[1].Visible = false;	//addst*before
						menuOnList.Items[2].Visible = false;	//paste
						menuOnList.Items[3].Visible = true;		//delete

						menuOnList.Items[4].Visible = false;	//jumpbefore
						menuOnList.Items[5].Visible = true;		//sytle-simple
						menuOnList.Items[6].Visible = true;		//fileinfo
						showPrtParamMenu(false);
						menuOnList.Show(listDftStyleStepCfg, p.X, p.Y);
					}

					listDftStyleStepTCfg_DrawAllItems();

					// The previous row is restored as the selection unless Ctrl multi-selection is
					// active. Read-only mode ignores Ctrl.
					if (m_lastRow >= 0 && m_lastRow < listDftStyleStepCfg.Items.Count)
					{
						if (!m_bCtrl || m_bReadOnly)
						{
							listDftStyleStepCfg.Items[m_lastRow].UseItemStyleForSubItems = false;
							listDftStyleStepCfg.Items[m_lastRow].Selected = true;
							listDftStyleStepCfg.Focus();
							m_currRow = m_lastRow;
						}
					}

					m_bInitStep = true;
					return;
				}
				else
				{
					ListView lv = listDftStyleStepCfg;

					int head_height = lv.Columns[0].ImageList.ImageSize.Height;

					head_height += lv.Margin.Top;

					head_height *= 2;

					if (p.Y > head_height)
					{
						m_bInitStep = true;
						return;
					}

					m_currRow = 0;
				}
			}

			// A right click only prepares and shows the menu and tracks the main row. It never
			// edits data.
			if (m_MouseButton == MouseButtons.Right && !m_bReadOnly)
			{
				if (m_dataAdvSimple.Count > 0)
				{
					// On the last simplified row, the add-before, add-after and jump entries are
					// hidden.
					if (m_currRow + 1 == m_dataAdvSimple.Count)
					{
						menuOnList.Items[0].Visible = false;//addst*after
						menuOnList.Items[1].Visible = false;//addst*before
						menuOnList.Items[4].Visible = false;//jump before
					}
					else
					{
						menuOnList.Items[0].Visible = true;				//addst*after
						menuOnList.Items[1].Visible = true;				//addst*before
						menuOnList.Items[4].Visible = true;				//jump before
					}

					menuOnList.Items[2].Visible = m_stepsCopy.Count>0?true:false;//paste

					menuOnList.Items[3].Visible = true;				//delete

					if (m_currRow >= 0 && m_currRow < listDftStyleStepCfg.Items.Count)
					{
						// The step's 1-based full line id minus one gives the 0-based index
						// expected by bRightCopyCtrlRows.
						int stepTIdx = GetStepTRowInSimple(m_dataAdvSimple[m_currRow].dwLineID);

						bRightCopyCtrlRows(stepTIdx - 1);
					}

					menuOnList.Items[5].Visible = true;				//style-simple

					menuOnList.Items[6].Visible = true;				//fileinfo
					showPrtParamMenu(false);
					menuOnList.Show((Control)listDftStyleStepCfg, p.X, p.Y);
				}

				int stepid = -1;
				int line_id = -1;

				if (m_currRow < m_dataAdvSimple.Count)
				{
					stepid = m_dataAdvSimple[m_currRow].dwStepID;
					line_id = SearchStepLineNoInSimple(stepid);

					m_currMainRow = line_id;
					// line_id is the 1-based simplified line of the step, hence the minus one when
					// indexing.
					m_currStepType = m_dataAdvSimple[line_id - 1].dwStepType;

					if (m_currClm == 0)
					{
						if (EnumStepType.stStop != m_currStepType && mainForm.m_type != (int)WINDOW_TYPE.TOOL)
						{
							itxtStartStepIdx.Text = "";
						}
					}

					// The step position is saved and restored only when the main row changes.
					// getStepTPos is skipped on the first selection, while m_lastMainRow is still
					// -1.
					if (m_currMainRow != m_lastMainRow)
					{
						int clickStepTIdx = -1;

						clickStepTIdx = GetStepTRowInSimple(m_currMainRow);

						if (-1 != m_lastMainRow)
						{
							getStepTPos(clickStepTIdx);
						}

						setStepTPos(clickStepTIdx);

						m_lastMainRow = m_currMainRow;
					}
				}
			}
			else
			{
				bool blDrawAllItems = false;
				bool bInsertNew = false;

				// Clicking column 2 of row 0 in a list with no rows creates the first row. Two
				// more rows follow after the id check, giving three rows whose middle one is added
				// with true.
				if (m_currRow == 0 && 2 == m_currClm && m_nRowCnt == 0 && !m_bReadOnly)
				{
					m_nRowCnt++;

					bInsertNew = true;

					data_AddItem(m_nRowCnt, false);

					blDrawAllItems = true;
				}

				// Rows whose step id is 0xFF or higher end the click here, before any further
				// starter rows are added.
				if (m_currRow < m_dataAdvSimple.Count && m_dataAdvSimple[m_currRow].dwStepID >= 0xFF)
				{
					m_bInitStep = true;
					return;
				}

				if (bInsertNew && !m_bReadOnly)
				{
					m_nRowCnt++;

					data_AddItem(m_nRowCnt, true);

					m_nRowCnt++;

					data_AddItem(m_nRowCnt, false);

					blDrawAllItems = true;
				}

				int stepid = -1;
				int line_id = -1;

				if (m_currRow < m_dataAdvSimple.Count)
				{
					stepid = m_dataAdvSimple[m_currRow].dwStepID;
					line_id = SearchStepLineNoInSimple(stepid);

					m_currMainRow = line_id;
					m_currStepType = m_dataAdvSimple[line_id - 1].dwStepType;

					if (m_currClm == 0)
					{
						if (EnumStepType.stStop != m_currStepType && mainForm.m_type != (int)WINDOW_TYPE.TOOL)
						{
							itxtStartStepIdx.Text = "";
						}
					}

					if (m_currMainRow != m_lastMainRow)
					{
						int clickStepTIdx = -1;

						clickStepTIdx = GetStepTRowInSimple(m_currMainRow);

						if (-1 != m_lastMainRow)
						{
							getStepTPos(clickStepTIdx);
						}

						setStepTPos(clickStepTIdx);

						m_lastMainRow = m_currMainRow;
					}

					// The argument is the 0-based index in m_dataAdv of the step's first full
					// line.
					Adv_GetStepLineCountByIndex(GetStepTRowInSimple(line_id) - 1);
				}

				if (blDrawAllItems && !m_bReadOnly)
				{
					listDftStyleStepTCfg_DrawAllItems();
				}

				//jump select
				if (mainForm.m_mode == (int)RunMode.mode_adv)
				{
					// In the advanced run mode the clicked row's step id becomes the jump target.
					// It is shown in the start-step box only when it is positive.
					m_nJumpStepLineID = m_dataAdvSimple[m_currRow].dwStepID;

					if (m_nJumpStepLineID > 0)
					{
						itxtStartStepIdx.Text = m_nJumpStepLineID.ToString();
					}
				}
				else
				{
					m_nJumpStepLineID = -1;
				}

				//left mouse down
				{
					if (m_currRow < m_dataAdvSimple.Count)
					{
						//... judge edit ok or no
						m_bEditing = EditSubLabelInSimpleStep(m_currRow, m_currClm, false);

						// Columns 5 to 8 stand for current, voltage, time and capacity end
						// conditions. If the step lacks the clicked kind, one is created so the
						// editor has a value to edit.
						if (m_bEditing)
						{
							if (5 == m_currClm || 6 == m_currClm || 7 == m_currClm || 8 == m_currClm)
							{
								if (!m_dataAdvSimple[m_currRow].NormalEndCondExist(m_currClm))
								{
									// If a condition slot with endCond 0 exists, the first such
									// slot is filled in place. Otherwise a new condition line is
									// inserted after the step's existing lines.
									if (m_dataAdvSimple[m_currRow].UnInitEndCond())
									{
										for (int idx = 0; idx < m_dataAdvSimple[m_currRow].m_ListSINGLEStep.Count; idx++)
										{
											if (0 == (uint)m_dataAdvSimple[m_currRow].m_ListSINGLEStep[idx].endCond)
											{
												ITEM_VALUE_SINGLE new_item = new ITEM_VALUE_SINGLE(0);

												// Starts from the existing slot, so its other fields
												// are kept and only the condition fields change.
												new_item = m_dataAdvSimple[m_currRow].m_ListSINGLEStep[idx];

												int stepTIdx = GetStepTRowInSimple(m_dataAdvSimple[m_currRow].dwLineID);

												switch (m_currClm)
												{
												case 5:
													new_item.endCond = EnumUnitType.eUnit_Curr;
													break;

												case 6:
													new_item.endCond = EnumUnitType.eUnit_Volt;
													break;
												case 7:
													new_item.endCond = EnumUnitType.eUnit_Time;
													break;
												case 8:
													new_item.endCond = EnumUnitType.eUnit_Cap;
													break;
												default:
													break;
												}

												// The bitmap flags mark the condition, operator,
												// value and jump number as set fields.
												new_item.bitMap |= bts_single_new.pos_endCond;
												new_item.bitMap |= bts_single_new.pos_endCondOp;
												new_item.bitMap |= bts_single_new.pos_endCondValue;
												new_item.bitMap |= bts_single_new.pos_jumpStepNo;
												new_item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
												new_item.m_bModeArgValueSetVar = false;

												StepInfoT setCommon = new StepInfoT();
												new_item.endCondOp = setCommon.GetEndCondOperator(m_dataAdvSimple[m_currRow].dwStepType, new_item.endCond);

												m_dataAdvSimple[m_currRow].m_ListSINGLEStep[idx] = new_item;

												m_dataAdv[stepTIdx + idx - 1] = new_item;

												setCommon = m_stepTCfg[stepTIdx + idx - 1];
												GetStepInfoTFromListItem(ref setCommon, new_item);
												m_stepTCfg[stepTIdx + idx - 1] = setCommon;

												break;
											}
										}
									}
									else
									{
										// Points at the line just after the step's block. A step
										// whose first line is 4 and that has 2 lines gives 6,
										// which is inserted at index 5.
										int begin_line_pos = GetStepTRowInSimple(m_dataAdvSimple[m_currRow].dwLineID) + m_dataAdvSimple[m_currRow].m_ListSINGLEStep.Count;

										ITEM_VALUE_SINGLE new_item = new ITEM_VALUE_SINGLE(0);

										new_item.dwLineID = begin_line_pos;
										new_item.dwStepID = m_dataAdvSimple[m_currRow].dwStepID;
										new_item.dwStepType = EnumStepType.stCondition;
										new_item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;

										switch (m_currClm)
										{
										case 5:
											new_item.endCond = EnumUnitType.eUnit_Curr;
											break;

										case 6:
											new_item.endCond = EnumUnitType.eUnit_Volt;
											break;
										case 7:
											new_item.endCond = EnumUnitType.eUnit_Time;
											break;
										case 8:
											new_item.endCond = EnumUnitType.eUnit_Cap;
											break;
										default:
											break;
										}

										new_item.bitMap |= bts_single_new.pos_endCond;
										new_item.bitMap |= bts_single_new.pos_endCondOp;
										new_item.bitMap |= bts_single_new.pos_endCondValue;
										new_item.bitMap |= bts_single_new.pos_jumpStepNo;
										new_item.m_bModeArgValueSetVar = false;

										StepInfoT setCommon = new StepInfoT();
										new_item.endCondOp = setCommon.GetEndCondOperator(m_dataAdvSimple[m_currRow].dwStepType, new_item.endCond);

										m_dataAdv.Insert(begin_line_pos - 1, new_item);
										m_nRowCnt++;

										//... when m_dataAdv updata, m_stepTCfg also need to updata
										GetStepInfoTFromListItem(ref setCommon, new_item);
										// m_stepTCfg is inserted at the same index as m_dataAdv,
										// keeping the two lists parallel before they are
										// renumbered.
										m_stepTCfg.Insert(begin_line_pos - 1, setCommon);

										Adv_SortStepIDAndLineID();
									}
								}
							}
						}

						// Without Shift, the clicked row becomes the range anchor and is recorded.
						// With Shift, m_vcRowCtrl is rebuilt from the anchor down to this row. An
						// anchor below the clicked row records nothing, and the anchor is cleared
						// in both cases.
						if (m_currRow >= 0 && m_currRow < listDftStyleStepCfg.Items.Count)
						{
							if (!m_bShift)
							{
								nShiftFirstRow = m_currRow;
								Console.WriteLine("ShiftFirstRow-0 : " + nShiftFirstRow.ToString());
								bCopyCtrlRowsInSimple(m_currRow);
							}
							else
							{
								if (nShiftFirstRow >= 0 && nShiftFirstRow < m_currRow)
								{
									m_vcRowCtrl.Clear();

									for (int ix = nShiftFirstRow; ix <= m_currRow; ix++)
									{
										bCopyCtrlRowsInSimple(ix);
									}
								}

								nShiftFirstRow = -1;
							}
						}

						// When the cell is not edited inline, columns 3 and 4 open a parameter
						// dialog chosen by the step type.
						if (!m_bEditing)
						{
							#region 恒阻和脉冲等自定义窗口
							if (EnumStepType.stMeasureRes == m_dataAdvSimple[line_id - 1].dwStepType)
							{
								if (3 == m_currClm || 4 == m_currClm)
								{
									StepInfoT setCommon = m_stepTCfg[GetStepTRowInSimple(line_id) - 1];

									st_DCRPrm m_stDCRPrm = new st_DCRPrm(0);

									// Control parameter bit 3 marks stored resistance-measure
									// parameters. Otherwise the dialog starts from a zeroed set.
									// On OK all bits are cleared first, so bit 3 is the only one
									// left enabled.
									if (setCommon.IsEnableCtrlPrmBit(3))
									{
										m_stDCRPrm = setCommon.stDCRPrm;
									}

									ConstomVarS constVar = mainForm.m_AddConstomVarS;// m_varS;
									List<ParamName> varNameS = mainForm.m_vcParamNameS;// m_varNameS;

									DCRConfWindow dlg = new DCRConfWindow(m_stDCRPrm, mainForm.m_MsgSubPackTAddS, ref constVar, ref varNameS, mainForm.m_btVarDBCMode,
										mainForm.m_ParamUnit, m_bReadOnly);
									if (dlg.ShowDialog() == DialogResult.OK && !m_bReadOnly)
									{
										// set the DCR datas
										setCommon.ClearCtrlPrmBit();
										setCommon.SetCtrlPrmBit(3, true);
										setCommon.stDCRPrm = dlg.m_stDCRPrm;

										if (!m_bReadOnly)
										{
											m_bStepFileEdit = true;
										}
									}
								}
							}
							#endregion

							#region 脉冲曲线管理
							if (EnumStepType.stPulse == m_dataAdvSimple[line_id - 1].dwStepType)
							{
								if (3 == m_currClm || 4 == m_currClm)
								{
									StepInfoT setCommon = m_stepTCfg[GetStepTRowInSimple(line_id) - 1];

									st_PulsePrm m_stPulse = new st_PulsePrm(16);
									bool m_bPulseReadOnly = false;

									// Bit 4 marks stored pulse parameters. A new set opens the
									// dialog as editable, but an OK result is still discarded
									// while m_bReadOnly is set.
									if (setCommon.IsEnableCtrlPrmBit(4))
									{
										m_stPulse = setCommon.stPulsePrm;
										m_bPulseReadOnly = m_bReadOnly;
									}

									ConstomVarS constVar = mainForm.m_AddConstomVarS;
									List<ParamName> varNameS = mainForm.m_vcParamNameS;

									PulseConfWindow dlg = new PulseConfWindow(m_stPulse, mainForm.m_MsgSubPackTAddS, ref constVar, ref varNameS, mainForm.m_btVarDBCMode,
										mainForm.m_ParamUnit, m_bPulseReadOnly);
									// The test description, model and batch are byte arrays, so
									// they are decoded with the system default encoding for
									// display.
									dlg.setTestInfo(Encoding.Default.GetString(m_testInfo.szDesc),
										Encoding.Default.GetString(m_testInfo.szBatteryModel),
										Encoding.Default.GetString(m_testInfo.szBatch),
										m_testInfo.fMaterialQuality,
										m_testInfo.fSpecCap);

									if (dlg.ShowDialog() == DialogResult.OK && !m_bReadOnly)
									{
										setCommon.ClearCtrlPrmBit();
										setCommon.SetCtrlPrmBit(4, true);
										setCommon.stPulsePrm = dlg.m_stPulse;

										if (!m_bReadOnly)
										{
											m_bStepFileEdit = true;
										}
									}
								}
							}
							#endregion

							#region 等压充电
							if (EnumStepType.stCycVolt == m_dataAdvSimple[line_id - 1].dwStepType)
							{
								if (3 == m_currClm || 4 == m_currClm)
								{
									StepInfoT setCommon = m_stepTCfg[GetStepTRowInSimple(line_id) - 1];

									st_CVPrm m_stCV = new st_CVPrm(256);
									bool m_bCVReadOnly = false;

									// Bit 9 marks stored constant-voltage parameters. DeepClone
									// copies them into the dialog's buffer and copies the result
									// back.
									if (setCommon.IsEnableCtrlPrmBit(9))
									{
										setCommon.stCVPrm.DeepClone(ref m_stCV);
										m_bCVReadOnly = m_bReadOnly;
									}

									ChlParamUnitVal prmUnit = mainForm.m_ParamUnit;

									CVConfWindow dlg = new CVConfWindow(m_stCV, prmUnit, mainForm.fChlRangeMaxVolt, m_bCVReadOnly);
									dlg.StartPosition = FormStartPosition.CenterParent;

									if (dlg.ShowDialog() == DialogResult.OK && !m_bReadOnly)
									{
										setCommon.ClearCtrlPrmBit();
										setCommon.SetCtrlPrmBit(9, true);
										dlg.m_stCV.DeepClone(ref setCommon.stCVPrm);

										if (!m_bReadOnly)
										{
											m_bStepFileEdit = true;
										}
									}
								}
							}
							#endregion

							#region 动态描述符加载
							if (EnumStepType.stSim == m_dataAdvSimple[line_id - 1].dwStepType)
							{
								if (3 == m_currClm || 4 == m_currClm)
								{
									StepInfoT setCommon = m_stepTCfg[GetStepTRowInSimple(line_id) - 1];

									// The file name is stored as a byte array with NUL padding, so
									// trailing NULs are trimmed before it is shown.
									string strFile = Encoding.Default.GetString(setCommon.vcSimFileName);
									strFile = strFile.Trim("\0".ToCharArray());
									int transCnt = 0;
									// The point buffer is cleared first so no points from another
									// step remain. Cached points are loaded by their CRC when a
									// non-zero CRC is known.
									Array.Clear(m_fSIMData, 0, nMaxPointCnt);

									if (setCommon.dwSIMCRC > 0 && dictSIMDatas.ContainsKey(setCommon.dwSIMCRC))
									{
										transCnt = dictSIMDatas[setCommon.dwSIMCRC].m_nTransCnt;
										Array.Copy(dictSIMDatas[setCommon.dwSIMCRC].m_fSIMData, m_fSIMData, (int)(transCnt));
									}

									SIMFile tmp_SIMPros = new SIMFile();
									tmp_SIMPros = setCommon.stSIMFile.CopyClone();
									uint tmp_SIMUnit = setCommon.dwSIMRes0;

									winFormAddSIMLoad dlg = new winFormAddSIMLoad(strFile, tmp_SIMPros,
										ref m_fSIMData, ref transCnt, ref tmp_SIMUnit,
										mainForm.fChlRangeMaxVolt, mainForm.fChlRangeMaxCurr, m_bReadOnly);
									dlg.StartPosition = FormStartPosition.CenterParent;

									if (dlg.ShowDialog() == DialogResult.OK && !m_bReadOnly && !m_bReadOnly)
									{
										strFile = dlg.m_strFile;
										byte[] strValArr = new byte[1];

										// Keeps the name under 256 characters before it is encoded
										// into vcSimFileName.
										if (strFile.Length >= 256)
										{
											strFile = strFile.Substring(0, 255);
										}

										// calc the CRC
										uint crc = 0;
										transCnt = dlg.m_nTransCnt;
										// The points are keyed by their CRC. A new set is cached
										// in dictSIMDatas only when the CRC is non-zero and not
										// already present, so identical data is stored once.
										crc = CalcSIM_CRC(ref m_fSIMData, transCnt);
										setCommon.dwSIMCRC = crc;
										setCommon.stSIMFile = dlg.stSIMPros;
										setCommon.dwSIMRes0 = dlg.m_uSIMUnit;

										strValArr = Encoding.Default.GetBytes(strFile);
										Array.Clear(setCommon.vcSimFileName, 0, setCommon.vcSimFileName.Length);
										Array.Copy(strValArr, setCommon.vcSimFileName, strValArr.Length);

										// 保存新的动态描述符
										if (crc > 0 && !dictSIMDatas.ContainsKey(crc))
										{
											SIMDesSt st = new SIMDesSt();
											st.m_nSIMCRC = crc;
											st.m_nTransCnt = transCnt;
											Array.Copy(m_fSIMData, st.m_fSIMData, st.m_nTransCnt);
											dictSIMDatas.Add(crc, st);
										}

										// Only the last path segment is shown in the list. For
										// example, a name ending in data/run.sim displays run.sim.
										string[] fileSpt = strFile.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
										int cullFileSpt = fileSpt.Length;

										if (cullFileSpt > 0)
										{
											strFile = fileSpt[cullFileSpt - 1];
										}

										setCommon.btSimMode = 1;

										if (listDftStyleStepCfg.Items[line_id - 1].SubItems.Count > m_currClm)
										{
											listDftStyleStepCfg.Items[line_id - 1].SubItems[3].Text = strFile;
										}
										else
										{
											listDftStyleStepCfg.Items[line_id - 1].SubItems.Add(strFile);
										}

										m_bStepFileEdit = true;
									}
								}
							}
							#endregion

							// The other-parameter column opens the extra parameter form for any
							// step whose full line and simplified row are neither an added
							// condition nor a stop. On OK the default sub-item values are reset
							// and the list is redrawn.
							if (!(EnumStepType.stConditionAdd == m_dataAdv[GetStepTRowInSimple(line_id) - 1].dwStepType
								|| EnumStepType.stStop == m_dataAdv[GetStepTRowInSimple(line_id) - 1].dwStepType)
								&& !(EnumStepType.stConditionAdd == m_dataAdvSimple[m_currRow].dwStepType)
								&& (NEW_COL_OTHER_PARAM == m_currClm)
								)
							{
								int stepTIdx = GetStepTRowInSimple(m_dataAdvSimple[m_currRow].dwLineID);

								ChlParamUnitVal prmUnit = mainForm.m_ParamUnit;

								// 添加常规量
								ConstomVarS constVar = mainForm.m_AddConstomVarS;// m_varS;

								winFormStepOtherParam formOtherParam = new winFormStepOtherParam(mainForm.m_MsgSubPackTAddS, constVar, mainForm.m_btVarDBCMode,
									m_stepTCfg, prmUnit, m_defPrmPrt, mainForm.m_bReadOnly, ((int)(stepTIdx) - 1), mainForm.m_SetSMBsts, this, dictPrtParamOnShow);

								bool bDialogResult = false;
								formOtherParam.StartPosition = FormStartPosition.CenterParent;
								if (formOtherParam.ShowDialog() == DialogResult.OK && !m_bReadOnly)
								{
									bDialogResult = true;
									setTSubItemDftValue();
									listDftStyleStepTCfg_DrawAllItems();
								}

								if (bDialogResult && !m_bReadOnly)
								{
									m_bStepFileEdit = true;
								}
							}

							if (!m_bReadOnly)
							{
								// 设置停止状态

								int stepTIdx = -1;
								stepTIdx = (int)GetStepTRowInSimple(line_id);

								// The stop-condition editor is skipped for resistance charge,
								// pause, pulse and simulation steps. Otherwise it opens on column
								// 5 only when the step's end condition is a variable.
								if (EnumStepType.stChgRes != m_dataAdv[stepTIdx - 1].dwStepType && EnumStepType.stPause != m_dataAdv[stepTIdx - 1].dwStepType && EnumStepType.stPulse != m_dataAdv[stepTIdx - 1].dwStepType && EnumStepType.stSim != m_dataAdv[stepTIdx - 1].dwStepType)
								{
									if (5 == m_currClm)
									{
										if (5 != m_currClm || m_dataAdv[stepTIdx - 1].endCond == EnumUnitType.eUnit_OtherVar)
										{
											ListViewItem.ListViewSubItem item = listDftStyleStepCfg.Items[p_selectidx1].SubItems[m_currClm];
											editStopCondItem(item, m_clkTxtBackColor);
										}
									}
								}
							}
						}
					}
				}
			}

			// Restores the previous row's cell colours by column group, unless Ctrl
			// multi-selection is keeping it highlighted. Read-only mode ignores Ctrl.
			if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < listDftStyleStepCfg.Items.Count)
			{
				if (!m_bCtrl || m_bReadOnly)
				{
					for (int idx = 0; idx < listDftStyleStepCfg.Items[m_lastRow].SubItems.Count; idx++)
					{
						switch (idx)
						{
						// 简化工步单元格符合高亮为默认背景色
						case 3:
						case 4:
							listDftStyleStepCfg.Items[m_lastRow].SubItems[idx].BackColor = m_clkCtrlBackColorInSimple;
							break;

						// 修改为同类型高亮
						case 5:
						case 6:
						case 7:
						case 8:
							listDftStyleStepCfg.Items[m_lastRow].SubItems[idx].BackColor = m_clkEndBackColorInSimple;
							break;

						case 9:
							listDftStyleStepCfg.Items[m_lastRow].SubItems[idx].BackColor = m_clkRecBackColorInSimple;
							break;

						case NEW_COL_SET_VALUE:
						case NEW_COL_INIT_STEP:
						case NEW_COL_OPTION:
						case 13:
						case 14:
						case 15:
						case 16:
						case 17:
						case 18:
						case 19:
						case 20:
						case 21:
						case 22:
							listDftStyleStepCfg.Items[m_lastRow].SubItems[idx].BackColor = m_clkPrtBackColorInSimple;
							break;

						case NEW_COL_OTHER_PARAM:
							listDftStyleStepCfg.Items[m_lastRow].SubItems[idx].BackColor = m_clkOtherBackColorInSimple;
							break;

						default:
							listDftStyleStepCfg.Items[m_lastRow].SubItems[idx].BackColor = m_defRowBackColor;
							break;
						}
					}
				}
			}

			// Recorded after the colour reset, so the next click restores this row.
			m_lastRow = m_currRow;

			m_bInitStep = true;
		}

		/// <summary>
		/// get index by stepno
		/// </summary>
		/// <param name="nStepNo">Step Number</param>
		/// <returns>int,list index</returns>
		int SearchStepLineNoInSimple(int nStepNo)
		{
			// Returns the simplified line id of the first row with the given step id, or -1 when
			// none matches.
			int nRtn = -1;

			for (int idx = 0; idx < m_dataAdvSimple.Count; idx++)
			{
				if (m_dataAdvSimple[idx].dwStepID == nStepNo)
				{
					nRtn = m_dataAdvSimple[idx].dwLineID;

					break;
				}
			}
			return nRtn;
		}

		/// <summary>
		/// Takes a 1-based simplified line number and returns the full line id of the first
		/// m_stepTCfg entry with the same step id and type. Returns -1 when nothing matches.
		/// </summary>
		int GetStepTRowInSimple(int m_currRow)
		{
			int retVal = -1;

			if (m_currRow <= m_dataAdvSimple.Count)
			{
				for (int i = 0; i < m_stepTCfg.Count(); i++)
				{
					if (m_dataAdvSimple[m_currRow - 1].dwStepID == m_stepTCfg[i].dwStepID
						&& m_dataAdvSimple[m_currRow - 1].dwStepType == m_stepTCfg[i].btStepType)
					{
						retVal = m_stepTCfg[i].wStepLineID;

						break;
					}
				}
			}

			return retVal;
		}

		#region 左右键拷贝和粘贴状态
		bool bCopyCtrlRowsInSimple(int nCurrRow)
		{
			// A plain click starts a fresh selection. Ctrl or Shift keep adding to m_vcRowCtrl.
			if (!m_bCtrl && !m_bShift)
			{
				Console.WriteLine("清理RowCtrl");
				m_vcRowCtrl.Clear();
			}

			// The last simplified row is never recorded.
			if (nCurrRow >= m_dataAdvSimple.Count - 1)
			{
				return false;
			}

			int nRow = m_dataAdvSimple[nCurrRow].dwStepID;
			int nCur = GetStepTRowInSimple(nCurrRow + 1);

			EnumStepType type = m_dataAdvSimple[nCurrRow].dwStepType;

			bool isHaveCond = false;

			if ((type != EnumStepType.stCondition && type != EnumStepType.stConditionAdd))
			{
				isHaveCond = true;
			}

			while (nCur > 0)
			{
				if (m_dataAdv[nCur - 1].dwStepID != nRow)
				{
					break;
				}

				nCur--;
			}

			int TIdx = nCur;

			bool isRptCtrlRow = false;

			// Clicking an already recorded non-condition step removes it again, toggling it.
			// Condition rows stay recorded.
			for (int i = 0; i < m_vcRowCtrl.Count(); i++)
			{
				if (TIdx == m_vcRowCtrl[i])
				{
					isRptCtrlRow = true;

					if (isHaveCond)
					{
						m_vcRowCtrl.RemoveAt(i);
					}
				}
			}

			if (!isRptCtrlRow)
			{
				m_vcRowCtrl.Add(TIdx);
			}

			int n = -1;

			// Sorts ascending by swapping, so each position i ends up holding the largest of the
			// first i + 1 values. For example, [5, 2, 9] becomes [2, 5, 9].
			for (int i = m_vcRowCtrl.Count() - 1; i >= 1; i--)
			{
				for (int j = i - 1; j >= 0; j--)
				{
					if (m_vcRowCtrl[i] < m_vcRowCtrl[j])
					{
						n = m_vcRowCtrl[j];
						m_vcRowCtrl[j] = m_vcRowCtrl[i];
						m_vcRowCtrl[i] = n;
					}
				}
			}

			return true;
		}
		#endregion
		#endregion
	}
}
