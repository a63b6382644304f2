/*
 * Checks the protection settings held in the form's m_ProfProtectParam one section at a time, in a
 * fixed order: the CV speed arrays, CC current protect limits, CC voltage bias arrays, voltage
 * protect limits, current bias arrays, the two rise error counts and the DCV descend arrays. Each
 * section has an enable flag. Enabled values must be positive. Disabled slots and disabled scalar
 * sections are reset to zero in place, so the method both checks and rewrites the shared parameter
 * object. Array sections come in three numbered slots: slot 2 needs slot 1 enabled, slot 3 needs
 * slots 1 and 2, and each enabled slot needs every element above zero with element 0 strictly
 * below element 1. The first problem found is shown in a MessageBox built from multLangMng strings
 * and ends the check with false, so later sections are neither checked nor zeroed.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public partial class winFormProtectParam : Form
	{
		/// <summary>
		/// Returns false as soon as one enabled section fails, after the message has already been
		/// shown, so a caller only has to stop on false. Zeroing done by sections checked before
		/// the failure stays in m_ProfProtectParam even when false is returned.
		/// </summary>
		private bool bCheckProfPrtParamValid()
		{
			// Scratch flag reused by most of the positivity loops. Each slot sets it back to true
			// before its loop, and any false is returned at once, so a failure can never carry
			// over from one slot into the next.
			bool result = true;
			// When this outer flag is off, none of the CV speed arrays in either set are checked
			// or zeroed; they keep their current contents.
			if (m_ProfProtectParam.bTelletia_CVSpeedSetting)
			{
				// True selects the dTelletia_CVVoltSpeedSetting arrays and false selects the
				// dTelletia_CVCapSpeedSetting arrays. Only the chosen set is checked or zeroed; the
				// other set keeps whatever it holds.
				if (m_ProfProtectParam.bTelletia_CVSpeedCapOrVolt)
				{
					// Slot 1 has no earlier slot to depend on. When enabled, all five values must
					// be above zero, then value 0 must be strictly below value 1; values 2 to 4
					// are checked only for sign. Example: {2.0, 3.5, 1, 1, 1} passes, while {3.5,
					// 3.5, 1, 1, 1} fails the order check because 3.5 >= 3.5.
					if (m_ProfProtectParam.bCVVSpeedSetting1)
					{
						result = true;
						// Stops at the first element that is zero or negative. The message names
						// only the slot number, not which element failed.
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
						// Runs only after every element is known to be positive. The message
						// prints element 1 after the VoltUpper text and element 0 after the
						// VoltLower text, joined by the ShoudldGre text.
						if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[0] >= m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						// A disabled slot is cleared to five zeros, so values typed earlier do not
						// stay in m_ProfProtectParam while the slot is off.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVVSpeedSetting2)
					{
						result = true;
						// Slot 2 may only be enabled on top of slot 1. Slot 1 was handled first,
						// so if it is disabled its array has already been zeroed by the time this
						// fails. The message is the same one a bad slot 1 value produces.
						if (!m_ProfProtectParam.bCVVSpeedSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						// Same all-positive test as slot 1, over the five slot 2 values.
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[i] <= 0.0)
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
						// Same strict ordering as slot 1: value 0 must stay below value 1, so
						// equal values fail.
						if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[0] >= m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "2: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[0].ToString());
							return false;
						}
					}
					else
					{
						// Disabled slot 2 is cleared whether or not slot 1 is enabled, so only
						// slot 1 survives when slot 2 is off.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVVSpeedSetting3)
					{
						result = true;
						// Slot 3 needs both earlier slots. Slot 1 is tested before slot 2, so with
						// both disabled only the slot 1 message appears.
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
						// Slot 3 values are checked only after both chaining checks pass, so a
						// slot 3 with bad values but a missing slot 2 reports the slot 2 message.
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[i] <= 0.0)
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
						// Disabled slot 3 is cleared to five zeros, like the other disabled slots.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[i] = 0.0;
						}
					}
				}
				else
				{
					// The CVCap set follows the same three-slot chaining and value rules. Its
					// order message uses the CapUpperLim and CapLowerLim texts, while the label
					// stays ChgVoltSpeed as in the voltage set.
					if (m_ProfProtectParam.bCVCapSpeedSetting1)
					{
						// Uses a local flag instead of result, with the same effect, because a
						// failure returns before result is read again.
						bool bAllPositive = true;
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[i] <= 0.0)
							{
								bAllPositive = false;
								break;
							}
						}
						if (!bAllPositive)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						// Value 0 must be strictly below value 1. Example: {1.0, 0.8, 1, 1, 1}
						// fails and shows 0.8 as the upper value and 1.0 as the lower one.
						if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[0] >= m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVCapSpeedSetting2)
					{
						result = true;
						// Slot 2 needs slot 1 enabled. A disabled slot 1 has already been zeroed
						// by the branch above when this returns.
						if (!m_ProfProtectParam.bCVCapSpeedSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[i] <= 0.0)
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
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bCVCapSpeedSetting3)
					{
						result = true;
						// Slot 1 is tested before slot 2, so the lowest missing slot is the one
						// reported.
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
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[i] <= 0.0)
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
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[i] = 0.0;
						}
					}
				}
			}
			// Current protect needs at least one of its two limits above zero and fails only when
			// both are zero or negative. Example: Abs 0 with PerCentage 10 passes, and Abs 0 with
			// PerCentage 0 fails. A negative value in one limit is accepted when the other is
			// positive.
			if (m_ProfProtectParam.bTelletia_CCPrtCurProtect)
			{
				if (m_ProfProtectParam.dTelletia_CCPrtCurAbs <= 0.0 && m_ProfProtectParam.dTelletia_CCPrtCurPerCentage <= 0.0)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrPro) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
					return false;
				}
			}
			else
			{
				// Disabled current protect clears both limits.
				m_ProfProtectParam.dTelletia_CCPrtCurAbs = 0.0;
				m_ProfProtectParam.dTelletia_CCPrtCurPerCentage = 0.0;
			}
			// CC voltage bias slots hold three-element arrays and follow the same chaining and
			// value rules as the speed slots. When this outer flag is off, all three arrays are
			// left unchanged.
			if (m_ProfProtectParam.bTelletia_CCVolBiasSetting)
			{
				if (m_ProfProtectParam.bCCVBiasSetting1)
				{
					result = true;
					// All three values must be above zero; the first bad one ends the loop.
					for (int i = 0; i < 3; i++)
					{
						if (m_ProfProtectParam.dTelletia_CCVolBiasSetting1[i] <= 0.0)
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
					// Only values 0 and 1 are compared, strictly; value 2 only has to be positive.
					// Example: {0.1, 0.5, 2} passes and {0.5, 0.1, 2} fails. The message reuses
					// the CapUpperLim and CapLowerLim texts with the VoltFlucDevi label.
					if (m_ProfProtectParam.dTelletia_CCVolBiasSetting1[0] >= m_ProfProtectParam.dTelletia_CCVolBiasSetting1[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_CCVolBiasSetting1[0].ToString());
						return false;
					}
				}
				else
				{
					// A disabled slot 1 is cleared to three zeros before slots 2 and 3 are looked
					// at.
					for (int i = 0; i < 3; i++)
					{
						m_ProfProtectParam.dTelletia_CCVolBiasSetting1[i] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCCVBiasSetting2)
				{
					result = true;
					// Slot 2 needs slot 1, reported with the same message as a bad slot 1 value.
					if (!m_ProfProtectParam.bCCVBiasSetting1)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					for (int i = 0; i < 3; i++)
					{
						if (m_ProfProtectParam.dTelletia_CCVolBiasSetting2[i] <= 0.0)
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
					// Disabled slot 2 is cleared to three zeros.
					for (int i = 0; i < 3; i++)
					{
						m_ProfProtectParam.dTelletia_CCVolBiasSetting2[i] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCCVBiasSetting3)
				{
					result = true;
					// Slot 3 needs slots 1 and 2, and slot 1 is tested first.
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
					for (int i = 0; i < 3; i++)
					{
						if (m_ProfProtectParam.dTelletia_CCVolBiasSetting3[i] <= 0.0)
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
					// Disabled slot 3 is cleared to three zeros.
					for (int i = 0; i < 3; i++)
					{
						m_ProfProtectParam.dTelletia_CCVolBiasSetting3[i] = 0.0;
					}
				}
			}
			// Same either-limit rule as current protect. Example: Abs 4.2 with PerCentage 0
			// passes, and both at 0 fails with the VoltPro message.
			if (m_ProfProtectParam.bTelletia_PrtVolProtect)
			{
				if (m_ProfProtectParam.dTelletia_PrtVolAbs <= 0.0 && m_ProfProtectParam.dTelletia_PrtVolPerCentage <= 0.0)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltPro) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
					return false;
				}
			}
			else
			{
				// Disabled voltage protect clears both limits.
				m_ProfProtectParam.dTelletia_PrtVolAbs = 0.0;
				m_ProfProtectParam.dTelletia_PrtVolPerCentage = 0.0;
			}
			// Current bias slots hold three-element arrays with the same chaining and value rules
			// as the voltage bias slots. With this outer flag off, the PrtCurrBias arrays are not
			// touched.
			if (m_ProfProtectParam.bTelletia_CurBiasSetting)
			{
				if (m_ProfProtectParam.bCurBiasSetting1)
				{
					result = true;
					// All three values must be above zero.
					for (int i = 0; i < 3; i++)
					{
						if (m_ProfProtectParam.dTelletia_PrtCurrBias1[i] <= 0.0)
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
					// Strict order between values 0 and 1. Example: {0.2, 0.2, 1} fails because
					// 0.2 >= 0.2. The message uses the CurrFlucDevi label with the Cap limit
					// texts.
					if (m_ProfProtectParam.dTelletia_PrtCurrBias1[0] >= m_ProfProtectParam.dTelletia_PrtCurrBias1[1])
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_PrtCurrBias1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_PrtCurrBias1[0].ToString());
						return false;
					}
				}
				else
				{
					// A disabled slot 1 is cleared to three zeros.
					for (int i = 0; i < 3; i++)
					{
						m_ProfProtectParam.dTelletia_PrtCurrBias1[i] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCurBiasSetting2)
				{
					result = true;
					// Slot 2 needs slot 1 enabled.
					if (!m_ProfProtectParam.bCurBiasSetting1)
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
						return false;
					}
					for (int i = 0; i < 3; i++)
					{
						if (m_ProfProtectParam.dTelletia_PrtCurrBias2[i] <= 0.0)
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
					// Disabled slot 2 is cleared to three zeros.
					for (int i = 0; i < 3; i++)
					{
						m_ProfProtectParam.dTelletia_PrtCurrBias2[i] = 0.0;
					}
				}
				if (m_ProfProtectParam.bCurBiasSetting3)
				{
					result = true;
					// Slot 3 needs slot 1, then slot 2, checked in that order.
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
					for (int i = 0; i < 3; i++)
					{
						if (m_ProfProtectParam.dTelletia_PrtCurrBias3[i] <= 0.0)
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
					// Disabled slot 3 is cleared to three zeros.
					for (int i = 0; i < 3; i++)
					{
						m_ProfProtectParam.dTelletia_PrtCurrBias3[i] = 0.0;
					}
				}
			}
			if (m_ProfProtectParam.bTelletia_CurrRiseErrorCount)
			{
				// An enabled count must be above 0 and at most 5: 0 fails the first test, 6 fails
				// the second, and 3 passes. The message joins both the NotLessEqualZero and
				// NotMoreThanFive texts, whichever bound was broken.
				if (m_ProfProtectParam.dwTelletia_CurrRiseErrorCount <= 0 || m_ProfProtectParam.dwTelletia_CurrRiseErrorCount > 5)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
					return false;
				}
			}
			else
			{
				// A disabled count is reset to 0. That value is outside the accepted range, so
				// turning the flag back on without entering a count makes the check fail.
				m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = 0u;
			}
			if (m_ProfProtectParam.bTelletia_VoltRiseErrorCount)
			{
				// Same 1 to 5 rule as the current rise count, reported with the VoltRiseNum label.
				if (m_ProfProtectParam.dwTelletia_VoltRiseErrorCount <= 0 || m_ProfProtectParam.dwTelletia_VoltRiseErrorCount > 5)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
					return false;
				}
			}
			else
			{
				// A disabled count is reset to 0, so it must be set again before re-enabling the
				// flag.
				m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = 0u;
			}
			// When this outer flag is off, none of the descend arrays in either set are checked or
			// zeroed.
			if (m_ProfProtectParam.bTelletia_DCVDescendSetting)
			{
				// True selects the dTelletia_DCVVoltDescendSetting arrays and false selects the
				// dTelletia_DCVCapDescendSetting arrays. This mirrors the charge speed block, with the
				// same five-element arrays and the same slot chaining.
				if (m_ProfProtectParam.bTelletia_DCVDescendCapOrVolt)
				{
					// Every slot in both descend sets is reported under the DCCDecSpeed label.
					if (m_ProfProtectParam.bDCVVDescendSetting1)
					{
						result = true;
						// All five slot 1 values must be above zero before the order check runs.
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[i] <= 0.0)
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
						// Value 0 must be strictly below value 1; the VoltUpper and VoltLower
						// texts show values 1 and 0 in that order.
						if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[0] >= m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						// A disabled slot 1 is cleared to five zeros before slot 2 is checked.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVVDescendSetting2)
					{
						result = true;
						// Slot 2 needs slot 1. By this point a disabled slot 1 has already been
						// zeroed.
						if (!m_ProfProtectParam.bDCVVDescendSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[i] <= 0.0)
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
						// Disabled slot 2 is cleared to five zeros.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVVDescendSetting3)
					{
						result = true;
						// Slot 3 needs slots 1 and 2, tested in that order, so the lowest missing
						// slot is reported.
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
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[i] <= 0.0)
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
						// Disabled slot 3 is cleared to five zeros.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[i] = 0.0;
						}
					}
				}
				else
				{
					// The DCVCap set uses the same slot rules, with the Cap limit texts in its
					// order message.
					if (m_ProfProtectParam.bDCVCapDescendSetting1)
					{
						// Local flag used in place of result, with the same effect, since a
						// failure returns at once.
						bool bAllPositive = true;
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[i] <= 0.0)
							{
								bAllPositive = false;
								break;
							}
						}
						if (!bAllPositive)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						// Strict order between values 0 and 1. Example: {5, 2, 1, 1, 1} fails
						// because 5 >= 2.
						if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[0] >= m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[1])
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapUpperLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[1].ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CapLowerLim) + m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[0].ToString());
							return false;
						}
					}
					else
					{
						// A disabled slot 1 is cleared to five zeros.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVCapDescendSetting2)
					{
						result = true;
						// Slot 2 needs slot 1 enabled.
						if (!m_ProfProtectParam.bDCVCapDescendSetting1)
						{
							MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed) + "1: " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
							return false;
						}
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[i] <= 0.0)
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
						// Disabled slot 2 is cleared to five zeros.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[i] = 0.0;
						}
					}
					if (m_ProfProtectParam.bDCVCapDescendSetting3)
					{
						result = true;
						// Slot 3 needs slots 1 and 2, with slot 1 checked first.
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
						for (int i = 0; i < 5; i++)
						{
							if (m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[i] <= 0.0)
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
						// Disabled slot 3 is cleared to five zeros.
						for (int i = 0; i < 5; i++)
						{
							m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[i] = 0.0;
						}
					}
				}
			}
			// Every path that sets result to false returns before reaching this line. Getting here
			// therefore means every enabled section passed, and true is returned.
			return result;
		}
	}
}
