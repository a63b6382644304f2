/*
 * Turns a step's protection and record settings into the short summary and tooltip strings shown
 * for that step, and sets which parameter panels and buttons can be used for a given step type.
 * The protection summary walks the voltage, current, capacity and energy limits in a fixed order.
 * It formats each one in the unit chosen in mainForm.m_ParamUnit and joins them as "tag:value
 * unit;" pieces. When a limit still holds fDefaultValue and the form is editable, the charge,
 * discharge or rest defaults in m_defPrmPrt are assigned into the step before formatting, so
 * building the text also writes to the step. The record summary and the text box handler are
 * separate paths: the handler writes an edited value back into its list view cell.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
	public partial class ucDefaultStepStyleWindow : UserControl
	{
		#region Step Protection Parameters

		/// <summary>
		/// Returns the protection limits of one step as "VU:..;VL:..;IU:..;IL:..;CU:..;EU:..;",
		/// keeping only the limits that are set and always in that order. An empty string means
		/// nothing applied. A limit is skipped whenever its bo...Type flag is true. The method also
		/// assigns to stepInfo's fields: each shown limit resets its dw field to 0, and in editable
		/// mode an unset limit may be filled from the defaults.
		/// </summary>
		private string GetStepPrtParam( StepInfoT stepInfo)
		{
			string str   = "";
			string strVal = "";
			string strUnit = "";
			// VolUnit, CurUnit, CapUnit and EngUnit hold EnumUnitType values as ints. A value of 0
			// or below falls back to volts, eUnit_Curr, "mAh" or "mWh" respectively.
			ChlParamUnitVal unitVal = mainForm.m_ParamUnit;
			// Explicit upper voltage limit: any value other than the fDefaultValue marker is shown
			// as stored, with no comparison against the defaults.
			if ( false == stepInfo.boPrtVoltUpperType && stepInfo.dPrtVoltUpperValue != fDefaultValue)
			{
				// The dw companion is reset to 0 each time the double value is shown, both here
				// and in every default branch below.
				stepInfo.dwPrtVoltUpper =0;
				// ChangeToString converts the stored value to the chosen unit and
				// EnumUnitTypeToUnitStr supplies the matching suffix, so the number and its label
				// always come from the same EnumUnitType.
				if ( unitVal.VolUnit > 0)
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, ( EnumUnitType)unitVal.VolUnit);
					strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
				}
				else
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
					strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
				}
				strVal = Misc.TrimFloatStr( ref strVal);
				// Pieces end in ";" with no following space, unlike the record summary. The result
				// reads "VU:<value><unit>;" and the next limit's piece is appended directly after
				// it.
				str   += "VU:"+strVal + strUnit + ";";
			}
			else if ( false == stepInfo.boPrtVoltUpperType && stepInfo.dPrtVoltUpperValue == fDefaultValue)
			{
				strVal = "";
				// Unset upper limit: in read-only mode nothing is appended and the step is left
				// unchanged, so showing a locked plan does not fill in defaults.
				if ( false == mainForm.m_bReadOnly)
				{
					// The default set is chosen by step type. Charge steps use m_sCCPrmPrt,
					// discharge steps use m_sDCPrmPrt and rest steps use m_sRestPrmPrt. Any other
					// step type gets no default and no text.
					if ( Misc.IsChgStep( stepInfo.btStepType))
					{
						// A default only counts when its magnitude exceeds fDefPrmVal, so a zero
						// or near-zero default leaves the limit unset and omitted.
						if ( Math.Abs( m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtVoltUpper = 0;
							// The default is stored in the step itself. On a later call the value
							// no longer equals fDefaultValue, so the explicit branch above handles
							// it.
							stepInfo.dPrtVoltUpperValue = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;
							if ( unitVal.VolUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, ( EnumUnitType)unitVal.VolUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "VU:"+strVal + strUnit + ";";
						}
					}
					else if ( Misc.IsDChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtVoltUpper = 0;
							stepInfo.dPrtVoltUpperValue = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;
							if ( unitVal.VolUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, ( EnumUnitType)unitVal.VolUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "VU:"+strVal + strUnit + ";";
						}
					}
					else if ( EnumStepType.stRest == stepInfo.btStepType)
					{
						// Rest steps are matched by exact type only after the charge and discharge
						// checks, and they read the rest default set.
						if ( Math.Abs( m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtVoltUpper = 0;
							stepInfo.dPrtVoltUpperValue = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;
							if ( unitVal.VolUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, ( EnumUnitType)unitVal.VolUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "VU:"+strVal + strUnit + ";";
						}
					}
				}
			}

			// The lower voltage limit follows the same two paths as the upper one, and its "VL:"
			// piece comes after any "VU:" piece.
			if ( false == stepInfo.boPrtVoltLowerType && stepInfo.dPrtVoltLowerValue != fDefaultValue)
			{
				stepInfo.dwPrtVoltLower =0;
				if ( unitVal.VolUnit > 0)
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, ( EnumUnitType)unitVal.VolUnit);
					strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
				}
				else
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
					strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
				}
				strVal = Misc.TrimFloatStr( ref strVal);
				str   += "VL:"+strVal + strUnit + ";";
			}
			else if ( false == stepInfo.boPrtVoltLowerType && stepInfo.dPrtVoltLowerValue == fDefaultValue)
			{
				strVal = "";
				if ( false == mainForm.m_bReadOnly)
				{
					// Lower voltage defaults come from dVoltLower of the same three default sets,
					// with the same fDefPrmVal threshold.
					if ( Misc.IsChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
						{
							stepInfo.dwPrtVoltLower = 0;
							stepInfo.dPrtVoltLowerValue = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;
							if ( unitVal.VolUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, ( EnumUnitType)unitVal.VolUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "VL:"+strVal + strUnit + ";";
						}
					}
					else if ( Misc.IsDChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
						{
							stepInfo.dwPrtVoltLower = 0;
							stepInfo.dPrtVoltLowerValue = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;
							if ( unitVal.VolUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, ( EnumUnitType)unitVal.VolUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "VL:"+strVal + strUnit + ";";
						}
					}
					else if ( EnumStepType.stRest == stepInfo.btStepType)
					{
						if ( Math.Abs( m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
						{
							stepInfo.dwPrtVoltLower = 0;
							stepInfo.dPrtVoltLowerValue = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;
							if ( unitVal.VolUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, ( EnumUnitType)unitVal.VolUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "VL:"+strVal + strUnit + ";";
						}
					}
				}
			}
			// Upper current limit: same rules as voltage, but the unit comes from CurUnit and
			// falls back to eUnit_Curr.
			if ( false == stepInfo.boPrtCurrUpperType && stepInfo.dPrtCurrUpperValue != fDefaultValue)
			{
				stepInfo.dwPrtCurrUpper =0;
				if ( unitVal.CurUnit > 0)
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, ( EnumUnitType)unitVal.CurUnit);
					strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
				}
				else
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
					strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
				}
				strVal = Misc.TrimFloatStr( ref strVal);
				str   += "IU:"+strVal + strUnit + ";";
			}
			else if ( false == stepInfo.boPrtCurrUpperType && stepInfo.dPrtCurrUpperValue == fDefaultValue)
			{
				strVal = "";
				if ( false == mainForm.m_bReadOnly)
				{
					if ( Misc.IsChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtCurrUpper = 0;
							stepInfo.dPrtCurrUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;
							if ( unitVal.CurUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, ( EnumUnitType)unitVal.CurUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "IU:"+strVal + strUnit + ";";
						}
					}
					else if ( Misc.IsDChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtCurrUpper = 0;
							stepInfo.dPrtCurrUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;
							if ( unitVal.CurUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, ( EnumUnitType)unitVal.CurUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "IU:"+strVal + strUnit + ";";
						}
					}
					else if ( EnumStepType.stRest == stepInfo.btStepType)
					{
						if ( Math.Abs( m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtCurrUpper = 0;
							stepInfo.dPrtCurrUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;
							if ( unitVal.CurUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, ( EnumUnitType)unitVal.CurUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "IU:"+strVal + strUnit + ";";
						}
					}
				}
			}

			// The lower current limit appends "IL:" and uses the same current unit selection as
			// the upper one.
			if ( false == stepInfo.boPrtCurrLowerType && stepInfo.dPrtCurrLowerValue != fDefaultValue)
			{
				stepInfo.dwPrtCurrLower =0;
				if ( unitVal.CurUnit > 0)
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, ( EnumUnitType)unitVal.CurUnit);
					strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
				}
				else
				{
					strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
					strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
				}
				strVal = Misc.TrimFloatStr( ref strVal);
				str   += "IL:"+strVal + strUnit + ";";
			}
			else if ( false == stepInfo.boPrtCurrLowerType && stepInfo.dPrtCurrLowerValue == fDefaultValue)
			{
				strVal = "";
				if ( false == mainForm.m_bReadOnly)
				{
					if ( Misc.IsChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
						{
							stepInfo.dwPrtCurrLower = 0;
							stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
							if ( unitVal.CurUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, ( EnumUnitType)unitVal.CurUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "IL:"+strVal + strUnit + ";";
						}
					}
					else if ( Misc.IsDChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
						{
							stepInfo.dwPrtCurrLower = 0;
							stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
							if ( unitVal.CurUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, ( EnumUnitType)unitVal.CurUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "IL:"+strVal + strUnit + ";";
						}
					}
					else if ( EnumStepType.stRest == stepInfo.btStepType)
					{
						if ( Math.Abs( m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
						{
							stepInfo.dwPrtCurrLower = 0;
							stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
							if ( unitVal.CurUnit > 0)
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, ( EnumUnitType)unitVal.CurUnit);
								strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
							}
							else
							{
								strVal  = Misc.ChangeToString( stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
								strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
							}
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "IL:"+strVal + strUnit + ";";
						}
					}
				}
			}

			// The capacity suffix is fixed before the limit is checked. With CapUnit at 0 or below
			// it is the literal "mAh", and the value gets no scaling beyond the division by 3600.
			string strCapUnit = "";
			if ( unitVal.CapUnit>0)
			{
				strCapUnit = Misc.EnumUnitTypeToUnitStr( (EnumUnitType)unitVal.CapUnit);
			}
			else
			{
				strCapUnit = "mAh";
			}
			// Capacity does not go through ChangeToString. It is scaled here by hand and formatted
			// with a precision that shrinks as the number grows.
			if ( false == stepInfo.boPrtCapUpperType && stepInfo.dPrtCapUpperValue != fDefaultValue)
			{
				stepInfo.dwPrtCapUpper =0;
				// The division by 3600 is done in float, so the shown value carries float
				// precision rather than double.
				float tmpVal = (float)stepInfo.dPrtCapUpperValue* 1.0f/3600.0f;
				if ( unitVal.CapUnit > 0)
				{
					// CapUnit values other than mAh and Ah leave the value at its divided-by-3600
					// size but still use that unit's suffix.
					if ( (int)EnumUnitType.eUnit_mAh == unitVal.CapUnit)
					{
						// When the chosen unit is mAh the value is already in mAh;
						// 36000 stored gives 10 shown.
						tmpVal *= 1.0f;
					}
					else if ( (int)EnumUnitType.eUnit_Ah == unitVal.CapUnit)
					{
						// When the chosen unit is Ah the value is divided by a further 1000, so
						// 36000 stored is shown as 0.01.
						tmpVal /= 1 * 1000.0f;
					}
				}
				// Decimals depend on size: below 10 gets three places, below 999 gets two, and
				// anything else gets one. For example, 7200 stored gives 2, formatted "2.000"
				// before trimming, while 3960000 stored gives 1100, formatted "1100.0".
				string strOutput = "0.000";
				if ( tmpVal < 10.0f)
				{
					strOutput = "0.000";
				}
				else if ( tmpVal < 999.0f)
				{
					strOutput = "0.00";
				}
				else
				{
					strOutput = "0.0";
				}
				// The inner Format turns the doubled braces into single ones, building a format
				// string such as "{0:0.00}". The outer Format then applies it to tmpVal using the
				// current culture.
				strVal = string.Format( string.Format( "{{0:{0}}}", strOutput), tmpVal);
				strVal = Misc.TrimFloatStr( ref strVal);
				str   += "CU:"+strVal + strCapUnit + ";";
			}
			else if ( false == stepInfo.boPrtCapUpperType && stepInfo.dPrtCapUpperValue == fDefaultValue)
			{
				strVal = "";
				// Unset capacity limit: the three default sets are tried as for voltage and
				// current, using dCapUpper. The default is stored first and then goes through the
				// same /3600 scaling and precision steps.
				if ( false == mainForm.m_bReadOnly)
				{
					if ( Misc.IsChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtCapUpper = 0;
							stepInfo.dPrtCapUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;

							float tmpVal = (float)stepInfo.dPrtCapUpperValue* 1.0f/3600.0f;
							if ( unitVal.CapUnit > 0)
							{
								if ( (int)EnumUnitType.eUnit_mAh == unitVal.CapUnit)
								{
									tmpVal *= 1.0f;
								}
								else if ( (int)EnumUnitType.eUnit_Ah == unitVal.CapUnit)
								{
									tmpVal /= 1 * 1000.0f;
								}
							}
							string strOutput = "0.000";
							if ( tmpVal < 10.0f)
							{
								strOutput = "0.000";
							}
							else if ( tmpVal < 999.0f)
							{
								strOutput = "0.00";
							}
							else
							{
								strOutput = "0.0";
							}
							strVal = string.Format( string.Format( "{{0:{0}}}", strOutput), tmpVal);
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "CU:"+strVal + strCapUnit + ";";
						}
					}
					else if ( Misc.IsDChgStep( stepInfo.btStepType))
					{
						if ( Math.Abs( m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtCapUpper = 0;
							stepInfo.dPrtCapUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;

							float tmpVal = (float)stepInfo.dPrtCapUpperValue* 1.0f/3600.0f;
							if ( unitVal.CapUnit > 0)
							{
								if ( (int)EnumUnitType.eUnit_mAh == unitVal.CapUnit)
								{
									tmpVal *= 1.0f;
								}
								else if ( (int)EnumUnitType.eUnit_Ah == unitVal.CapUnit)
								{
									tmpVal /= 1 * 1000.0f;
								}
							}
							string strOutput = "0.000";
							if ( tmpVal < 10.0f)
							{
								strOutput = "0.000";
							}
							else if ( tmpVal < 999.0f)
							{
								strOutput = "0.00";
							}
							else
							{
								strOutput = "0.0";
							}
							strVal = string.Format( string.Format( "{{0:{0}}}", strOutput), tmpVal);
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "CU:"+strVal + strCapUnit + ";";
						}
					}
					else if ( EnumStepType.stRest == stepInfo.btStepType)
					{
						if ( Math.Abs( m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
						{
							stepInfo.dwPrtCapUpper = 0;
							stepInfo.dPrtCapUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;
							strVal = Misc.ChangeToString( stepInfo.dPrtCapUpperValue, EnumUnitType.eUnit_Cap);

							float tmpVal = (float)stepInfo.dPrtCapUpperValue* 1.0f/3600.0f;
							if ( unitVal.CapUnit > 0)
							{
								if ( (int)EnumUnitType.eUnit_mAh == unitVal.CapUnit)
								{
									tmpVal *= 1.0f;
								}
								else if ( (int)EnumUnitType.eUnit_Ah == unitVal.CapUnit)
								{
									tmpVal /= 1 * 1000.0f;
								}
							}
							string strOutput = "0.000";
							if ( tmpVal < 10.0f)
							{
								strOutput = "0.000";
							}
							else if ( tmpVal < 999.0f)
							{
								strOutput = "0.00";
							}
							else
							{
								strOutput = "0.0";
							}
							strVal = string.Format( string.Format( "{{0:{0}}}", strOutput), tmpVal);
							strVal = Misc.TrimFloatStr( ref strVal);
							str   += "CU:"+strVal + strCapUnit + ";";
						}
					}
				}
			}

			// The energy suffix comes from EngUnit, falling back to the literal "mWh" when EngUnit
			// is 0 or below.
			string strEngUnit = "";
			if ( unitVal.EngUnit>0)
			{
				strEngUnit = Misc.EnumUnitTypeToUnitStr( (EnumUnitType)unitVal.EngUnit);
			}
			else
			{
				strEngUnit = "mWh";
			}
			// Only an explicitly set energy limit produces "EU:". An energy limit still at
			// fDefaultValue is omitted, and no default is looked up for it.
			if ( false == stepInfo.boPrtEngUpperType && stepInfo.dPrtEngUpperValue != fDefaultValue)
			{
				stepInfo.dwPrtEngUpper =0;
				// Same float /3600 scaling as capacity. For example, 18000 stored gives 5, shown
				// as "5.000" before trimming; with Wh chosen it becomes 0.005.
				float tmpVal = (float)stepInfo.dPrtEngUpperValue* 1.0f/3600.0f;
				if ( unitVal.EngUnit > 0)
				{
					if ( (int)EnumUnitType.eUnit_mWh == unitVal.EngUnit)
					{
						tmpVal *= 1.0f;
					}
					else if ( (int)EnumUnitType.eUnit_Wh == unitVal.EngUnit)
					{
						tmpVal /= 1 * 1000.0f;
					}
				}
				string strOutput = "0.000";
				if ( tmpVal < 10.0f)
				{
					strOutput = "0.000";
				}
				else if ( tmpVal < 999.0f)
				{
					strOutput = "0.00";
				}
				else
				{
					strOutput = "0.0";
				}
				strVal = string.Format( string.Format( "{{0:{0}}}", strOutput), tmpVal);
				strVal = Misc.TrimFloatStr( ref strVal);
				str   += "EU:"+strVal + strEngUnit + ";";
			}

			return str;
		}
		#endregion

		#region Step Record Parameters

		/// <summary>
		/// Returns the record conditions of a step as "T:..S;  V:..;  C:..;  " pieces, each
		/// followed by a semicolon and two spaces. Pulse and cycle steps always give an empty
		/// string, as does a step with none set. Each shown field resets its dw partner to 0.
		/// </summary>
		private string GetStepRecordParam( StepInfoT stepInfo)
		{
			string str   = "";
			string strVal= "";
			string strUnit="";
			ChlParamUnitVal unitVal = mainForm.m_ParamUnit;
			if ( EnumStepType.stPulse != stepInfo.btStepType && EnumStepType.stCycle != stepInfo.btStepType)
			{
				if ( false == stepInfo.boRcrTimeType && stepInfo.dRcrTimeValue != fDefaultValue)
				{
					stepInfo.dwRcrTime =0;
					// A record time of exactly 0 is replaced by 10000000 in the step. With the
					// 1e-6 factor below this shows as "T:10S", so a zero interval is both stored
					// and displayed as ten.
					if ( 0 == stepInfo.dRcrTimeValue)
					{
						stepInfo.dRcrTimeValue = 10000000;
					}
					// The time is multiplied by 1e-6 and narrowed to float before ToString, so
					// 2500000 becomes 2.5. The "S" suffix is fixed and does not depend on
					// m_ParamUnit.
					strVal = ((float)(stepInfo.dRcrTimeValue*1e-6)).ToString();
					strVal = Misc.TrimFloatStr( ref strVal);
					str   += "T:"+ strVal + "S;  " ;
				}

				// Record voltage and current use the same unit selection and fallback as the
				// protection limits, but have no default-filling branch.
				if ( false == stepInfo.boRcrVoltType && stepInfo.dRcrVoltValue != fDefaultValue)
				{
					stepInfo.dwRcrVolt =0;
					if ( unitVal.VolUnit > 0)
					{
						strVal  = Misc.ChangeToString( stepInfo.dRcrVoltValue, ( EnumUnitType)unitVal.VolUnit);
						strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.VolUnit);
					}
					else
					{
						strVal  = Misc.ChangeToString( stepInfo.dRcrVoltValue, EnumUnitType.eUnit_Volt);
						strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt);
					}
					strVal = Misc.TrimFloatStr( ref strVal);
					str   += "V:"+ strVal + strUnit  + ";  ";
				}

				if ( false == stepInfo.boRcrCurrType && stepInfo.dRcrCurrValue != fDefaultValue)
				{
					stepInfo.dwRcrCurr =0;
					if ( unitVal.CurUnit > 0)
					{
						strVal  = Misc.ChangeToString( stepInfo.dRcrCurrValue, ( EnumUnitType)unitVal.CurUnit);
						strUnit =Misc.EnumUnitTypeToUnitStr( ( EnumUnitType)unitVal.CurUnit);
					}
					else
					{
						strVal  = Misc.ChangeToString( stepInfo.dRcrCurrValue, EnumUnitType.eUnit_Curr);
						strUnit =Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr);
					}
					strVal = Misc.TrimFloatStr( ref strVal);
					str   += "C:"+ strVal + strUnit  + ";  ";
				}
			}

			return str;
		}
		#endregion

		#region Modified Step Protection Parameters

		/// <summary>
		/// Returns tooltip text for two columns: NEW_COL_PRT_VOLTDIFF for voltage and the column
		/// right after it for current. Any other column, or a cleared protect flag, gives an empty
		/// string.
		/// </summary>
		private string GetStepPrtDiffParam(int nCol, StepInfoT stepInfo)
		{
			string strToolTip = "";
			string strVal    = "";
			string strUnit   = "";
			if ( nCol == NEW_COL_PRT_VOLTDIFF)
			{
				if ( stepInfo.mProfPrtParam.bTelletia_PrtVolProtect)
				{
					// Zero counts as not set, so a zero absolute value or a zero percentage is
					// left out of the tooltip.
					if ( stepInfo.mProfPrtParam.dTelletia_PrtVolAbs != 0.0)
					{
						strVal = Misc.ChangeToString( stepInfo.mProfPrtParam.dTelletia_PrtVolAbs, EnumUnitType.eUnit_Volt);
						strVal = Misc.TrimFloatStr( ref strVal);
						strUnit = "("+Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Volt)+")";
					}
					else
					{
						strVal = "";
					}
					if ( strVal != "")
					{
						// The absolute part comes first, with its unit label in parentheses, as
						// "<value>(<unit>)".
						strToolTip = strVal + strUnit;
					}

					if ( stepInfo.mProfPrtParam.dTelletia_PrtVolPerCentage != 0.0)
					{
						strVal = Misc.ChangeToString( stepInfo.mProfPrtParam.dTelletia_PrtVolPerCentage, EnumUnitType.eUnit_Volt);
						strVal = Misc.TrimFloatStr( ref strVal);
						strUnit = "(%)";
					}
					else
					{
						strVal = "";
					}
					// The " ; " separator is added only when both parts exist. With only a
					// percentage, the tooltip is just "<value>(%)".
					if ( strVal != "" && strToolTip != "")
					{
						strToolTip += " ; ";
						strToolTip += strVal + strUnit;
					}
					else if ( strVal != "")
					{
						strToolTip += strVal + strUnit;
					}
				}
			}
			else if ( nCol == (NEW_COL_PRT_VOLTDIFF+1))
			{
				// The current column reads the CC fields of mProfPrtParam and is gated by its own
				// protect flag. Its text is otherwise built exactly like the voltage column's.
				if ( stepInfo.mProfPrtParam.bTelletia_CCPrtCurProtect)
				{
					if ( stepInfo.mProfPrtParam.dTelletia_CCPrtCurAbs != 0.0)
					{
						strVal = Misc.ChangeToString( stepInfo.mProfPrtParam.dTelletia_CCPrtCurAbs, EnumUnitType.eUnit_Curr);
						strVal = Misc.TrimFloatStr( ref strVal);
						strUnit = "("+Misc.EnumUnitTypeToUnitStr( EnumUnitType.eUnit_Curr)+")";
					}
					else
					{
						strVal = "";
					}
					if ( strVal != "")
					{
						strToolTip = strVal + strUnit;
					}

					if ( stepInfo.mProfPrtParam.dTelletia_CCPrtCurPerCentage != 0.0)
					{
						strVal = Misc.ChangeToString( stepInfo.mProfPrtParam.dTelletia_CCPrtCurPerCentage, EnumUnitType.eUnit_Volt);
						strVal = Misc.TrimFloatStr( ref strVal);
						strUnit = "(%)";
					}
					else
					{
						strVal = "";
					}
					if ( strVal != "" && strToolTip != "")
					{
						strToolTip += " ; ";
						strToolTip += strVal + strUnit;
					}
					else if ( strVal != "")
					{
						strToolTip += strVal + strUnit;
					}
				}
			}
				
			return strToolTip;
		}
		#endregion
        
		#region Private Function
		private void setPulsePosParam( StepInfoT stepInfo)
		{
			
		}

		private void setMeasurePosParam( StepInfoT stepInfo)
		{
			
		}

		/// <summary>
		/// Makes the main condition, temperature and record groups visible and enabled. Only the
		/// two copy buttons depend on bReadOnlye, and they are disabled when it is true.
		/// </summary>
		private void showStepPos(int posIdx, bool bReadOnlye)
		{
			gpbMainChlCondCfg.Visible  = true;
			gpbTemp.Visible            = true;
			gpbRecordPrm.Visible       = true;

			gpbMainChlCondCfg.Enabled  = true;
			gpbTemp.Enabled            = true;
			gpbRecordPrm.Enabled       = true;
			if ( bReadOnlye)
			{
				btnParamToStepType.Enabled  = false;
				btnPrtParamToAll.Enabled    = false;
			}
			else
			{
				btnParamToStepType.Enabled  = true;
				btnPrtParamToAll.Enabled    = true;
			}
		}
		
		/// <summary>
		/// Refresh the step position according to the Step Type
		/// </summary>
		private void refreshAllPosParam( EnumStepType btStepType)
		{
			// For a pause step, every protection and record box and the group title are blanked,
			// and only the temperature group stays editable. btnParamToStepType stays enabled
			// while btnPrtParamToAll is disabled.
			if ( EnumStepType.stPause == btStepType)
			{//暂停步次只有温度参数
				string strTmp = "";
				itxtBoxPrtVoltUpper.Text  = strTmp;
				itxtBoxPrtVoltLower.Text  = strTmp;
				itxtBoxPrtCurrUpper.Text  = strTmp;
				itxtBoxPrtCurrLower.Text  = strTmp;
				itxtBoxPrtCapUpper.Text   = strTmp;
				itxtBoxPrtEngUpper.Text   = strTmp;
				itxtBoxPrtTempUpper.Text  = strTmp;
				itxtBoxPrtTempLower.Text  = strTmp;
				itxtBoxPrtVoltDiff.Text   = strTmp;
				itxtBoxPrtCurrDiff.Text   = strTmp;
				itxtBoxRcrTime.Text       = strTmp;
				itxtBoxRcrVolt.Text       = strTmp;
				itxtBoxRcrCurr.Text       = strTmp;

				itxtBoxPrtSingleVoltUpper.Text = strTmp;
				itxtBoxPrtSingleVoltLower.Text = strTmp;
				itxtBoxPrtOpenVoltUpper.Text   = strTmp;
				itxtBoxPrtOpenVoltLower.Text   = strTmp;
				itxtBoxPrtVoltInspect.Text     = strTmp;

				gpbParam.Text = strTmp;

				gpbMainChlCondCfg.Enabled  = false;
				gpbTemp.Enabled            = true;
				gpbRecordPrm.Enabled       = false;

				btnParamToStepType.Enabled  = true;
				btnPrtParamToAll.Enabled    = false;
			}
			else
			{
				// Every other step type is cleared through ClearComPosParam, and all three groups
				// and both buttons are disabled.
				ClearComPosParam();
				gpbMainChlCondCfg.Enabled  = false;
				gpbTemp.Enabled            = false;
				gpbRecordPrm.Enabled       = false;
				btnParamToStepType.Enabled  = false;
				btnPrtParamToAll.Enabled    = false;
			}
		}

		/// <summary>
		/// TextBox event function:MouseWheel, writes the text box value back to its list view sub item and returns the focus to the ListView
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextBox_MouseWheel( object sender, EventArgs e)
		{
			// A sender that is not a TextBox skips the write-back but still hides the dynamic
			// controls and refocuses the list.
			if ( sender is TextBox)
			{
				TextBox tBoxCtrl = (TextBox)sender;
				// A null e hides the box and focuses the list first, but the write-back below
				// still runs afterwards.
				if ( null == e)
				{
					tBoxCtrl.Visible = false;
					listDftStyleStepCfg.Focus();
				}
				string strValue = tBoxCtrl.Text;
				strValue = strValue.Trim();
				// The box's Tag must hold the ListViewSubItem being edited. Any other object makes
				// the cast throw, and a null Tag makes the Text assignment throw.
				ListViewItem.ListViewSubItem subItem = (ListViewItem.ListViewSubItem)tBoxCtrl.Tag;
				// The trimmed text replaces the cell text as it is; no number check or unit
				// conversion happens here.
				subItem.Text = strValue;
			}
			// This runs for every sender, so the editing controls are hidden and the list regains
			// focus after each call.
			this.hideDynamicCtrls();
			this.listDftStyleStepCfg.Focus();
		}
		#endregion
	}
}
