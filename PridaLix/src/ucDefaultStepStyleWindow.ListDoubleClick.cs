using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

namespace PridaLix
{
	public partial class ucDefaultStepStyleWindow : UserControl
	{
		/// <summary>
		/// Double-click handler for the step list: picks the row and column under the last recorded
		/// mouse position, then either shows the right-click menu, edits the cell in place, or
		/// opens the settings dialog for that step type and column.
		/// </summary>
		private void listDftStyleStepCfg_DoubleClick(object sender, EventArgs e)
		{
			if (!bEditVarNameOk)
			{
				return;
			}
			if (!m_bInitStep)
			{
				return;
			}
			// Clears the re-entry guard so that a second click arriving while a dialog is open is
			// ignored; every return below that should allow later clicks must set it back to true
			// first.
			m_bInitStep = false;
			hideDynamicCtrls();
			if (mainForm.m_btStepStyle > 1)
			{
				listDftStyleStepCfg_ClickSimple();
				return;
			}
			// Horizontal scroll offset of the list; it is added to the mouse X below so that
			// columns scrolled off to the left still count toward the column width sum.
			int scrollPosH = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 0);
			_ = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 1);
			int x = m_PointMouse.X;
			int y = m_PointMouse.Y;
			Point point = new Point(x, y);
			ListViewItem item = listDftStyleStepCfg.HitTest(point).Item;
			int num = -1;
			if (item != null)
			{
				num = listDftStyleStepCfg.Items.IndexOf(item);
			}
			if (num < m_dataAdv.Count && num >= 0)
			{
				m_currRow = num;
			}
			else
			{
				if (m_dataAdv.Count > 0)
				{
					if (m_MouseButton == MouseButtons.Right && !m_bReadOnly)
					{
						menuOnList.Items[5].Visible = true;
						menuOnList.Items[6].Visible = true;
						menuOnList.Show(listDftStyleStepCfg, point.X, point.Y);
					}
					m_bInitStep = true;
					return;
				}
				ListView listView = listDftStyleStepCfg;
				// Height limit for a click on an empty list: two rows of (image height + top
				// margin). For example, a 16 pixel image with a 3 pixel margin gives 38, so only
				// clicks within the top 38 pixels start the default steps.
				int num2 = listView.Columns[0].ImageList.ImageSize.Height;
				num2 += listView.Margin.Top;
				num2 *= 2;
				if (point.Y > num2)
				{
					m_bInitStep = true;
					return;
				}
				m_currRow = 0;
			}
			int num3 = 0;
			int i;
			// Sums column widths from the left until the total passes the click X plus scroll
			// offset. For widths 40, 80 and 60 with X = 100 and scroll 0, the sums are 40, 120, so
			// column 1 is chosen.
			for (i = 0; i < listDftStyleStepCfg.Columns.Count; i++)
			{
				num3 += listDftStyleStepCfg.Columns[i].Width;
				if (num3 > point.X + scrollPosH)
				{
					break;
				}
			}
			// A click right of the last column hits no cell; this return restores m_bInitStep first.
			if (i >= listDftStyleStepCfg.Columns.Count)
			{
				m_bInitStep = true;
				return;
			}
			m_currClm = i;
			if (m_MouseButton == MouseButtons.Right && !m_bReadOnly)
			{
				if (m_dataAdv.Count > 0)
				{
					if (m_currClm == 1 || m_currClm == 2)
					{
						// On the last row, menu items 0, 1 and 4 are hidden, and paste (item 2)
						// shows only when something has been copied.
						if (m_currRow + 1 == m_dataAdv.Count)
						{
							menuOnList.Items[0].Visible = false;
							menuOnList.Items[1].Visible = false;
							menuOnList.Items[4].Visible = false;
						}
						else
						{
							menuOnList.Items[0].Visible = true;
							menuOnList.Items[1].Visible = true;
							menuOnList.Items[4].Visible = true;
						}
						menuOnList.Items[2].Visible = m_stepsCopy.Count > 0;
						menuOnList.Items[3].Visible = true;
						if (m_currRow >= 0 && m_currRow < listDftStyleStepCfg.Items.Count)
						{
							bRightCopyCtrlRows(m_currRow);
						}
					}
					else
					{
						menuOnList.Items[0].Visible = false;
						menuOnList.Items[1].Visible = false;
						menuOnList.Items[2].Visible = false;
						menuOnList.Items[3].Visible = false;
						menuOnList.Items[4].Visible = false;
					}
					menuOnList.Items[5].Visible = true;
					menuOnList.Items[6].Visible = true;
					menuOnList.Show(listDftStyleStepCfg, point.X, point.Y);
				}
			}
			else
			{
				bool flag = false;
				bool flag2 = false;
				// A click on column 2 of row 0 in an empty, editable list creates a first step
				// here and two more after the step ID check, which is the same three-row layout
				// that AddDefaultSteps builds.
				if (m_currRow == 0 && m_currClm == 2 && m_nRowCnt == 0 && !m_bReadOnly)
				{
					m_nRowCnt++;
					flag2 = true;
					data_AddItem(m_nRowCnt, false);
					flag = true;
				}
				// Steps with an ID of 255 or more are not edited here. This return restores
				// m_bInitStep first.
				if (m_currRow < m_nRowCnt && m_dataAdv[m_currRow].dwStepID >= 255)
				{
					m_bInitStep = true;
					return;
				}
				if (flag2 && !m_bReadOnly)
				{
					m_nRowCnt++;
					data_AddItem(m_nRowCnt, true);
					m_nRowCnt++;
					data_AddItem(m_nRowCnt, false);
					flag = true;
				}
				bool flag3 = false;
				int num4 = -1;
				int num5 = -1;
				if (m_currRow < m_dataAdv.Count)
				{
					num4 = m_dataAdv[m_currRow].dwStepID;
					// SearchStepLineNo returns a 1-based line number, so num5 - 1 indexes the
					// step's main row in m_dataAdv and m_stepTCfg. Condition rows below a step
					// share that step's ID.
					num5 = SearchStepLineNo(num4);
					m_currMainRow = num5;
					m_currStepType = m_dataAdv[num5 - 1].dwStepType;
					if (m_currClm == 0 && m_currStepType != EnumStepType.stStop && mainForm.m_type != 3)
					{
						itxtStartStepIdx.Text = "";
					}
					// When the selected main step changes, the previous step's position data is
					// read back before the new step's data is loaded.
					if (m_currMainRow != m_lastMainRow)
					{
						if (-1 != m_lastMainRow)
						{
							getStepTPos(m_lastMainRow);
						}
						setStepTPos(m_currMainRow);
						m_lastMainRow = m_currMainRow;
					}
					int num7 = Adv_GetStepLineCountByIndex(num5 - 1);
					EnumStepType dwStepType = m_dataAdv[num5 - 1].dwStepType;
					bool flag4 = false;
					// flag4 marks columns where a condition row may be turned into a new
					// condition: column 3 for a few step types when the step has fewer than 2
					// lines (fewer than 3 for stConstom), or column 5 for any type.
					if (m_currClm == 3 && num7 < 2 && (dwStepType == EnumStepType.stChgCurrVolt || dwStepType == EnumStepType.stDChgCurrVolt || dwStepType == EnumStepType.stCycle || dwStepType == EnumStepType.stChgPowerVolt || dwStepType == EnumStepType.stDChgPowerVolt))
					{
						flag4 = true;
					}
					if (m_currClm == 5)
					{
						flag4 = true;
					}
					if (!flag4 && m_currClm == 3 && num7 < 3 && dwStepType == EnumStepType.stConstom)
					{
						flag4 = true;
					}
					if (m_currRow < m_nRowCnt && m_dataAdv[m_currRow].dwStepType == EnumStepType.stConditionAdd && flag4 && dwStepType != EnumStepType.stPause && dwStepType != EnumStepType.stStop && dwStepType != EnumStepType.stMeasureRes)
					{
						flag3 = true;
					}
				}
				if (flag3 && !m_bReadOnly)
				{
					m_vptSelected.Clear();
					Point item2 = new Point(m_currRow, m_currClm);
					m_vptSelected.Add(item2);
					ITEM_VALUE_SINGLE iTEM_VALUE_SINGLE = new ITEM_VALUE_SINGLE(0);
					iTEM_VALUE_SINGLE.dwLineID = m_currRow + 1;
					iTEM_VALUE_SINGLE.dwStepID = m_dataAdv[m_currRow].dwStepID;
					iTEM_VALUE_SINGLE.dwStepType = EnumStepType.stCondition;
					iTEM_VALUE_SINGLE.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
					// A new stCondition row is inserted above the clicked stConditionAdd row, and
					// a matching StepInfoT is inserted at the same index so that m_dataAdv and
					// m_stepTCfg stay aligned. IDs are then renumbered.
					m_dataAdv.Insert(m_currRow, iTEM_VALUE_SINGLE);
					m_nRowCnt++;
					StepInfoT vcStepInfo = new StepInfoT();
					GetStepInfoTFromListItem(ref vcStepInfo, iTEM_VALUE_SINGLE);
					m_stepTCfg.Insert(m_currRow, vcStepInfo);
					flag = true;
					Adv_SortStepIDAndLineID();
				}
				// In mode 2 the clicked step's ID is also shown as the start step index.
				if (mainForm.m_mode == 2 && m_currRow < m_dataAdv.Count)
				{
					m_nJumpStepLineID = m_dataAdv[m_currRow].dwStepID;
					if (m_nJumpStepLineID > 0)
					{
						itxtStartStepIdx.Text = m_nJumpStepLineID.ToString();
					}
				}
				else
				{
					m_nJumpStepLineID = -1;
				}
				string strVarNameOut = "";
				if (m_currRow < m_nRowCnt)
				{
					// The inline editor is tried first; the dialogs below open only when the cell
					// has no inline editor.
					m_bEditing = EditSubLabel(m_currRow, m_currClm, true);
					if (m_currRow >= 0 && m_currRow < listDftStyleStepCfg.Items.Count)
					{
						bCopyCtrlRows(m_currRow);
					}
					if (!m_bEditing)
					{
						if (EnumStepType.stMeasureRes == m_dataAdv[num5 - 1].dwStepType)
						{
							if (3 == m_currClm || 4 == m_currClm)
							{
								StepInfoT stepInfoT = m_stepTCfg[num5 - 1];
								st_DCRPrm stDCRPrm = new st_DCRPrm(0);
								// Control parameter bit 3 shows that the stored resistance
								// settings are valid; otherwise the dialog opens with defaults. On
								// OK, all bits are cleared and only bit 3 is set.
								if (stepInfoT.IsEnableCtrlPrmBit(3))
								{
									stDCRPrm = stepInfoT.stDCRPrm;
								}
								ConstomVarS addConstomVarS = mainForm.m_AddConstomVarS;
								List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
								MsgSubPackTAddS msgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
								ChlParamUnitVal paramUnit = mainForm.m_ParamUnit;
								DCRConfWindow dCRConfWindow = new DCRConfWindow(stDCRPrm, msgSubPackTAddS, ref addConstomVarS, ref vcParamNameS, mainForm.m_btVarDBCMode, paramUnit, m_bReadOnly);
								if (dCRConfWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
								{
									stepInfoT.ClearCtrlPrmBit();
									stepInfoT.SetCtrlPrmBit(3, true);
									stepInfoT.stDCRPrm = dCRConfWindow.m_stDCRPrm;
								}
							}
						}
						if (EnumStepType.stPulse == m_dataAdv[num5 - 1].dwStepType && (3 == m_currClm || 4 == m_currClm))
						{
							StepInfoT stepInfoT2 = m_stepTCfg[num5 - 1];
							st_PulsePrm stPulsePrm = new st_PulsePrm(16);
							bool bReadOnly = false;
							// The pulse dialog opens read-only only when stored pulse data exists
							// (bit 4). New data always opens editable, but it is still saved only
							// when the control is not read-only.
							if (stepInfoT2.IsEnableCtrlPrmBit(4))
							{
								stPulsePrm = stepInfoT2.stPulsePrm;
								bReadOnly = m_bReadOnly;
							}
							ConstomVarS addConstomVarS2 = mainForm.m_AddConstomVarS;
							List<ParamName> vcParamNameS2 = mainForm.m_vcParamNameS;
							MsgSubPackTAddS msgSubPackTAddS2 = mainForm.m_MsgSubPackTAddS;
							ChlParamUnitVal paramUnit2 = mainForm.m_ParamUnit;
							PulseConfWindow pulseConfWindow = new PulseConfWindow(stPulsePrm, msgSubPackTAddS2, ref addConstomVarS2, ref vcParamNameS2, mainForm.m_btVarDBCMode, paramUnit2, bReadOnly);
							pulseConfWindow.setTestInfo(Encoding.Default.GetString(m_testInfo.szDesc), Encoding.Default.GetString(m_testInfo.szBatteryModel), Encoding.Default.GetString(m_testInfo.szBatch), m_testInfo.fMaterialQuality, m_testInfo.fSpecCap);
							if (pulseConfWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
							{
								stepInfoT2.ClearCtrlPrmBit();
								stepInfoT2.SetCtrlPrmBit(4, true);
								stepInfoT2.stPulsePrm = pulseConfWindow.m_stPulse;
							}
						}
						if (EnumStepType.stCycVolt == m_dataAdv[num5 - 1].dwStepType && (3 == m_currClm || 4 == m_currClm))
						{
							StepInfoT stepInfoT3 = m_stepTCfg[num5 - 1];
							st_CVPrm stCV = new st_CVPrm(256);
							bool bReadOnly2 = false;
							if (stepInfoT3.IsEnableCtrlPrmBit(9))
							{
								// A deep copy is passed to the dialog so that cancelling it leaves
								// the step's sweep settings unchanged. Bit 9 marks them valid.
								stepInfoT3.stCVPrm.DeepClone(ref stCV);
								bReadOnly2 = m_bReadOnly;
							}
							ChlParamUnitVal paramUnit3 = mainForm.m_ParamUnit;
							CVConfWindow cVConfWindow = new CVConfWindow(stCV, paramUnit3, mainForm.fChlRangeMaxVolt, bReadOnly2);
							cVConfWindow.StartPosition = FormStartPosition.CenterParent;
							if (cVConfWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
							{
								stepInfoT3.ClearCtrlPrmBit();
								stepInfoT3.SetCtrlPrmBit(9, true);
								cVConfWindow.m_stCV.DeepClone(ref stepInfoT3.stCVPrm);
							}
						}
						if (EnumStepType.stSim == m_dataAdv[num5 - 1].dwStepType && 3 == m_currClm)
						{
							StepInfoT stepInfoT4 = m_stepTCfg[num5 - 1];
							string strFile = Encoding.Default.GetString(stepInfoT4.vcSimFileName);
							// The file name is held in a fixed-size byte buffer; trailing NUL
							// bytes are trimmed before it is shown or edited.
							strFile = strFile.Trim("\0".ToCharArray());
							int num8 = 0;
							Array.Clear(m_fSIMData, 0, nMaxPointCnt);
							// Simulation point data is shared across steps, keyed by its CRC. A
							// CRC of 0 means no data is stored.
							if (stepInfoT4.dwSIMCRC > 0 && dictSIMDatas.ContainsKey(stepInfoT4.dwSIMCRC))
							{
								num8 = dictSIMDatas[stepInfoT4.dwSIMCRC].m_nTransCnt;
								Array.Copy(dictSIMDatas[stepInfoT4.dwSIMCRC].m_fSIMData, m_fSIMData, num8);
							}
							SIMFile sIMPros = new SIMFile();
							sIMPros = stepInfoT4.stSIMFile.CopyClone();
							uint uSIMUnit = stepInfoT4.dwSIMRes0;
							winFormAddSIMLoad winFormAddSIMLoad = new winFormAddSIMLoad(strFile, sIMPros, ref m_fSIMData, ref num8, ref uSIMUnit, mainForm.fChlRangeMaxVolt, mainForm.fChlRangeMaxCurr, m_bReadOnly);
							winFormAddSIMLoad.StartPosition = FormStartPosition.CenterParent;
							if (winFormAddSIMLoad.ShowDialog() == DialogResult.OK && !m_bReadOnly && !m_bReadOnly)
							{
								strFile = winFormAddSIMLoad.m_strFile;
								byte[] bytes = new byte[1];
								// The name is cut to 255 characters to fit the byte buffer. With
								// multibyte encodings the byte count can still exceed 255, so the
								// copy below stops at the buffer's end.
								if (strFile.Length >= 256)
								{
									strFile = strFile.Substring(0, 255);
								}
								uint num9 = 0u;
								num8 = winFormAddSIMLoad.m_nTransCnt;
								num9 = CalcSIM_CRC(ref m_fSIMData, num8);
								stepInfoT4.dwSIMCRC = num9;
								stepInfoT4.stSIMFile = winFormAddSIMLoad.stSIMPros;
								stepInfoT4.dwSIMRes0 = winFormAddSIMLoad.m_uSIMUnit;
								bytes = Encoding.Default.GetBytes(strFile);
								Array.Clear(stepInfoT4.vcSimFileName, 0, stepInfoT4.vcSimFileName.Length);
								Array.Copy(bytes, stepInfoT4.vcSimFileName, Math.Min(bytes.Length, stepInfoT4.vcSimFileName.Length));
								// Only the first data set stored under a given CRC is kept; later
								// steps with the same CRC reuse that entry.
								if (num9 > 0 && !dictSIMDatas.ContainsKey(num9))
								{
									SIMDesSt sIMDesSt = new SIMDesSt();
									sIMDesSt.m_nSIMCRC = num9;
									sIMDesSt.m_nTransCnt = num8;
									Array.Copy(m_fSIMData, sIMDesSt.m_fSIMData, sIMDesSt.m_nTransCnt);
									dictSIMDatas.Add(num9, sIMDesSt);
								}
								// Only the last path segment is shown in the cell, while the full
								// path stays in vcSimFileName.
								string[] array = strFile.Split(new string[2]
								{
									"\\", "/"
								}, StringSplitOptions.RemoveEmptyEntries);
								int num10 = array.Length;
								if (num10 > 0)
								{
									strFile = array[num10 - 1];
								}
								stepInfoT4.btSimMode = 1;
								if (listDftStyleStepCfg.Items[num5 - 1].SubItems.Count > m_currClm)
								{
									listDftStyleStepCfg.Items[num5 - 1].SubItems[m_currClm].Text = strFile;
								}
								else
								{
									listDftStyleStepCfg.Items[num5 - 1].SubItems.Add(strFile);
								}
							}
						}
						if (!m_bReadOnly)
						{
							// The column 4 control value can be bound to a variable only for types
							// other than the ones listed, and only when modeArg is nonzero.
							if (EnumStepType.stChgRes != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stPause != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stPulse != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stSim != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stRest != m_dataAdv[num5 - 1].dwStepType && 4 == m_currClm && (4 != m_currClm || m_dataAdv[m_currRow].modeArg != 0))
							{
								ConstomVarS addConstomVarS3 = mainForm.m_AddConstomVarS;
								MsgSubPackTAddS msgSubPackTAddS3 = mainForm.m_MsgSubPackTAddS;
								StepInfoT stepInfoT5 = m_stepTCfg[m_currRow];
								winFromSelConstom winFromSelConstom = new winFromSelConstom(msgSubPackTAddS3, addConstomVarS3, mainForm.m_btVarDBCMode, 1);
								winFromSelConstom.StartPosition = FormStartPosition.CenterParent;
								if (winFromSelConstom.ShowDialog() == DialogResult.OK && !m_bReadOnly && winFromSelConstom.m_bSelSta)
								{
									if (!winFromSelConstom.m_bAuxVar)
									{
										if (winFromSelConstom.m_btMode == 1)
										{
											ConstomVar constomSel = winFromSelConstom.m_ConstomSel;
											if (!m_bReadOnly)
											{
												if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(constomSel.m_vcchName);
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.Black;
												}
												else
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(constomSel.m_vcchName));
												}
											}
										}
										else if (winFromSelConstom.m_btMode == 2)
										{
											MsgSubPackT msgSubPackT = winFromSelConstom.m_MsgSubPack;
											if (!m_bReadOnly)
											{
												if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(msgSubPackT.m_vcchName);
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.Black;
												}
												else
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(msgSubPackT.m_vcchName));
												}
											}
										}
										// Binding to a variable zeroes the numeric value and marks
										// the value as variable-typed. Both the StepInfoT and the
										// list row record this.
										if (!m_bReadOnly && 4 == m_currClm)
										{
											stepInfoT5.dCtlParamValue = 0.0;
											stepInfoT5.boCtlParamValType = true;
											stepInfoT5.dwCtlParam = gGetParamNameIDBywinSel(ref winFromSelConstom, ref strVarNameOut);
										}
										// ITEM_VALUE_SINGLE is copied out, changed, and written
										// back, which is needed if it is a struct.
										ITEM_VALUE_SINGLE iTEM_VALUE_SINGLE2 = m_dataAdv[m_currRow];
										if (m_currClm == 4)
										{
											iTEM_VALUE_SINGLE2.modeArgValue = 0.0;
											iTEM_VALUE_SINGLE2.m_bModeArgValueSetVar = true;
										}
										m_dataAdv[m_currRow] = iTEM_VALUE_SINGLE2;
									}
									else
									{
										listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = winFromSelConstom.strAuxName;
										ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
										if (m_currClm == 4)
										{
											editStepParamValueItem(subItem, m_clkTxtBackColor);
										}
									}
								}
							}
							// Same variable binding as above, but for the first stop condition
							// value in column 7, which needs a nonzero endCond.
							if (EnumStepType.stChgRes != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stPause != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stPulse != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stSim != m_dataAdv[num5 - 1].dwStepType && 7 == m_currClm && (7 != m_currClm || m_dataAdv[m_currRow].endCond != 0))
							{
								ConstomVarS addConstomVarS4 = mainForm.m_AddConstomVarS;
								MsgSubPackTAddS msgSubPackTAddS4 = mainForm.m_MsgSubPackTAddS;
								StepInfoT stepInfoT6 = m_stepTCfg[m_currRow];
								winFromSelConstom winFromSelConstom2 = new winFromSelConstom(msgSubPackTAddS4, addConstomVarS4, mainForm.m_btVarDBCMode, 1);
								winFromSelConstom2.StartPosition = FormStartPosition.CenterParent;
								if (winFromSelConstom2.ShowDialog() == DialogResult.OK && !m_bReadOnly && winFromSelConstom2.m_bSelSta)
								{
									if (!winFromSelConstom2.m_bAuxVar)
									{
										if (winFromSelConstom2.m_btMode == 1)
										{
											ConstomVar constomSel2 = winFromSelConstom2.m_ConstomSel;
											if (!m_bReadOnly)
											{
												if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(constomSel2.m_vcchName);
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.Black;
												}
												else
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(constomSel2.m_vcchName));
												}
											}
										}
										else if (winFromSelConstom2.m_btMode == 2)
										{
											MsgSubPackT msgSubPackT2 = winFromSelConstom2.m_MsgSubPack;
											if (!m_bReadOnly)
											{
												if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(msgSubPackT2.m_vcchName);
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.Black;
												}
												else
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(msgSubPackT2.m_vcchName));
												}
											}
										}
										if (!m_bReadOnly && 7 == m_currClm)
										{
											stepInfoT6.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0.0;
											stepInfoT6.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType = true;
											stepInfoT6.m_vcStopParamS.m_vcStopCondParam[0].endCondValID = gGetParamNameIDBywinSel(ref winFromSelConstom2, ref strVarNameOut);
										}
										ITEM_VALUE_SINGLE iTEM_VALUE_SINGLE3 = m_dataAdv[m_currRow];
										if (m_currClm == 7)
										{
											iTEM_VALUE_SINGLE3.endCondValue = 0.0;
											iTEM_VALUE_SINGLE3.m_bEndCondValueSetVar = true;
											iTEM_VALUE_SINGLE3.endCondValVarID = gGetParamNameIDBywinSel(ref winFromSelConstom2, ref strVarNameOut);
										}
										m_dataAdv[m_currRow] = iTEM_VALUE_SINGLE3;
									}
									else
									{
										listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = winFromSelConstom2.strAuxName;
										ListViewItem.ListViewSubItem subItem2 = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
										if (m_currClm == 7)
										{
											editStopCondValueItem(subItem2, m_clkTxtBackColor);
										}
									}
								}
							}
							if (EnumStepType.stChgRes != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stPause != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stPulse != m_dataAdv[num5 - 1].dwStepType && EnumStepType.stSim != m_dataAdv[num5 - 1].dwStepType && 5 == m_currClm && (5 != m_currClm || EnumUnitType.eUnit_OtherVar == m_dataAdv[m_currRow].endCond))
							{
								ListViewItem.ListViewSubItem subItem3 = listDftStyleStepCfg.Items[num].SubItems[m_currClm];
								editStopCondItem(subItem3, m_clkTxtBackColor);
							}
							if ((EnumStepType.stSim != m_dataAdv[num5 - 1].dwStepType && (m_dataAdv[m_currRow].endCond != 0 || m_dataAdv[m_currRow].modeArg != 0) && NEW_COL_SET_VALUE == m_currClm) || (EnumStepType.stCondition != m_dataAdv[m_currRow].dwStepType && EnumStepType.stConditionAdd != m_dataAdv[m_currRow].dwStepType && NEW_COL_INIT_STEP == m_currClm))
							{
								while (listDftStyleStepCfg.Items[m_currRow].SubItems.Count <= m_currClm)
								{
									listDftStyleStepCfg.Items[m_currRow].SubItems.Add("");
								}
								ListViewItem.ListViewSubItem subItem4 = listDftStyleStepCfg.Items[num].SubItems[m_currClm];
								List<ParamName> vcParamNameS3 = mainForm.m_vcParamNameS;
								ConstomVarS addConstomVarS5 = mainForm.m_AddConstomVarS;
								uint num11 = 0u;
								cbxUpdateVar.Items.Clear();
								listUpdateVarID.Clear();
								// The update-variable choices begin with a blank entry and five
								// fixed commands. listUpdateVarID holds the ID at the same index
								// as each combo item, so the two lists must be filled together.
								cbxUpdateVar.Items.Add(" ");
								listUpdateVarID.Add(0u);
								cbxUpdateVar.Items.Add("SetSMB");
								listUpdateVarID.Add(1234567890u);
								cbxUpdateVar.Items.Add("SetSMBOutHigh");
								listUpdateVarID.Add(1234567891u);
								cbxUpdateVar.Items.Add("SetSMBOutLow");
								listUpdateVarID.Add(1234567892u);
								cbxUpdateVar.Items.Add("SetAuxOn");
								listUpdateVarID.Add(1234567893u);
								cbxUpdateVar.Items.Add("SetAuxOff");
								listUpdateVarID.Add(1234567894u);
								for (int i2 = 0; i2 < addConstomVarS5.m_vcConstomVar.Count(); i2++)
								{
									if (addConstomVarS5.m_vcConstomVar[i2].m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Call)
									{
										string text = "";
										text = new string(addConstomVarS5.m_vcConstomVar[i2].m_vcchName);
										string text2 = new string(addConstomVarS5.m_vcConstomVar[i2].m_vcchExpStr);
										if (!(text2 == ""))
										{
											string text3 = "";
											if (addConstomVarS5.m_vcConstomVar[i2].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
											{
												text3 = text + " = " + text2;
											}
											else if (addConstomVarS5.m_vcConstomVar[i2].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
											{
												text3 = text;
											}
											cbxUpdateVar.Items.Add(text3);
											// The new variable's ID is its index in the shared
											// parameter-name list, which gains an entry each time
											// this runs.
											num11 = (uint)vcParamNameS3.Count();
											ParamName paramName = new ParamName();
											paramName.strName = text;
											paramName.nType = 1;
											vcParamNameS3.Add(paramName);
											listUpdateVarID.Add(num11);
										}
									}
								}
								m_btCtrlBindRow = num;
								editUpdateVarItem(subItem4);
							}
							if (EnumStepType.stCondition != m_dataAdv[m_currRow].dwStepType && EnumStepType.stConditionAdd != m_dataAdv[m_currRow].dwStepType && NEW_COL_REC_PARAM == m_currClm)
							{
								ChlParamUnitVal paramUnit4 = mainForm.m_ParamUnit;
								winFormRecordParam winFormRecordParam = new winFormRecordParam(m_stepTCfg, paramUnit4, m_currRow);
								winFormRecordParam.StartPosition = FormStartPosition.CenterParent;
								winFormRecordParam.ShowDialog();
							}
							if (EnumStepType.stCondition != m_dataAdv[m_currRow].dwStepType && EnumStepType.stConditionAdd != m_dataAdv[m_currRow].dwStepType && NEW_COL_PRT_AUXVOLTUP == m_currClm)
							{
								ChlParamUnitVal paramUnit5 = mainForm.m_ParamUnit;
								CDefPrmPrt defPrmPrt = m_defPrmPrt;
								bool bReadOnly3 = mainForm.m_bReadOnly;
								winFormPrtParam winFormPrtParam = new winFormPrtParam(m_stepTCfg, paramUnit5, defPrmPrt, bReadOnly3, m_currRow);
								winFormPrtParam.StartPosition = FormStartPosition.CenterParent;
								winFormPrtParam.ShowDialog();
							}
						}
					}
				}
				if ((flag && !m_bReadOnly) || !m_bCtrl)
				{
					listDftStyleStepTCfg_DrawAllItems();
				}
			}
			// The old row's highlight is reset only when it differs from the new row and is still
			// in range.
			if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < listDftStyleStepCfg.Items.Count && (!m_bCtrl || m_bReadOnly))
			{
				for (i = 0; i < listDftStyleStepCfg.Items[m_lastRow].SubItems.Count; i++)
				{
					listDftStyleStepCfg.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
				}
			}
			m_lastRow = m_currRow;
			m_bInitStep = true;
		}

		/// <summary>
		/// Milliseconds since 1970-01-01, taking the epoch as local time.
		/// </summary>
		public ulong GetCurrentTimeUnix()
		{
			return (ulong)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalMilliseconds;
		}

		/// <summary>
		/// Adds the starting three rows (a normal step, a control step, then a normal step),
		/// redraws the list, and selects and focuses the first row.
		/// </summary>
		public void AddDefaultSteps()
		{
			m_nRowCnt++;
			data_AddItem(m_nRowCnt, false);
			m_nRowCnt++;
			data_AddItem(m_nRowCnt, true);
			m_nRowCnt++;
			data_AddItem(m_nRowCnt, false);
			listDftStyleStepTCfg_DrawAllItems();
			m_currRow = 0;
			if (m_currRow < m_dataAdv.Count && m_currRow >= 0 && listDftStyleStepCfg.Items.Count > m_currRow)
			{
				listDftStyleStepCfg.Items[m_currRow].UseItemStyleForSubItems = false;
				for (int i = 0; i < listDftStyleStepCfg.Items[m_currRow].SubItems.Count; i++)
				{
					listDftStyleStepCfg.Items[m_currRow].SubItems[i].BackColor = m_clkTxtSelectColor;
				}
				listDftStyleStepCfg.Items[m_currRow].Selected = true;
				listDftStyleStepCfg.Focus();
			}
			int num = 0;
			// Loads the position data for the step with ID 1.
			num = SearchStepLineNo(1);
			setStepTPos(num);
			m_lastRow = m_currRow;
		}
	}
}
