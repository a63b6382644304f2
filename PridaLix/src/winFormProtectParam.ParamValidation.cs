using System.Windows.Forms;

namespace PridaLix
{
	public partial class winFormProtectParam : Form
	{
		/// <summary>
		/// Validates m_ProfProtectParam in place and shows a localized message box for the first
		/// rule that fails, then returns false. The checks run in a fixed order: charge rise speed,
		/// current protection, voltage fluctuation, voltage protection, current fluctuation, rise
		/// error counts, then discharge descent speed. Only the first problem is reported. Each
		/// disabled slot or limit is zeroed as its section is reached. When a later section fails,
		/// the sections before it have already been zeroed, so the object is partly changed even on
		/// a false return.
		/// </summary>
		private bool bCheckProfPrtParamValid()
		{
			bool result = true;
			// When this master flag is off, the whole speed block is skipped, so neither array set
			// is checked or zeroed.
			if (m_ProfProtectParam.bTelletia_CVSpeedSetting)
			{
				// True selects the dTelletia_CVVoltSpeedSetting arrays and false selects the
				// dTelletia_CVCapSpeedSetting arrays. Only the chosen set is checked or zeroed; the
				// other set keeps whatever it holds.
				if (m_ProfProtectParam.bTelletia_CVSpeedCapOrVolt)
				{
					if (m_ProfProtectParam.bCVVSpeedSetting1)
					{
						result = true;
						// All five elements of an enabled slot must be greater than zero. The loop
						// stops at the first bad element, since one is enough to reject the slot.
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[i] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						// Element 0 must be strictly below element 1, so equal values fail too.
						// For example, {2.5, 3.0, ...} passes, while {3.0, 3.0, ...} and {3.2,
						// 3.0, ...} are rejected. The message prints element 1 as the upper bound
						// before element 0 as the lower one. The other three elements only have to
						// be positive.
						if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[0] >= m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						// A disabled slot is zeroed so that stale values cannot reach the saved
						// profile. This happens even if a later slot then fails.
						for (int j = 0; j < 5; j++)
						{
							m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[j] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVVSpeedSetting2)
					{
						result = true;
						// Slot 2 is accepted only when slot 1 is enabled as well, so the slots
						// must be filled in order. The message reuses the slot 1 "not less or
						// equal to zero" text rather than a text about the dependency, so the user
						// is sent back to slot 1.
						if (!m_ProfProtectParam.bCVVSpeedSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int k = 0; k < 5; k++)
						{
							if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[k] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[0] >= m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[0].ToString());
							return false;
						}
					}
					else
					{
						for (int l = 0; l < 5; l++)
						{
							m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[l] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVVSpeedSetting3)
					{
						result = true;
						// Slot 3 depends on both slot 1 and slot 2. Slot 1 is tested first, so
						// when both are off the user sees the slot 1 message only.
						if (!m_ProfProtectParam.bCVVSpeedSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (!m_ProfProtectParam.bCVVSpeedSetting2)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int m = 0; m < 5; m++)
						{
							if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[m] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[0] >= m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[0].ToString());
							return false;
						}
					}
					else
					{
						for (int n = 0; n < 5; n++)
						{
							m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[n] = 0.0;
						}
					}
				}
				else
				{
					if (m_ProfProtectParam.bCVCapSpeedSetting1)
					{
						// This branch keeps its own flag, so result is untouched by the capacity
						// slot 1 check. Slots 2 and 3 below reset result to true before they use
						// it.
						bool flag = true;
						for (int num = 0; num < 5; num++)
						{
							if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[num] <= 0.0)
							{
								flag = false;
								break;
							}
						}
						if (!flag)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						// This uses the same strict element 0 < element 1 rule as the voltage
						// arrays. The message is built from the capacity upper and lower limit
						// texts instead.
						if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[0] >= m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num2 = 0; num2 < 5; num2++)
						{
							m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[num2] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVCapSpeedSetting2)
					{
						result = true;
						if (!m_ProfProtectParam.bCVCapSpeedSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int num3 = 0; num3 < 5; num3++)
						{
							if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[num3] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[0] >= m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num4 = 0; num4 < 5; num4++)
						{
							m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[num4] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVCapSpeedSetting3)
					{
						result = true;
						if (!m_ProfProtectParam.bCVCapSpeedSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (!m_ProfProtectParam.bCVCapSpeedSetting2)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int num5 = 0; num5 < 5; num5++)
						{
							if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[num5] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[0] >= m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num6 = 0; num6 < 5; num6++)
						{
							m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[num6] = 0.0;
						}
					}
				}
			}
			if (m_ProfProtectParam.bTelletia_CCPrtCurProtect)
			{
				// The limit is rejected only when both the absolute value and the percentage are
				// zero or below. A single positive value is enough, and both may be set.
				if (m_ProfProtectParam.dTelletia_CCPrtCurAbs <= 0.0 && m_ProfProtectParam.dTelletia_CCPrtCurPerCentage <= 0.0)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrPro) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
					return false;
				}
			}
			else
			{
				// Both values are cleared when current protection is off, so a profile with the
				// flag off never carries a current limit.
				m_ProfProtectParam.dTelletia_CCPrtCurAbs = 0.0;
				m_ProfProtectParam.dTelletia_CCPrtCurPerCentage = 0.0;
			}
			// The fluctuation band arrays have three elements, not five. With the master flag off
			// they are left as they are, unlike the current and voltage limits, which are zeroed.
			if (m_ProfProtectParam.bTelletia_CCVolBiasSetting)
			{
				if (m_ProfProtectParam.bCCVBiasSetting1)
				{
					result = true;
					// All three band values must be positive; after that, element 0 must be
					// strictly below element 1.
					for (int num7 = 0; num7 < 3; num7++)
					{
						if (m_ProfProtectParam.dTelletia_CCVolBiasSetting1[num7] <= 0.0)
						{
							result = false;
							break;
						}
					}
					if (!result)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					// This is the same ordering rule: {0.1, 0.2, 0.3} passes, while {0.2, 0.2,
					// 0.3} fails.
					if (m_ProfProtectParam.dTelletia_CCVolBiasSetting1[0] >= m_ProfProtectParam.dTelletia_CCVolBiasSetting1[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting1[0].ToString());
						return false;
					}
				}
				else
				{
					for (int num8 = 0; num8 < 3; num8++)
					{
						m_ProfProtectParam.dTelletia_CCVolBiasSetting1[num8] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCCVBiasSetting2)
				{
					result = true;
					// Band slots follow the same chain: slot 2 needs slot 1, and slot 3 needs
					// slots 1 and 2.
					if (!m_ProfProtectParam.bCCVBiasSetting1)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					for (int num9 = 0; num9 < 3; num9++)
					{
						if (m_ProfProtectParam.dTelletia_CCVolBiasSetting2[num9] <= 0.0)
						{
							result = false;
							break;
						}
					}
					if (!result)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					if (m_ProfProtectParam.dTelletia_CCVolBiasSetting2[0] >= m_ProfProtectParam.dTelletia_CCVolBiasSetting2[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting2[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting2[0].ToString());
						return false;
					}
				}
				else
				{
					for (int num10 = 0; num10 < 3; num10++)
					{
						m_ProfProtectParam.dTelletia_CCVolBiasSetting2[num10] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCCVBiasSetting3)
				{
					result = true;
					if (!m_ProfProtectParam.bCCVBiasSetting1)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					if (!m_ProfProtectParam.bCCVBiasSetting2)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					for (int num11 = 0; num11 < 3; num11++)
					{
						if (m_ProfProtectParam.dTelletia_CCVolBiasSetting3[num11] <= 0.0)
						{
							result = false;
							break;
						}
					}
					if (!result)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					if (m_ProfProtectParam.dTelletia_CCVolBiasSetting3[0] >= m_ProfProtectParam.dTelletia_CCVolBiasSetting3[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting3[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting3[0].ToString());
						return false;
					}
				}
				else
				{
					for (int num12 = 0; num12 < 3; num12++)
					{
						m_ProfProtectParam.dTelletia_CCVolBiasSetting3[num12] = 0.0;
					}
				}
			}
			if (m_ProfProtectParam.bTelletia_PrtVolProtect)
			{
				// This uses the same either-or rule as the current limit: one positive value out
				// of absolute and percentage is enough.
				if (m_ProfProtectParam.dTelletia_PrtVolAbs <= 0.0 && m_ProfProtectParam.dTelletia_PrtVolPerCentage <= 0.0)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltPro) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
					return false;
				}
			}
			else
			{
				// With voltage protection off, both values are reset to zero.
				m_ProfProtectParam.dTelletia_PrtVolAbs = 0.0;
				m_ProfProtectParam.dTelletia_PrtVolPerCentage = 0.0;
			}
			// This has the same layout as the voltage fluctuation block: three-element arrays,
			// chained slots, and no zeroing when the master flag is off.
			if (m_ProfProtectParam.bTelletia_CurBiasSetting)
			{
				if (m_ProfProtectParam.bCurBiasSetting1)
				{
					result = true;
					for (int num13 = 0; num13 < 3; num13++)
					{
						if (m_ProfProtectParam.dTelletia_PrtCurrBias1[num13] <= 0.0)
						{
							result = false;
							break;
						}
					}
					if (!result)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					// Element 0 must be below element 1. The message shows element 1 first.
					if (m_ProfProtectParam.dTelletia_PrtCurrBias1[0] >= m_ProfProtectParam.dTelletia_PrtCurrBias1[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_PrtCurrBias1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_PrtCurrBias1[0].ToString());
						return false;
					}
				}
				else
				{
					for (int num14 = 0; num14 < 3; num14++)
					{
						m_ProfProtectParam.dTelletia_PrtCurrBias1[num14] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCurBiasSetting2)
				{
					result = true;
					if (!m_ProfProtectParam.bCurBiasSetting1)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					for (int num15 = 0; num15 < 3; num15++)
					{
						if (m_ProfProtectParam.dTelletia_PrtCurrBias2[num15] <= 0.0)
						{
							result = false;
							break;
						}
					}
					if (!result)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					if (m_ProfProtectParam.dTelletia_PrtCurrBias2[0] >= m_ProfProtectParam.dTelletia_PrtCurrBias2[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_PrtCurrBias2[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_PrtCurrBias2[0].ToString());
						return false;
					}
				}
				else
				{
					for (int num16 = 0; num16 < 3; num16++)
					{
						m_ProfProtectParam.dTelletia_PrtCurrBias2[num16] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCurBiasSetting3)
				{
					result = true;
					if (!m_ProfProtectParam.bCurBiasSetting1)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					if (!m_ProfProtectParam.bCurBiasSetting2)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					for (int num17 = 0; num17 < 3; num17++)
					{
						if (m_ProfProtectParam.dTelletia_PrtCurrBias3[num17] <= 0.0)
						{
							result = false;
							break;
						}
					}
					if (!result)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					if (m_ProfProtectParam.dTelletia_PrtCurrBias3[0] >= m_ProfProtectParam.dTelletia_PrtCurrBias3[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_PrtCurrBias3[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_PrtCurrBias3[0].ToString());
						return false;
					}
				}
				else
				{
					for (int num18 = 0; num18 < 3; num18++)
					{
						m_ProfProtectParam.dTelletia_PrtCurrBias3[num18] = 0.0;
					}
				}
			}
			if (m_ProfProtectParam.bTelletia_CurrRiseErrorCount)
			{
				// The count is unsigned, as the 0u reset below shows, so "<= 0" only catches zero.
				// The accepted range is 1 to 5 inclusive. For example, 0 and 6 are rejected, while
				// 1 and 5 pass.
				if (m_ProfProtectParam.dwTelletia_CurrRiseErrorCount <= 0 || m_ProfProtectParam.dwTelletia_CurrRiseErrorCount > 5)
				{
					// A single message joins the "not zero" and "not more than five" texts, so it
					// covers both ends of the range.
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
					return false;
				}
			}
			else
			{
				// With the flag off, the count is cleared to zero, which falls outside the
				// accepted range of 1 to 5.
				m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = 0u;
			}
			if (m_ProfProtectParam.bTelletia_VoltRiseErrorCount)
			{
				// This uses the same unsigned 1 to 5 rule as the current rise count.
				if (m_ProfProtectParam.dwTelletia_VoltRiseErrorCount <= 0 || m_ProfProtectParam.dwTelletia_VoltRiseErrorCount > 5)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
					return false;
				}
			}
			else
			{
				// The count is cleared when the voltage rise check is off.
				m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = 0u;
			}
			// With this master flag off, neither descent array set is checked or zeroed.
			if (m_ProfProtectParam.bTelletia_DCVDescendSetting)
			{
				// True selects the dTelletia_DCVVoltDescendSetting arrays and false selects the
				// dTelletia_DCVCapDescendSetting arrays. This mirrors the charge speed block, with the
				// same five-element arrays and the same slot chaining.
				if (m_ProfProtectParam.bTelletia_DCVDescendCapOrVolt)
				{
					if (m_ProfProtectParam.bDCVVDescendSetting1)
					{
						result = true;
						for (int num19 = 0; num19 < 5; num19++)
						{
							if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[num19] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						// Element 0 must be strictly below element 1, as in the charge speed
						// block. For example, {1.0, 1.5, ...} passes, while {1.5, 1.0, ...} fails.
						if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[0] >= m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						// A disabled descent slot is zeroed before the next slot is examined.
						for (int num20 = 0; num20 < 5; num20++)
						{
							m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[num20] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVVDescendSetting2)
					{
						result = true;
						// Descent slot 2 is refused unless slot 1 is enabled, and the slot 1
						// message is shown.
						if (!m_ProfProtectParam.bDCVVDescendSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int num21 = 0; num21 < 5; num21++)
						{
							if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[num21] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[0] >= m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num22 = 0; num22 < 5; num22++)
						{
							m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[num22] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVVDescendSetting3)
					{
						result = true;
						// Descent slot 3 needs slots 1 and 2. Slot 1 is checked first.
						if (!m_ProfProtectParam.bDCVVDescendSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (!m_ProfProtectParam.bDCVVDescendSetting2)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int num23 = 0; num23 < 5; num23++)
						{
							if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[num23] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[0] >= m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num24 = 0; num24 < 5; num24++)
						{
							m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[num24] = 0.0;
						}
					}
				}
				else
				{
					if (m_ProfProtectParam.bDCVCapDescendSetting1)
					{
						// This uses a separate flag like the charge capacity branch, so result is
						// untouched by capacity slot 1.
						bool flag2 = true;
						for (int num25 = 0; num25 < 5; num25++)
						{
							if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[num25] <= 0.0)
							{
								flag2 = false;
								break;
							}
						}
						if (!flag2)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						// Capacity descent slot 1 must have element 0 below element 1. The message
						// is built from the capacity limit texts.
						if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[0] >= m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num26 = 0; num26 < 5; num26++)
						{
							m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[num26] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVCapDescendSetting2)
					{
						result = true;
						// Capacity descent slot 2 needs slot 1 to be enabled.
						if (!m_ProfProtectParam.bDCVCapDescendSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int num27 = 0; num27 < 5; num27++)
						{
							if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[num27] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[0] >= m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num28 = 0; num28 < 5; num28++)
						{
							m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[num28] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVCapDescendSetting3)
					{
						result = true;
						// Capacity descent slot 3 needs slots 1 and 2 to be enabled.
						if (!m_ProfProtectParam.bDCVCapDescendSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (!m_ProfProtectParam.bDCVCapDescendSetting2)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int num29 = 0; num29 < 5; num29++)
						{
							if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[num29] <= 0.0)
							{
								result = false;
								break;
							}
						}
						if (!result)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[0] >= m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "3: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[0].ToString());
							return false;
						}
					}
					else
					{
						for (int num30 = 0; num30 < 5; num30++)
						{
							m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[num30] = 0.0;
						}
					}
				}
			}
			// Every branch that sets result to false also returns at once, so reaching this line
			// means all enabled checks passed and result is true.
			return result;
		}
	}
}
