/*
 * Declares shared constants and plain data records for a step-programming model:
 * ITEM_VALUE_SIMPLE_STEP holds a list of ITEM_VALUE_SINGLE rows, and its query methods scan those
 * rows for end conditions. The other structs come in pairs: a key struct whose constructor fills
 * in fixed setting names, and a value struct that holds the matching data. There is also a
 * cycle-layer record. Every struct constructor takes a dummy argument that is never read. Only an
 * explicit call with an argument, such as new X(0), runs the default assignments, while new X()
 * gives all-zero fields.
 */
using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace PridaLix
{
	/// <summary>
	/// These fields are static but not const or readonly, so any code can reassign them at run
	/// time. The eight STEP_STRUCT_TYTE values run consecutively from 0 to 7.
	/// </summary>
	internal class NBTDefines
	{
		public static int ROW_HEIGHT = 22;

		public static int ROWCOUNT = 15;

		public static int MAX_LINE_COUNTS_ADV_INIT = 2048;

		public static int STEP_STRUCT_TYTE66 = 0;

		public static int STEP_STRUCT_TYTE612 = 1;

		public static int STEP_STRUCT_TYTE70 = 2;

		public static int STEP_STRUCT_TYTE73 = 3;

		public static int STEP_STRUCT_TYTE74 = 4;

		public static int STEP_STRUCT_TYTE75 = 5;

		public static int STEP_STRUCT_TYTE76 = 6;

		public static int STEP_STRUCT_TYTE90 = 7;

	}

	/// <summary>
	/// One row of a step: a mode argument and its value, one end condition with operator and value,
	/// an action kind and number in dwJumpType and dwJumpNo, and optional actions, each gated by a
	/// bool flag paired with an ID.
	/// </summary>
	internal struct ITEM_VALUE_SINGLE
	{
		public int dwLineID;

		public int dwStepID;

		public EnumStepType dwStepType;

		public EnumUnitType modeArg;

		public double modeArgValue;

		public bool m_bModeArgValueSetVar;

		public EnumUnitType endCond;

		public uint endCondID;

		public EnumCndStep_Operator endCondOp;

		public double endCondValue;

		public uint endCondValVarID;

		/// <summary>
		/// NormalEndCondExist ignores a row when this flag is true, even if bitMap marks
		/// endCondValue.
		/// </summary>
		public bool m_bEndCondValueSetVar;

		public TagCondActType dwJumpType;

		public uint dwJumpNo;

		public bool m_bCallPrm;

		public uint dwCallPrm;

		public bool m_bInitStep;

		public uint dwInitStep;

		public bool m_bEndingStep;

		public uint dwEndingStepID;

		public bool m_bSetSMB;

		public uint dwSetSMBID;

		public bool m_bSetBusEx;

		public uint dwSetBusExID;

		public uint nDelayTime;

		/// <summary>
		/// Flag set tested against bts_single_new.pos_endCondValue in NormalEndCondExist. The
		/// constructor clears it to 0, so a fresh row has no flag set.
		/// </summary>
		public bts_single_new bitMap;

		/// <summary>
		/// Sets every field explicitly, with endCondOp defaulting to CMP_LARGE_EQUEL and dwJumpType
		/// to ENUM_COND_ACT_NEXT_STEP. The flg argument is ignored.
		/// </summary>
		public ITEM_VALUE_SINGLE(int flg = 0)
		{
			this.dwLineID = 0;
			this.dwStepID = 0;
			this.dwStepType = EnumStepType.stUndefined;
			this.modeArg = EnumUnitType.eUnit_Invld;
			this.modeArgValue = 0.0;
			this.endCondID = 0u;
			this.endCondValVarID = 0u;
			this.m_bModeArgValueSetVar = false;
			this.endCond = EnumUnitType.eUnit_Invld;
			this.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
			this.endCondValue = 0.0;
			this.m_bEndCondValueSetVar = false;
			this.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
			this.dwJumpNo = 0u;
			this.m_bCallPrm = false;
			this.dwCallPrm = 0u;
			this.m_bInitStep = false;
			this.dwInitStep = 0u;
			this.m_bEndingStep = false;
			this.dwEndingStepID = 0u;
			this.m_bSetSMB = false;
			this.dwSetSMBID = 0u;
			this.m_bSetBusEx = false;
			this.dwSetBusExID = 0u;
			this.nDelayTime = 0u;
			this.bitMap = 0;
		}

		/// <summary>
		/// Overwrites itemDst with a field-by-field copy of this value produced by MemberwiseClone.
		/// </summary>
		public void DeepCloneBySelf(ref ITEM_VALUE_SINGLE itemDst)
		{
			itemDst = (ITEM_VALUE_SINGLE)this.MemberwiseClone();
		}
	}

	/// <summary>
	/// Groups the single rows of one step in m_ListSINGLEStep. The query methods below scan them in
	/// list order.
	/// </summary>
	internal struct ITEM_VALUE_SIMPLE_STEP
	{
		public int dwLineID;

		public int dwStepID;

		public EnumStepType dwStepType;

		public List<ITEM_VALUE_SINGLE> m_ListSINGLEStep;

		public ITEM_VALUE_SIMPLE_STEP(int flg = 0)
		{
			this.dwLineID = 0;
			this.dwStepID = 0;
			this.dwStepType = EnumStepType.stUndefined;
			// Starts with an empty list so the query methods can read Count directly. A value made
			// with new ITEM_VALUE_SIMPLE_STEP() has a null list instead and throws in them.
			this.m_ListSINGLEStep = new List<ITEM_VALUE_SINGLE>(0);
		}

		public void DeepCloneBySelf(ref ITEM_VALUE_SIMPLE_STEP itemDst)
		{
			itemDst = (ITEM_VALUE_SIMPLE_STEP)this.MemberwiseClone();
		}

		/// <summary>
		/// Reports whether some row gives a fixed end value for the units chosen by nclm: 5 tests
		/// eUnit_Curr, eUnit_RateStatic and eUnit_RateDynamic, 6 eUnit_Volt, 7 eUnit_Time, 8
		/// eUnit_Cap, and any other nclm returns false. A row counts only if its jump type is
		/// ENUM_COND_ACT_NEXT_STEP, the row before it (if any) is not ENUM_COND_ACT_AND, its value
		/// is not set from a variable, and bitMap marks endCondValue.
		/// </summary>
		public bool NormalEndCondExist(int nclm)
		{
			switch (nclm)
			{
			case 5:
			{
				for (int i = 0; i < this.m_ListSINGLEStep.Count; i++)
				{
					if (this.m_ListSINGLEStep[i].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
					{
						// A row that follows an AND row is skipped even when it matches. Example:
						// rows [Volt, AND] then [Volt, NEXT_STEP, value bit set] give false for
						// nclm 6. The second row's predecessor is AND, and the first row is not
						// NEXT_STEP.
						if (i <= 0 || this.m_ListSINGLEStep[i - 1].dwJumpType != TagCondActType.ENUM_COND_ACT_AND)
						{
							if (this.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Curr || this.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateStatic || this.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateDynamic)
							{
								if (!this.m_ListSINGLEStep[i].m_bEndCondValueSetVar && (this.m_ListSINGLEStep[i].bitMap & bts_single_new.pos_endCondValue) != 0)
								{
									return true;
								}
							}
						}
					}
				}
				break;
			}
			case 6:
			{
				for (int j = 0; j < this.m_ListSINGLEStep.Count; j++)
				{
					if (this.m_ListSINGLEStep[j].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
					{
						if (j <= 0 || this.m_ListSINGLEStep[j - 1].dwJumpType != TagCondActType.ENUM_COND_ACT_AND)
						{
							if (this.m_ListSINGLEStep[j].endCond == EnumUnitType.eUnit_Volt && !this.m_ListSINGLEStep[j].m_bEndCondValueSetVar && (this.m_ListSINGLEStep[j].bitMap & bts_single_new.pos_endCondValue) != 0)
							{
								return true;
							}
						}
					}
				}
				break;
			}
			case 7:
			{
				for (int k = 0; k < this.m_ListSINGLEStep.Count; k++)
				{
					if (this.m_ListSINGLEStep[k].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
					{
						if (k <= 0 || this.m_ListSINGLEStep[k - 1].dwJumpType != TagCondActType.ENUM_COND_ACT_AND)
						{
							if (this.m_ListSINGLEStep[k].endCond == EnumUnitType.eUnit_Time && !this.m_ListSINGLEStep[k].m_bEndCondValueSetVar && (this.m_ListSINGLEStep[k].bitMap & bts_single_new.pos_endCondValue) != 0)
							{
								return true;
							}
						}
					}
				}
				break;
			}
			case 8:
			{
				for (int l = 0; l < this.m_ListSINGLEStep.Count; l++)
				{
					if (this.m_ListSINGLEStep[l].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
					{
						if (l <= 0 || this.m_ListSINGLEStep[l - 1].dwJumpType != TagCondActType.ENUM_COND_ACT_AND)
						{
							if (this.m_ListSINGLEStep[l].endCond == EnumUnitType.eUnit_Cap && !this.m_ListSINGLEStep[l].m_bEndCondValueSetVar && (this.m_ListSINGLEStep[l].bitMap & bts_single_new.pos_endCondValue) != 0)
							{
								return true;
							}
						}
					}
				}
				break;
			}
			}
			return false;
		}

		/// <summary>
		/// Returns true as soon as any row's endCond has underlying value 0. Returns false for an
		/// empty list or when no row does.
		/// </summary>
		public bool UnInitEndCond()
		{
			for (int i = 0; i < this.m_ListSINGLEStep.Count; i++)
			{
				if (this.m_ListSINGLEStep[i].endCond == 0)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// The constructor allocates cycStack with four slots; the all-zero default value leaves it
	/// null.
	/// </summary>
	public struct CYCLE_LAYER_DATA
	{
		public uint dwBgnStepId;
		public uint dwStepID;
		public uint LayerValue;
		public uint CycleID;
		public uint[] cycStack;
		public CYCLE_LAYER_DATA(int a = 0)
		{
			this.dwBgnStepId = 0u;
			this.dwStepID = 0u;
			this.LayerValue = 0u;
			this.CycleID = 0u;
			this.cycStack = new uint[4];
		}
	}

	/// <summary>
	/// Setting names for the Vol and Cur ranges, filled in by the constructor. ChlRangeValue holds
	/// the matching integers, zero by default.
	/// </summary>
	public struct ChlRangeKey
	{
		public string Vol;
		public string Cur;
		public ChlRangeKey(int param = 0)
		{
			this.Vol = "VolRange";
			this.Cur = "CurRange";
		}
	}
	public struct ChlRangeValue
	{
		public int VolValue;
		public int CurValue;
		public ChlRangeValue(int param = 0)
		{
			this.VolValue = 0;
			this.CurValue = 0;
		}
	}

	/// <summary>
	/// Setting names for six unit kinds. ChlParamUnitVal holds one integer per name in the same
	/// order, all zero by default.
	/// </summary>
	public struct ChlParamUnitKey
	{
		public string Vol;
		public string Cur;
		public string Power;
		public string Cap;
		public string IR;
		public string Eng;
		public ChlParamUnitKey(int param = 0)
		{
			this.Vol = "Voltage";
			this.Cur = "Current";
			this.Power = "Power";
			this.Cap = "Cap";
			this.IR = "IR";
			this.Eng = "Eng";
		}
	}
	public struct ChlParamUnitVal
	{
		public int VolUnit;
		public int CurUnit;
		public int PowerUnit;
		public int CapUnit;
		public int IRUnit;
		public int EngUnit;
		public ChlParamUnitVal(int param = 0)
		{
			this.VolUnit = 0;
			this.CurUnit = 0;
			this.PowerUnit = 0;
			this.CapUnit = 0;
			this.IRUnit = 0;
			this.EngUnit = 0;
		}
	}

	/// <summary>
	/// Setting names for the fields of AcctInfoValue, in the same order.
	/// </summary>
	public struct AcctInfoKey {
		public string ServerAddr;
		public string AcctType;
		public string PswdType;
		public string LoginFlg;
		public string RemPswdFlg;
		public AcctInfoKey(int param = 0)
		{
			this.ServerAddr = "Server";
			this.AcctType = "Account";
			this.PswdType = "Password";
			this.LoginFlg = "AutoLogin";
			this.RemPswdFlg = "RemberPsd";
		}
	}
	public struct AcctInfoValue {
		public string Server;
		public string Account;
		public string Pswd;
		public bool bAutoLogin;
		public bool bRemPswd;
		/// <summary>
		/// Sets a fixed default server string, an empty account and password, and both flags off.
		/// </summary>
		public AcctInfoValue(int param = 0)
		{
			this.Server = "http://192.168.2.69:8000";
			this.Account = "";
			this.Pswd = "";
			this.bAutoLogin = false;
			this.bRemPswd = false;
		}
	}
	


	/// <summary>
	/// Both paths start empty. OpenSavePathKey supplies the matching names.
	/// </summary>
	public struct OpenSavePathValue
	{
		public string OpenFilePath;
		public string SaveFilePath;
		public OpenSavePathValue(int param = 0)
		{
			this.OpenFilePath = "";
			this.SaveFilePath = "";
		}
	}
	public struct OpenSavePathKey
	{
		public string OpenFilePathName;
		public string SaveFilePathName;
		public OpenSavePathKey(int param = 0)
		{
			this.OpenFilePathName = "OpenFilePath";
			this.SaveFilePathName = "SaveFilePath";
		}
	}
}
