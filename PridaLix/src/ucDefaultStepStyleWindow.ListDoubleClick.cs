/*
 * Handles a double-click on the step list and, through the same code, a right-click: the point and
 * button kept in m_PointMouse and m_MouseButton are hit-tested to a row and column, then either
 * the context menu is shown or an edit is started. Rows live in m_dataAdv, one entry per displayed
 * line, with the step's settings in m_stepTCfg at the same index. Condition rows are inserted into
 * both lists together so the indexes stay aligned. For some step types and columns, a modal dialog
 * edits the step's main row. m_bInitStep is cleared while the handler runs, and the exits after
 * the hit test set it back. AddDefaultSteps builds the starting three-row layout, and
 * GetCurrentTimeUnix returns a millisecond timestamp.
 */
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
		/// Takes its position and button from m_PointMouse and m_MouseButton rather than from e, so
		/// those fields must already hold this click's values.
		/// </summary>
		private void listDftStyleStepCfg_DoubleClick(object sender, EventArgs e)
		{
			// Nothing has been changed yet, so these early returns leave all state as it was.
			if (!bEditVarNameOk)
			{
				return;
			}
			// While m_bInitStep is false a call is already in progress. A modal dialog shown below
			// runs a message loop, so this check keeps a second double-click from entering the
			// handler again.
			if (!m_bInitStep)
			{
				return;
			}
			m_bInitStep = false;
			hideDynamicCtrls();
			// For step styles above 1, a separate click path handles the list, and this method
			// stops here.
			if (mainForm.m_btStepStyle > 1)
			{
				listDftStyleStepCfg_ClickSimple();
				return;
			}
			// The horizontal scroll offset is added to the click's X below, so column widths are
			// summed from the list's true left edge. The vertical position is read but not used.
			int xScrollPos = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, (int)ScrollBarType.SbHorz);
			_ = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, (int)ScrollBarType.SbVert);
			int x = m_PointMouse.X;
			int y = m_PointMouse.Y;
			Point pt = new Point(x, y);
			// HitTest gives a null Item when the point is on no row, which leaves lineID at -1.
			ListViewItem hitItem = listDftStyleStepCfg.HitTest(pt).Item;
			int lineID = -1;
			if (hitItem != null)
			{
				lineID = listDftStyleStepCfg.Items.IndexOf(hitItem);
			}
			if (lineID < m_dataAdv.Count && lineID >= 0)
			{
				m_currRow = lineID;
			}
			else
			{
				// The click is below the last row or on no row. When rows exist, only a
				// right-click does anything, showing the menu with only items 5 and 6 forced
				// visible.
				if (m_dataAdv.Count > 0)
				{
					if (m_MouseButton == MouseButtons.Right && !m_bReadOnly)
					{
						menuOnList.Items[5].Visible = true;
						menuOnList.Items[6].Visible = true;
						menuOnList.Show(listDftStyleStepCfg, pt.X, pt.Y);
					}
					m_bInitStep = true;
					return;
				}
				// The list is empty. A header height is estimated as twice (image height + top
				// margin). With 16-pixel images and a margin of 3 this gives 38, so a click at Y
				// 40 is ignored, while one at Y 20 goes on as row 0.
				ListView lv = listDftStyleStepCfg;
				int headHeight = lv.Columns[0].ImageList.ImageSize.Height;
				headHeight += lv.Margin.Top;
				headHeight *= 2;
				if (pt.Y > headHeight)
				{
					m_bInitStep = true;
					return;
				}
				m_currRow = 0;
			}
			// The clicked column is the first whose running width total exceeds X plus scroll.
			// With widths 50, 80 and 120, X 100 and scroll 20, the target is 120. The totals are
			// 50 and then 130, so column 1 is chosen.
			int sumClmWidth = 0;
			int i;
			for (i = 0; i < listDftStyleStepCfg.Columns.Count; i++)
			{
				sumClmWidth += listDftStyleStepCfg.Columns[i].Width;
				if (sumClmWidth > pt.X + xScrollPos)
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
					// Row-editing items apply only in columns 1 and 2. On the last row, items 0, 1
					// and 4 are hidden. Item 2 shows only when m_stepsCopy holds copied steps.
					if (m_currClm == 1 || m_currClm == 2)
					{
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
					menuOnList.Show(listDftStyleStepCfg, pt.X, pt.Y);
				}
			}
			else
			{
				// bModify records whether rows were added or inserted. It decides, together with
				// m_bCtrl, whether the whole list is redrawn at the end.
				bool bModify = false;
				bool bInsBla = false;
				// On an empty list, a first click in column 2 creates one row here and two more
				// below. That gives the same three-row layout, with the middle row flagged true,
				// that AddDefaultSteps builds.
				if (m_currRow == 0 && m_currClm == 2 && m_nRowCnt == 0 && !m_bReadOnly)
				{
					m_nRowCnt++;
					bInsBla = true;
					data_AddItem(m_nRowCnt, false);
					bModify = true;
				}
				// Steps with an ID of 255 or more are not edited here. This return restores
				// m_bInitStep first.
				if (m_currRow < m_nRowCnt && m_dataAdv[m_currRow].dwStepID >= 255)
				{
					m_bInitStep = true;
					return;
				}
				// The remaining two rows are added only after the step-ID check above, so the
				// check sees the list with its first row only.
				if (bInsBla && !m_bReadOnly)
				{
					m_nRowCnt++;
					data_AddItem(m_nRowCnt, true);
					m_nRowCnt++;
					data_AddItem(m_nRowCnt, false);
					bModify = true;
				}
				bool bInsCondition = false;
				int stepLineID = -1;
				int stepLineNO = -1;
				if (m_currRow < m_dataAdv.Count)
				{
					stepLineID = m_dataAdv[m_currRow].dwStepID;
					// SearchStepLineNo returns a 1-based line number, so stepLineNO - 1 indexes the
					// step's main row in m_dataAdv and m_stepTCfg. Condition rows below a step
					// share that step's ID.
					stepLineNO = SearchStepLineNo(stepLineID);
					m_currMainRow = stepLineNO;
					m_currStepType = m_dataAdv[stepLineNO - 1].dwStepType;
					// A click in column 0 clears the start-step text, except on stop steps or when
					// mainForm.m_type is 3.
					if (m_currClm == 0 && m_currStepType != EnumStepType.stStop && mainForm.m_type != 3)
					{
						itxtStartStepIdx.Text = "";
					}
					// When the click moves to another step, getStepTPos runs for the previous main
					// row before setStepTPos runs for the new one. While m_lastMainRow is still
					// -1, only setStepTPos is called.
					if (m_currMainRow != m_lastMainRow)
					{
						if (-1 != m_lastMainRow)
						{
							getStepTPos(m_lastMainRow);
						}
						setStepTPos(m_currMainRow);
						m_lastMainRow = m_currMainRow;
					}
					int stepLineNum = Adv_GetStepLineCountByIndex(stepLineNO - 1);
					EnumStepType dwStepType = m_dataAdv[stepLineNO - 1].dwStepType;
					bool IsAddCondition = false;
					// IsAddCondition marks columns where a condition row may be turned into a new
					// condition: column 3 for a few step types when the step has fewer than 2
					// lines (fewer than 3 for stConstom), or column 5 for any type.
					if (m_currClm == 3 && stepLineNum < 2 && (dwStepType == EnumStepType.stChgCurrVolt || dwStepType == EnumStepType.stDChgCurrVolt || dwStepType == EnumStepType.stCycle || dwStepType == EnumStepType.stChgPowerVolt || dwStepType == EnumStepType.stDChgPowerVolt))
					{
						IsAddCondition = true;
					}
					if (m_currClm == 5)
					{
						IsAddCondition = true;
					}
					if (!IsAddCondition && m_currClm == 3 && stepLineNum < 3 && dwStepType == EnumStepType.stConstom)
					{
						IsAddCondition = true;
					}
					// A condition is inserted only when the clicked row is a stConditionAdd row,
					// the column qualifies, and the step is not a pause, stop or
					// resistance-measure step.
					if (m_currRow < m_nRowCnt && m_dataAdv[m_currRow].dwStepType == EnumStepType.stConditionAdd && IsAddCondition && dwStepType != EnumStepType.stPause && dwStepType != EnumStepType.stStop && dwStepType != EnumStepType.stMeasureRes)
					{
						bInsCondition = true;
					}
				}
				// A new stCondition row goes in at m_currRow in both m_dataAdv and m_stepTCfg,
				// pushing the stConditionAdd row down one place. Its dwLineID is the 1-based
				// m_currRow + 1. Adv_SortStepIDAndLineID then renumbers the rows, and
				// m_vptSelected holds just this cell.
				if (bInsCondition && !m_bReadOnly)
				{
					m_vptSelected.Clear();
					m_vptSelected.Add(new Point(m_currRow, m_currClm));
					ITEM_VALUE_SINGLE tStepIDInfo = new ITEM_VALUE_SINGLE(0);
					tStepIDInfo.dwLineID = m_currRow + 1;
					tStepIDInfo.dwStepID = m_dataAdv[m_currRow].dwStepID;
					tStepIDInfo.dwStepType = EnumStepType.stCondition;
					tStepIDInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
					m_dataAdv.Insert(m_currRow, tStepIDInfo);
					m_nRowCnt++;
					StepInfoT tStepInfo = new StepInfoT();
					GetStepInfoTFromListItem(ref tStepInfo, tStepIDInfo);
					m_stepTCfg.Insert(m_currRow, tStepInfo);
					bModify = true;
					Adv_SortStepIDAndLineID();
				}
				// In mode 2 the clicked row's step ID becomes the jump target and is shown in the
				// start-step box when it is positive. In any other mode the target is reset to -1.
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
					// The dialogs further down open only when EditSubLabel reports that no inline
					// editor was started for this cell.
					m_bEditing = EditSubLabel(m_currRow, m_currClm, true);
					if (m_currRow >= 0 && m_currRow < listDftStyleStepCfg.Items.Count)
					{
						bCopyCtrlRows(m_currRow);
					}
					if (!m_bEditing)
					{
						// Columns 3 and 4 of a resistance-measure step open the DCR dialog on the
						// step's main row. It starts from the stored parameters only when the DCR
						// bit is enabled, and otherwise from a fresh st_DCRPrm(0). On OK in an
						// editable list, ClearCtrlPrmBit runs, then the DCR bit is set and the new
						// parameters are stored.
						if (EnumStepType.stMeasureRes == m_dataAdv[stepLineNO - 1].dwStepType)
						{
							if (3 == m_currClm || 4 == m_currClm)
							{
								StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
								st_DCRPrm stDCRPrm = new st_DCRPrm(0);
								if (tmStepCfg.IsEnableCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_PARA_DCR))
								{
									stDCRPrm = tmStepCfg.stDCRPrm;
								}
								ConstomVarS addConstomVarS = mainForm.m_AddConstomVarS;
								List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
								DCRConfWindow DCRWindow = new DCRConfWindow(stDCRPrm, mainForm.m_MsgSubPackTAddS, ref addConstomVarS, ref vcParamNameS, mainForm.m_btVarDBCMode, mainForm.m_ParamUnit, m_bReadOnly);
								if (DCRWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
								{
									tmStepCfg.ClearCtrlPrmBit();
									tmStepCfg.SetCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_PARA_DCR, true);
									tmStepCfg.stDCRPrm = DCRWindow.m_stDCRPrm;
								}
							}
						}
						// The pulse dialog follows the DCR pattern. When no pulse parameters are
						// stored, it opens from st_PulsePrm(16) with read-only off. Its result is
						// still stored only when m_bReadOnly is false. The test's description,
						// model and batch bytes are decoded with Encoding.Default for the dialog.
						if (EnumStepType.stPulse == m_dataAdv[stepLineNO - 1].dwStepType && (3 == m_currClm || 4 == m_currClm))
						{
							StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
							st_PulsePrm stPulsePrm = new st_PulsePrm(16);
							bool bPulseReadOnly = false;
							if (tmStepCfg.IsEnableCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_UPPULSE))
							{
								stPulsePrm = tmStepCfg.stPulsePrm;
								bPulseReadOnly = m_bReadOnly;
							}
							ConstomVarS addConstomVarS = mainForm.m_AddConstomVarS;
							List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
							PulseConfWindow PulseWindow = new PulseConfWindow(stPulsePrm, mainForm.m_MsgSubPackTAddS, ref addConstomVarS, ref vcParamNameS, mainForm.m_btVarDBCMode, mainForm.m_ParamUnit, bPulseReadOnly);
							PulseWindow.setTestInfo(Encoding.Default.GetString(m_testInfo.szDesc), Encoding.Default.GetString(m_testInfo.szBatteryModel), Encoding.Default.GetString(m_testInfo.szBatch), m_testInfo.fMaterialQuality, m_testInfo.fSpecCap);
							if (PulseWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
							{
								tmStepCfg.ClearCtrlPrmBit();
								tmStepCfg.SetCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_UPPULSE, true);
								tmStepCfg.stPulsePrm = PulseWindow.m_stPulse;
							}
						}
						// DeepClone copies the stored CV parameters into stCV, so the dialog works
						// on its own copy. The step changes only when OK is pressed in an editable
						// list, and then the result is cloned back.
						if (EnumStepType.stCycVolt == m_dataAdv[stepLineNO - 1].dwStepType && (3 == m_currClm || 4 == m_currClm))
						{
							StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
							st_CVPrm stCV = new st_CVPrm(256);
							bool bCVReadOnly = false;
							if (tmStepCfg.IsEnableCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_FOR_CV))
							{
								tmStepCfg.stCVPrm.DeepClone(ref stCV);
								bCVReadOnly = m_bReadOnly;
							}
							CVConfWindow CVWindow = new CVConfWindow(stCV, mainForm.m_ParamUnit, mainForm.fChlRangeMaxVolt, bCVReadOnly);
							CVWindow.StartPosition = FormStartPosition.CenterParent;
							if (CVWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
							{
								tmStepCfg.ClearCtrlPrmBit();
								tmStepCfg.SetCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_FOR_CV, true);
								CVWindow.m_stCV.DeepClone(ref tmStepCfg.stCVPrm);
							}
						}
						// The simulation file name is decoded from its byte buffer and trailing
						// NULs are trimmed. m_fSIMData is zeroed for nMaxPointCnt points and then
						// refilled from dictSIMDatas. That happens only when the step's CRC is
						// nonzero and present there as a key.
						if (EnumStepType.stSim == m_dataAdv[stepLineNO - 1].dwStepType && 3 == m_currClm)
						{
							StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
							string strFile = Encoding.Default.GetString(tmStepCfg.vcSimFileName);
							strFile = strFile.Trim("\0".ToCharArray());
							int transCounts = 0;
							Array.Clear(m_fSIMData, 0, nMaxPointCnt);
							if (tmStepCfg.dwSIMCRC > 0 && dictSIMDatas.ContainsKey(tmStepCfg.dwSIMCRC))
							{
								transCounts = dictSIMDatas[tmStepCfg.dwSIMCRC].m_nTransCnt;
								Array.Copy(dictSIMDatas[tmStepCfg.dwSIMCRC].m_fSIMData, m_fSIMData, transCounts);
							}
							SIMFile stSIMPro = new SIMFile();
							stSIMPro = tmStepCfg.stSIMFile.CopyClone();
							uint uSIMUnit = tmStepCfg.dwSIMRes0;
							winFormAddSIMLoad SIMLoadForm = new winFormAddSIMLoad(strFile, stSIMPro, ref m_fSIMData, ref transCounts, ref uSIMUnit, mainForm.fChlRangeMaxVolt, mainForm.fChlRangeMaxCurr, m_bReadOnly);
							SIMLoadForm.StartPosition = FormStartPosition.CenterParent;
							if (SIMLoadForm.ShowDialog() == DialogResult.OK && !m_bReadOnly && !m_bReadOnly)
							{
								strFile = SIMLoadForm.m_strFile;
								byte[] bytes = new byte[1];
								// The name is cut to 255 characters to fit the byte buffer. With
								// multibyte encodings the byte count can still exceed 255, so the
								// copy below stops at the buffer's end.
								if (strFile.Length >= 256)
								{
									strFile = strFile.Substring(0, 255);
								}
								// A CRC is computed over the returned points. A dictSIMDatas entry
								// is added only for a nonzero CRC not already present, so steps
								// with equal data share one cached entry.
								uint newCrc = 0u;
								transCounts = SIMLoadForm.m_nTransCnt;
								newCrc = CalcSIM_CRC(ref m_fSIMData, transCounts);
								tmStepCfg.dwSIMCRC = newCrc;
								tmStepCfg.stSIMFile = SIMLoadForm.stSIMPros;
								tmStepCfg.dwSIMRes0 = SIMLoadForm.m_uSIMUnit;
								bytes = Encoding.Default.GetBytes(strFile);
								Array.Clear(tmStepCfg.vcSimFileName, 0, tmStepCfg.vcSimFileName.Length);
								Array.Copy(bytes, tmStepCfg.vcSimFileName, Math.Min(bytes.Length, tmStepCfg.vcSimFileName.Length));
								if (newCrc > 0 && !dictSIMDatas.ContainsKey(newCrc))
								{
									SIMDesSt tmpSIMData = new SIMDesSt();
									tmpSIMData.m_nSIMCRC = newCrc;
									tmpSIMData.m_nTransCnt = transCounts;
									Array.Copy(m_fSIMData, tmpSIMData.m_fSIMData, tmpSIMData.m_nTransCnt);
									dictSIMDatas.Add(newCrc, tmpSIMData);
								}
								// The step keeps the full, possibly cut, path in vcSimFileName,
								// but the cell shows only the last path segment. For example,
								// "C:\data\run.sim" displays as "run.sim".
								string[] strPathParts = strFile.Split(new string[2]
								{
									"\\", "/"
								}, StringSplitOptions.RemoveEmptyEntries);
								int length = strPathParts.Length;
								if (length > 0)
								{
									strFile = strPathParts[length - 1];
								}
								tmStepCfg.btSimMode = 1;
								if (listDftStyleStepCfg.Items[stepLineNO - 1].SubItems.Count > m_currClm)
								{
									listDftStyleStepCfg.Items[stepLineNO - 1].SubItems[m_currClm].Text = strFile;
								}
								else
								{
									listDftStyleStepCfg.Items[stepLineNO - 1].SubItems.Add(strFile);
								}
							}
						}
						// Everything below changes cells or step settings, so it runs only when
						// the list is editable.
						if (!m_bReadOnly)
						{
							// Column 4 opens the variable picker for the clicked row when its
							// modeArg is nonzero and the step is not one of the listed types.
							if (EnumStepType.stChgRes != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stPause != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stPulse != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stRest != m_dataAdv[stepLineNO - 1].dwStepType && 4 == m_currClm && (4 != m_currClm || m_dataAdv[m_currRow].modeArg != 0))
							{
								StepInfoT tmStepCfg = m_stepTCfg[m_currRow];
								winFromSelConstom SysVarWindow = new winFromSelConstom(mainForm.m_MsgSubPackTAddS, mainForm.m_AddConstomVarS, mainForm.m_btVarDBCMode, 1);
								SysVarWindow.StartPosition = FormStartPosition.CenterParent;
								if (SysVarWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly && SysVarWindow.m_bSelSta)
								{
									// For a variable or message pick, the cell shows the chosen
									// name. The control value is then zeroed and marked as
									// variable-typed, with its ID taken from
									// gGetParamNameIDBywinSel. The m_dataAdv entry is read,
									// changed and stored back at the same index.
									if (!SysVarWindow.m_bAuxVar)
									{
										if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeVar)
										{
											ConstomVar constomSel = SysVarWindow.m_ConstomSel;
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
										else if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeMsg)
										{
											MsgSubPackT msgSubPack = SysVarWindow.m_MsgSubPack;
											if (!m_bReadOnly)
											{
												if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(msgSubPack.m_vcchName);
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.Black;
												}
												else
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(msgSubPack.m_vcchName));
												}
											}
										}
										if (!m_bReadOnly && 4 == m_currClm)
										{
											tmStepCfg.dCtlParamValue = 0.0;
											tmStepCfg.boCtlParamValType = true;
											tmStepCfg.dwCtlParam = gGetParamNameIDBywinSel(ref SysVarWindow, ref strVarNameOut);
										}
										ITEM_VALUE_SINGLE tmpItem = m_dataAdv[m_currRow];
										if (m_currClm == 4)
										{
											tmpItem.modeArgValue = 0.0;
											tmpItem.m_bModeArgValueSetVar = true;
										}
										m_dataAdv[m_currRow] = tmpItem;
									}
									else
									{
										// An auxiliary pick writes the auxiliary name into the
										// cell, and column 4 then opens the value editor on that
										// subitem.
										listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = SysVarWindow.strAuxName;
										ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
										if (m_currClm == 4)
										{
											editStepParamValueItem(subItem, m_clkTxtBackColor);
										}
									}
								}
							}
							// Column 7 uses the same picker for the first end condition when the
							// row's endCond is nonzero. gGetParamNameIDBywinSel is called once for
							// m_stepTCfg and once for m_dataAdv.
							if (EnumStepType.stChgRes != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stPause != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stPulse != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType && 7 == m_currClm && (7 != m_currClm || m_dataAdv[m_currRow].endCond != 0))
							{
								StepInfoT tmStepCfg = m_stepTCfg[m_currRow];
								winFromSelConstom SysVarWindow = new winFromSelConstom(mainForm.m_MsgSubPackTAddS, mainForm.m_AddConstomVarS, mainForm.m_btVarDBCMode, 1);
								SysVarWindow.StartPosition = FormStartPosition.CenterParent;
								if (SysVarWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly && SysVarWindow.m_bSelSta)
								{
									if (!SysVarWindow.m_bAuxVar)
									{
										if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeVar)
										{
											ConstomVar constomSel = SysVarWindow.m_ConstomSel;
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
										else if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeMsg)
										{
											MsgSubPackT msgSubPack = SysVarWindow.m_MsgSubPack;
											if (!m_bReadOnly)
											{
												if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(msgSubPack.m_vcchName);
													listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.Black;
												}
												else
												{
													listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(msgSubPack.m_vcchName));
												}
											}
										}
										if (!m_bReadOnly && 7 == m_currClm)
										{
											tmStepCfg.m_vcStopParamS.m_vcStopCondParam[(int)ENUM_WORK_END.ENUM_WORK_END1].endCondValue = 0.0;
											tmStepCfg.m_vcStopParamS.m_vcStopCondParam[(int)ENUM_WORK_END.ENUM_WORK_END1].m_bEndCondValueType = true;
											tmStepCfg.m_vcStopParamS.m_vcStopCondParam[(int)ENUM_WORK_END.ENUM_WORK_END1].endCondValID = gGetParamNameIDBywinSel(ref SysVarWindow, ref strVarNameOut);
										}
										ITEM_VALUE_SINGLE tmpItem = m_dataAdv[m_currRow];
										if (m_currClm == 7)
										{
											tmpItem.endCondValue = 0.0;
											tmpItem.m_bEndCondValueSetVar = true;
											tmpItem.endCondValVarID = gGetParamNameIDBywinSel(ref SysVarWindow, ref strVarNameOut);
										}
										m_dataAdv[m_currRow] = tmpItem;
									}
									else
									{
										listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = SysVarWindow.strAuxName;
										ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
										if (m_currClm == 7)
										{
											editStopCondValueItem(subItem, m_clkTxtBackColor);
										}
									}
								}
							}
							// Column 5 opens the stop-condition editor only when the row's endCond
							// is eUnit_OtherVar. The item is indexed by lineID, the row that was
							// hit.
							if (EnumStepType.stChgRes != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stPause != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stPulse != m_dataAdv[stepLineNO - 1].dwStepType && EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType && 5 == m_currClm && (5 != m_currClm || EnumUnitType.eUnit_OtherVar == m_dataAdv[m_currRow].endCond))
							{
								editStopCondItem(listDftStyleStepCfg.Items[lineID].SubItems[m_currClm], m_clkTxtBackColor);
							}
							// The update-variable column is edited through cbxUpdateVar, whose
							// items pair by index with the IDs in listUpdateVarID. Both lists are
							// rebuilt on each open, starting with six fixed entries.
							if ((EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType && (m_dataAdv[m_currRow].endCond != 0 || m_dataAdv[m_currRow].modeArg != 0) && NEW_COL_SET_VALUE == m_currClm) || (EnumStepType.stCondition != m_dataAdv[m_currRow].dwStepType && EnumStepType.stConditionAdd != m_dataAdv[m_currRow].dwStepType && NEW_COL_INIT_STEP == m_currClm))
							{
								// Blank subitems are added until column m_currClm exists, so the
								// indexing below is in range.
								while (listDftStyleStepCfg.Items[m_currRow].SubItems.Count <= m_currClm)
								{
									listDftStyleStepCfg.Items[m_currRow].SubItems.Add("");
								}
								ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[lineID].SubItems[m_currClm];
								List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
								ConstomVarS addConstomVarS = mainForm.m_AddConstomVarS;
								uint varID = 0u;
								cbxUpdateVar.Items.Clear();
								listUpdateVarID.Clear();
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
								// Only custom variables updated at call time with a non-empty
								// expression are offered. A variable shows as "name = expression",
								// and a function shows its name only. Each one is appended to
								// vcParamNameS, and its ID is the list count before the add: with
								// 40 entries the first gets 40 and the next 41. Because
								// List<ParamName> is a reference type, these entries go into
								// mainForm.m_vcParamNameS itself.
								for (int nVarIndex = 0; nVarIndex < addConstomVarS.m_vcConstomVar.Count(); nVarIndex++)
								{
									if (addConstomVarS.m_vcConstomVar[nVarIndex].m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Call)
									{
										string strVarName = new string(addConstomVarS.m_vcConstomVar[nVarIndex].m_vcchName);
										string strVarExpStr = new string(addConstomVarS.m_vcConstomVar[nVarIndex].m_vcchExpStr);
										if (!(strVarExpStr == ""))
										{
											string strItem = "";
											if (addConstomVarS.m_vcConstomVar[nVarIndex].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
											{
												strItem = strVarName + " = " + strVarExpStr;
											}
											else if (addConstomVarS.m_vcConstomVar[nVarIndex].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
											{
												strItem = strVarName;
											}
											cbxUpdateVar.Items.Add(strItem);
											varID = (uint)vcParamNameS.Count();
											ParamName paramName = new ParamName();
											paramName.strName = strVarName;
											paramName.nType = 1;
											vcParamNameS.Add(paramName);
											listUpdateVarID.Add(varID);
										}
									}
								}
								// Records which row the update-variable editor is bound to before
								// it opens.
								m_btCtrlBindRow = lineID;
								editUpdateVarItem(subItem);
							}
							if (EnumStepType.stCondition != m_dataAdv[m_currRow].dwStepType && EnumStepType.stConditionAdd != m_dataAdv[m_currRow].dwStepType && NEW_COL_REC_PARAM == m_currClm)
							{
								// The record-parameter dialog receives the whole m_stepTCfg list
								// and the row index rather than a single step.
								winFormRecordParam recordParamForm = new winFormRecordParam(m_stepTCfg, mainForm.m_ParamUnit, m_currRow);
								recordParamForm.StartPosition = FormStartPosition.CenterParent;
								recordParamForm.ShowDialog();
							}
							if (EnumStepType.stCondition != m_dataAdv[m_currRow].dwStepType && EnumStepType.stConditionAdd != m_dataAdv[m_currRow].dwStepType && NEW_COL_PRT_AUXVOLTUP == m_currClm)
							{
								winFormPrtParam prtParamForm = new winFormPrtParam(m_stepTCfg, mainForm.m_ParamUnit, m_defPrmPrt, mainForm.m_bReadOnly, m_currRow);
								prtParamForm.StartPosition = FormStartPosition.CenterParent;
								prtParamForm.ShowDialog();
							}
						}
					}
				}
				// The list is fully redrawn when rows changed in an editable list, or in any case
				// when m_bCtrl is false.
				if ((bModify && !m_bReadOnly) || !m_bCtrl)
				{
					listDftStyleStepTCfg_DrawAllItems();
				}
			}
			// The previous row's cells go back to the default background when another row is
			// clicked, unless m_bCtrl is set in an editable list.
			if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < listDftStyleStepCfg.Items.Count && (!m_bCtrl || m_bReadOnly))
			{
				for (i = 0; i < listDftStyleStepCfg.Items[m_lastRow].SubItems.Count; i++)
				{
					listDftStyleStepCfg.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
				}
			}
			// Recording the row here lets the next click clear this row's highlight. Setting
			// m_bInitStep lets the handler run again.
			m_lastRow = m_currRow;
			m_bInitStep = true;
		}

		/// <summary>
		/// Subtracts the epoch, converted to local time, from local now, giving milliseconds since
		/// the Unix epoch in UTC as long as the local offset then and now match. The cast drops
		/// fractional milliseconds.
		/// </summary>
		public ulong GetCurrentTimeUnix()
		{
			return (ulong)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalMilliseconds;
		}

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
			setStepTPos(SearchStepLineNo(1));
			m_lastRow = m_currRow;
		}
	}
}
