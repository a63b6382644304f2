using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PridaLix
{
	public partial class winConstomVar : Form
	{
		/// <summary>
		/// The variable table, drawn with double buffering so that it does not flicker.
		/// </summary>
		private class DoubleBufferListView : DataGridView
		{
			public DoubleBufferListView()
			{
				// 开启双缓冲
				this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.DoubleBuffer, true);
				this.UpdateStyles();
			}
		}

		/// <summary>
		/// Set once a variable or function is saved or deleted; the step window reads it when the
		/// tab is left, to mark the step file as changed.
		/// </summary>
		public bool m_bEdited = false;
		private ConstomVarS m_AddConstomVarS;           //步骤的自定义变量表
		private PtrVarS m_PtrVarS;
		private MsgSubPackTAddS m_MsgPackAddS;          //绑定到步骤的总线信号
		/// <summary>
		/// Copy of the bound signals for CheckExprValid, which gives them IDs; the step's own signals
		/// keep theirs.
		/// </summary>
		private MsgSubPackTAddS CheckMsgPackAddS = new MsgSubPackTAddS();
		private CertainAssistData mCertainAssist;
		private TagBusType m_btsmbusdbcMode;            //总线信号传输模式
		private string strDBCPath;
		private bool m_bResetStepMode;
		private bool m_bReadOnly;
		private ConstomVarS m_CtrlConstomVarS = new ConstomVarS();  //Ctrl 多选的变量
		private ConstomVar m_sessionCustomVar = new ConstomVar();
		private bool m_bHasSession = false;
		private List<string> m_vcStringMsgName = new List<string>(); //信号名，不重复
		private List<string> m_vcFunStr = new List<string>();       //系统函数名
		private List<TagValueType> m_vcValueType = new List<TagValueType>();
		private List<EnumUnitType> m_vcUnit = new List<EnumUnitType>();
		private List<Color> m_vcColor = new List<Color>();          //括号按层次的颜色
		private string m_strLastExpression = "";
		private string strCurrTip = "";
		private bool bEditMode = false;
		private bool m_bChanged = false;
		private bool m_bExpressionEdit = false;
		private bool m_bAddVar = false;
		private int m_nAddVarPos = 0;
		private int m_nAddVarNameLen = 0;
		private bool m_bAddConstomFun = false;
		private int m_nAddConstomFunPos = 0;
		private int m_nAddConstomFunNameLen = 0;
		/// <summary>
		/// What the editor holds: 0 a predefined variable or a signal, 1 a custom variable, 2 a
		/// custom function.
		/// </summary>
		private byte m_btCurEditVarType = 0;
		private bool m_bCtrl = false;
		private int m_nRow = -1;
		private int m_nCol = -1;
		private int m_nRealRowCount = 0;
		private int m_nClick = 0;                       //0 无，1 单击，2 双击
		private MouseButtons m_MouseButton;
		private System.Timers.Timer m_Timer1;

		[DllImport("user32.dll")]
		public static extern int GetDoubleClickTime();

		/// <summary>
		/// The variable table and the signals are the step's own, so saving and deleting change
		/// them directly.
		/// </summary>
		public winConstomVar(MsgSubPackTAddS msgPackAddS, ref ConstomVarS addConstomVarS, ref PtrVarS ptrVarS, ref RecordDataStS recordDataStS, string strShowPath, bool bHasLoadDBCFile, bool bResetStep, TagBusType btDBCMode, CertainAssistData certainAssist, bool bReadOnly)
		{
			InitializeComponent();
			this.m_MsgPackAddS = msgPackAddS;
			msgPackAddS.CopyDeep(ref this.CheckMsgPackAddS);
			this.m_AddConstomVarS = addConstomVarS;
			this.m_PtrVarS = ptrVarS;
			this.strDBCPath = strShowPath;
			this.m_bResetStepMode = bResetStep;
			this.m_btsmbusdbcMode = btDBCMode;
			this.mCertainAssist = certainAssist;
			this.m_bReadOnly = bReadOnly;
			// Each signal name once, in the order met.
			for (int i = 0; i < msgPackAddS.m_vcMsgSubPackTAdds.Count; i++)
			{
				for (int j = 0; j < msgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
				{
					string strName = new string(msgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_vcchName).Trim('\0');
					if (!this.m_vcStringMsgName.Contains(strName))
					{
						this.m_vcStringMsgName.Add(strName);
					}
				}
			}
		}

		private void winConstomVar_Load(object sender, EventArgs e)
		{
			// A single click acts only when no second click follows within the double-click time;
			// dataGridView_CellMouseDown restarts the timer.
			int nMills = GetDoubleClickTime();
			if (nMills > 950 || nMills < 200)
			{
				nMills = 450;
			}
			this.m_Timer1 = new System.Timers.Timer(nMills);
			this.m_Timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.Timer_Out);
			this.m_Timer1.AutoReset = false;

			for (EnumConstomFun eFun = EnumConstomFun.eFun_IF; eFun <= EnumConstomFun.eFun_Pow; eFun++)
			{
				string strFun = Misc.EnumConstomFunToStr(eFun);
				this.m_vcFunStr.Add(strFun);
				this.cmb_SelFun.Items.Add(strFun);
				this.cmb_SelFun1.Items.Add(strFun);
			}
			string[] vcOpt = new string[] { "+", "-", "*", "/", "%", "=", ">", "<", "==", ">=", "<=", "!=", "&&", "||", "&", "|", "!", "^" };
			this.cmb_SelOp.Items.AddRange(vcOpt);
			this.cmb_SelOp1.Items.AddRange(vcOpt);
			// The order is the one getCmbVarTypeIndex gives.
			this.m_vcValueType.AddRange(new TagValueType[] { TagValueType.eValue_u8, TagValueType.eValue_s16, TagValueType.eValue_u16, TagValueType.eValue_s32,
				TagValueType.eValue_u32, TagValueType.eValue_u64, TagValueType.eValue_float, TagValueType.eValue_double, TagValueType.eValue_sRTC,
				TagValueType.eValue_sz16, TagValueType.eValue_sz32, TagValueType.eValue_sz64 });
			for (int i = 0; i < this.m_vcValueType.Count; i++)
			{
				this.cmb_SetVarType.Items.Add(Misc.EnumVarValueTypeToStr(this.m_vcValueType[i]));
			}
			this.m_vcUnit.AddRange(new EnumUnitType[] { EnumUnitType.eUnit_None, EnumUnitType.eUnit_Volt_V, EnumUnitType.eUnit_Volt_mV, EnumUnitType.eUnit_Curr_A,
				EnumUnitType.eUnit_Curr_mA, EnumUnitType.eUnit_Curr_uA, EnumUnitType.eUnit_Time_S, EnumUnitType.eUnit_Time_MillS, EnumUnitType.eUnit_Time_MicrS,
				EnumUnitType.eUnit_Cap_Ah, EnumUnitType.eUnit_Cap_mAh, EnumUnitType.eUnit_Cap_mAS, EnumUnitType.eUnit_Eng_Wh, EnumUnitType.eUnit_Eng_mWh,
				EnumUnitType.eUnit_Eng_mWS, EnumUnitType.eUnit_Power_W, EnumUnitType.eUnit_Power_mW, EnumUnitType.eUnit_IR_OHM, EnumUnitType.eUnit_IR_mOHM,
				EnumUnitType.eUnit_Tempture_C, EnumUnitType.eUnit_Tempture_F, EnumUnitType.eUnit_Pressure_kPa, EnumUnitType.eUnit_Pressure_Pa, EnumUnitType.eUnit_PER });
			for (int i = 0; i < this.m_vcUnit.Count; i++)
			{
				this.comboBox_SetVarUnit.Items.Add(Misc.EnumUnitTypeToUnitStr(this.m_vcUnit[i]));
			}
			// Signal panel: index 1 of the write and read lists means allowed, the mode list follows
			// MsgSubPack.m_btDataMode and the type list DBCValueType.
			this.comboBox_MsgWrite.Items.AddRange(new string[] { multLangMng.GetLangStr(EnumLangID.BuildTest_NoWrite), multLangMng.GetLangStr(EnumLangID.BuildTest_CanWrite) });
			this.comboBox_MsgRead.Items.AddRange(new string[] { multLangMng.GetLangStr(EnumLangID.BuildTest_NoRead), multLangMng.GetLangStr(EnumLangID.BuildTest_CanRead) });
			this.comboBox_MsgMode.Items.AddRange(new string[] { multLangMng.GetLangStr(EnumLangID.BuildTest_LittleEnDian), multLangMng.GetLangStr(EnumLangID.BuildTest_BigEnDian) });
			this.comboBox_MsgDataType.Items.AddRange(new string[] { "unsigned", "signed", "float", "double", "fixpoint", "string", "binary" });

			this.Col1.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col2.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col3.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col4.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col5.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVar);
			this.Col6.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomFun);
			this.Col7.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCVar);
			this.Col8.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCVar);
			this.FreshUIConstomVarList();
		}

		//定时器的定时已到：执行单击或双击
		private void Timer_Out(object source, System.Timers.ElapsedEventArgs e)
		{
			// Taken and cleared in one step before dispatch, so a click during the handler starts
			// a fresh count.
			int nClick = System.Threading.Interlocked.Exchange(ref this.m_nClick, 0);
			if (nClick == 2)
			{
				this.Invoke(new MethodInvoker(this.dataGridView_CellDoubleClick));
			}
			else if (nClick == 1)
			{
				this.Invoke(new MethodInvoker(this.dataGridView_CellClick));
			}
		}

		private void btn_Save_Click(object sender, EventArgs e)
		{
			this.SaveConstomVar();
		}

		/// <summary>
		/// Saves the variable in the editor as SaveConstomFun saves a function, reading the fields
		/// as saveSessionVar does. A numeric variable's formula must pass CheckVarSetValue and
		/// compile; a string variable keeps its text as its value. A custom variable of the same name
		/// is replaced and keeps its ID; a new one is appended with ID 0.
		/// </summary>
		private bool SaveConstomVar()
		{
			string strName = this.textBox_SetVarName.Text;
			string strErrItem = "";
			if (strName.Length <= 0)
			{
				MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
				return false;
			}
			for (int i = 0; i <= 9; i++)
			{
				if (strName.StartsWith(i.ToString()))
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
					return false;
				}
			}
			ConstomVar hasVar = this.m_AddConstomVarS.gGetConstomVarByName(strName);
			if (this.m_vcStringMsgName.Contains(strName) || (hasVar != null && hasVar.m_btVarSrc != EnumConstomType.eConstomType_ConstomerVar))
			{
				MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSetVarName) + " \"" + strName + "\" " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomExistRetryInput));
				this.textBox_SetVarName.Focus();
				return false;
			}
			ConstomVar constomVar = new ConstomVar();
			constomVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar;
			constomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
			constomVar.m_btUpdateTime = this.checkBoxAutoUpdate.Checked ? EnumVarUpdateTime.eVarUpdateTime_Auto : EnumVarUpdateTime.eVarUpdateTime_Call;
			constomVar.m_btValueType = TagValueType.eValue_float;
			if (this.cmb_SetVarType.SelectedIndex >= 0)
			{
				constomVar.m_btValueType = this.m_vcValueType[this.cmb_SetVarType.SelectedIndex];
			}
			string strExp = this.richTextBox_SetVarValue.Text;
			string strUnit = this.comboBox_SetVarUnit.Text;
			constomVar.m_dwUnit = 255U;
			bool bString = constomVar.m_btValueType == TagValueType.eValue_sz16 || constomVar.m_btValueType == TagValueType.eValue_sz32 || constomVar.m_btValueType == TagValueType.eValue_sz64;
			if (bString)
			{
				int nWidth = (constomVar.m_btValueType == TagValueType.eValue_sz16) ? 16 : ((constomVar.m_btValueType == TagValueType.eValue_sz32) ? 32 : 64);
				if (strExp.Length > nWidth)
				{
					strExp = strExp.Substring(0, nWidth);
				}
				strUnit = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
			}
			else
			{
				strExp = strExp.Replace(" ", "");
				if (Misc.IsMinusNumber(this.textBox_StartValue.Text))
				{
					constomVar.m_dValue = (float)Convert.ToDouble(this.textBox_StartValue.Text);
				}
				for (int i = 0; i < this.m_vcUnit.Count; i++)
				{
					if (Misc.EnumUnitTypeToUnitStr(this.m_vcUnit[i]) == strUnit)
					{
						constomVar.m_dwUnit = (uint)this.m_vcUnit[i];
						break;
					}
				}
				string strCheck = strExp;
				this.PreFixZeroToExpr(ref strCheck);
				if (!this.CheckVarSetValue(strName, ref strCheck, ref strErrItem))
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + strErrItem + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
					return false;
				}
			}
			if (strUnit.Length > 8)
			{
				strUnit = strUnit.Substring(0, 8);
			}
			constomVar.m_vcchUnit = strUnit.ToArray<char>();
			constomVar.m_vcchName = strName.ToArray<char>();
			constomVar.m_vcchExpStr = strExp.ToArray<char>();
			constomVar.m_vcchComment = constomVar.m_vcchName;
			if (!bString && !this.CheckExprValid(constomVar))
			{
				return false;
			}
			if (hasVar != null)
			{
				constomVar.m_dwVarID = hasVar.m_dwVarID;
				this.m_AddConstomVarS.m_vcConstomVar[this.m_AddConstomVarS.m_vcConstomVar.IndexOf(hasVar)] = constomVar;
			}
			else
			{
				this.m_AddConstomVarS.m_vcConstomVar.Add(constomVar);
			}
			this.m_strLastExpression = "";
			this.m_bExpressionEdit = false;
			this.bEditMode = false;
			this.m_bChanged = false;
			this.m_bEdited = true;
			this.FreshUIConstomVarList();
			return true;
		}

		/// <summary>
		/// Checks a formula before it is compiled: its brackets must pair up, and each name in it must
		/// be a system function, the variable being defined, a variable of the table or a bound
		/// signal. strErrItem gets the bracket error or the unknown name.
		/// </summary>
		private bool CheckVarSetValue(string strName, ref string strExpr, ref string strErrItem)
		{
			List<char> vcOpen = new List<char>();
			foreach (char c in strExpr)
			{
				if (c == '(' || c == '[' || c == '{')
				{
					vcOpen.Add(c);
				}
				else if (c == ')' || c == ']' || c == '}')
				{
					char chOpen = (c == ')') ? '(' : ((c == ']') ? '[' : '{');
					if (vcOpen.Count == 0 || vcOpen[vcOpen.Count - 1] != chOpen)
					{
						strErrItem = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSyntaxErrorBrackets);
						return false;
					}
					vcOpen.RemoveAt(vcOpen.Count - 1);
				}
			}
			if (vcOpen.Count > 0)
			{
				strErrItem = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSyntaxErrorBrackets);
				return false;
			}
			string[] vcItems = strExpr.Split(new string[] { "(", ")", "[", "]", "{", "}", "+", "-", "*", "/", ">", "<", "=", "&", "|", "!", "^", ",", " ", "%", ";", "\n", "\r", "\t" }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < vcItems.Length; i++)
			{
				string strItem = vcItems[i].Trim('\0');
				// RunTimer and FlowTimer are the formula spellings of the two timers (see ReversePolish).
				if (strItem.Length == 0 || Misc.IsNumber(strItem) || this.m_vcFunStr.Contains(strItem) || strItem == strName
					|| strItem == "RunTimer" || strItem == "FlowTimer"
					|| this.m_AddConstomVarS.bFindVarByName(strItem) || this.m_MsgPackAddS.gGetMsgSubPackTByName(strItem) != null)
				{
					continue;
				}
				strErrItem = strItem;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes a 0 before a sign that opens the formula, a statement, a bracket or an argument, as
		/// ReversePolish does before compiling, so "-a" reads "0-a".
		/// </summary>
		private void PreFixZeroToExpr(ref string strExpr)
		{
			for (int k = 0; k < strExpr.Length; k++)
			{
				char ch = strExpr[k];
				if (k == 0 && (ch == '+' || ch == '-'))
				{
					strExpr = strExpr.Insert(k, "0");
				}
				if ((ch == '(' || ch == '=' || ch == ',' || ch == ';') && k + 1 < strExpr.Length)
				{
					if (strExpr[k + 1] == '+' || strExpr[k + 1] == '-')
					{
						strExpr = strExpr.Insert(k + 1, "0");
					}
				}
			}
		}

		/// <summary>
		/// Fills the 64 compiler intermediates of inMediateVarS, as mainWindow.SetInterMediateVarID
		/// fills the step's: float, IDs from dwGlbalIDNoMemIn on.
		/// </summary>
		private void SetInterMediateVarID(ref uint dwGlbalIDNoMemIn, ref InterMediateVarS inMediateVarS)
		{
			for (int i = 0; i < inMediateVarS.m_vcInterMediateVars.Length; i++)
			{
				Var var = new Var();
				var.m_dwVarID = (uint)EnumTypeVarID.eInterMediateVarTypeID | ((uint)TagValueType.eValue_float << 20) | dwGlbalIDNoMemIn;
				dwGlbalIDNoMemIn++;
				var.m_btVarType = TagValueType.eValue_float;
				var.m_dwUnit = 2;
				var.m_vcchName = Misc.EnumInterMediateVarTypeToEStr((EnumeInterMediateVarType)i).ToArray<char>();
				var.m_vcchComment = var.m_vcchName;
				var.m_btStatus = 0;
				inMediateVarS.m_vcInterMediateVars[i] = var;
			}
		}

		/// <summary>
		/// The unit is kept in 8 characters (ConstomVar.m_vcchUnit), so a longer one is cut.
		/// </summary>
		private void comboBox_SetVarUnit_Learve(object sender, EventArgs e)
		{
			if (this.comboBox_SetVarUnit.Text.Length > 8)
			{
				this.comboBox_SetVarUnit.Text = this.comboBox_SetVarUnit.Text.Substring(0, 8);
			}
		}

		/// <summary>
		/// A variable name takes letters, digits and '_' only, since the other characters are
		/// operators in a formula; backspace and Ctrl+A/C/V/X pass.
		/// </summary>
		private void itxtstringVarNameControl_KeyPress(object sender, KeyPressEventArgs e)
		{
			char c = e.KeyChar;
			if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_'
				|| c == (char)8 || c == (char)1 || c == (char)3 || c == (char)22 || c == (char)24)
			{
				return;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Returns false on the first pair of sub-packs with the same name after showing an error;
		/// O(n^2) over the list.
		/// </summary>
		private bool bCheckMsgSubPackTSSame(MsgSubPackTS busSubPackTS)
		{
			bool result = true;
			int count = busSubPackTS.m_vcMsgSubPackT.Count<MsgSubPackT>();
			for (int i = 0; i < count; i++)
			{
				string name = new string(busSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
				for (int j = i + 1; j < count; j++)
				{
					string otherName = new string(busSubPackTS.m_vcMsgSubPackT[j].m_vcchName);
					if (name.Equals(otherName))
					{
						MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SetDBCIDError));
						return false;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Compiles a custom variable or function to reverse-Polish code to check it, and shows the
		/// parser's error on failure. An empty name or expression counts as valid.
		/// </summary>
		private bool CheckExprValid(ConstomVar hConstomVar)
		{
			ExcuteCodeS exCode = new ExcuteCodeS();
			ExcuteCodeS exCodeS = new ExcuteCodeS();
			ReversePolish cReverseOrPolish = new ReversePolish();
			FConstVarS fconstVar = new FConstVarS();
			IntConstVarS @const = new IntConstVarS();
			U32ConstVarS constvar = new U32ConstVarS();
			MsgSubPackTS busSubPackTS = new MsgSubPackTS();
			VirtualDBCSwitchVarS vSwitchVar = new VirtualDBCSwitchVarS();
			InterMediateVarS msgSubPackIDVar = new InterMediateVarS();
			// IDs are handed out in fixed bands: message sub-packs start at 16384, intermediate
			// vars at 17384 and custom vars at 18896. The IDs must be set before parsing, because
			// the parser resolves names through them.
			uint startID = 16384U;
			this.CheckMsgPackAddS.TransSubMsgToSubPackTSNew(ref busSubPackTS, vSwitchVar, ref startID, this.m_btsmbusdbcMode);
			startID = 17384U;
			this.SetInterMediateVarID(ref startID, ref msgSubPackIDVar);
			startID = 17896U;
			startID = 18896U;
			this.m_AddConstomVarS.SetVarID(ref startID, this.m_bResetStepMode);
			string text = "";
			text = new string(hConstomVar.m_vcchName);
			// Character arrays may carry NUL padding, so NULs are trimmed before the emptiness
			// tests.
			text = text.Trim("\0".ToCharArray());
			if (text.Length == 0)
			{
				return true;
			}
			string errStr = "";
			string text2 = new string(hConstomVar.m_vcchExpStr);
			text2 = text2.Trim("\0".ToCharArray());
			if (text2.Length == 0)
			{
				return true;
			}
			if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
			{
				// A variable is parsed as an assignment "name=expr" so the result binds to the
				// name; for example x with 1+2 becomes "x=1+2".
				text2 = text + "=" + text2;
				exCodeS.m_vcExcuteCodes.Clear();
				byte b = 0;
				if (hConstomVar.m_btValueType == TagValueType.eValue_float)
				{
					// Parser mode 7 is used only for float variables; every other type parses with
					// 0.
					b = 7;
				}
				if (!cReverseOrPolish.ExplainPoloshUseID(b, ref text2, ref this.m_AddConstomVarS, ref this.m_PtrVarS, ref msgSubPackIDVar, ref fconstVar, ref @const, ref constvar, ref exCodeS, ref busSubPackTS, ref errStr))
				{
					MessageBox.Show(errStr);
					return false;
				}
				cReverseOrPolish.CancelExcuteStatus(exCodeS.m_vcExcuteCodes.Count, ref msgSubPackIDVar, ref exCodeS);
				for (int i = 0; i < exCodeS.m_vcExcuteCodes.Count; i++)
				{
					ExcuteCode code = default(ExcuteCode);
					code = exCodeS.m_vcExcuteCodes[i];
					exCode.m_vcExcuteCodes.Add(code);
				}
			}
			else if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
			{
				string text3 = "";
				// A function body is parsed one statement at a time, split on ';' with empty
				// pieces dropped; any bad statement rejects the whole body.
				string[] array = text2.Split(new string[]
				{
					";"
				}, StringSplitOptions.RemoveEmptyEntries);
				int num = array.Count<string>();
				for (int j = 0; j < num; j++)
				{
					text3 = array[j];
					text3 = text3.Trim("\0".ToCharArray());
					if (text3.Length != 0)
					{
						exCodeS.m_vcExcuteCodes.Clear();
						if (!cReverseOrPolish.ExplainPoloshUseID(0, ref text3, ref this.m_AddConstomVarS, ref this.m_PtrVarS, ref msgSubPackIDVar, ref fconstVar, ref @const, ref constvar, ref exCodeS, ref busSubPackTS, ref errStr))
						{
							MessageBox.Show(errStr);
							return false;
						}
						cReverseOrPolish.CancelExcuteStatus(exCodeS.m_vcExcuteCodes.Count, ref msgSubPackIDVar, ref exCodeS);
						for (int k = 0; k < exCodeS.m_vcExcuteCodes.Count; k++)
						{
							ExcuteCode code2 = default(ExcuteCode);
							code2 = exCodeS.m_vcExcuteCodes[k];
							exCode.m_vcExcuteCodes.Add(code2);
						}
					}
				}
			}
			else if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel)
			{
				// Entries of the ResetDel kind are always rejected.
				errStr = new string(hConstomVar.m_vcchName) + " Var Error!";
				MessageBox.Show(errStr);
				return false;
			}
			return true;
		}

		private void btn_SaveConstomFun_Click(object sender, EventArgs e)
		{
			this.SaveConstomFun();
		}

		/// <summary>
		/// Checks the name (non-empty, no leading digit, not a DBC message name), checks that each
		/// statement ends in a bracket, a space or an identifier character, and compiles the body.
		/// It then replaces the same-named entry or appends a new one with ID 0, and refreshes the
		/// grid.
		/// </summary>
		private bool SaveConstomFun()
		{
			string text2 = "";
			string text3 = "";
			string text4 = "";
			ConstomVar constomVar = new ConstomVar();
			constomVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerFun;
			constomVar.m_dValue = 0f;
			constomVar.m_btValueType = TagValueType.eValue_u32;
			constomVar.m_dwUnit = 255U;
			constomVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Call;
			constomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
			text3 = this.itxtConstomFunName.Text;
			if (text3.Length <= 0)
			{
				MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
				return false;
			}
			for (int i = 0; i <= 9; i++)
			{
				if (text3.StartsWith(i.ToString()))
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
					return false;
				}
			}
			int num = -1;
			bool flag = false;
			for (int j = 0; j < this.m_AddConstomVarS.m_vcConstomVar.Count; j++)
			{
				if (new string(this.m_AddConstomVarS.m_vcConstomVar[j].m_vcchName) == text3)
				{
					flag = true;
					num = j;
					break;
				}
			}
			int k = 0;
			while (k < this.m_vcStringMsgName.Count)
			{
				if (this.m_vcStringMsgName[k] == text3)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSetVarName) + " \"" + text3 + "\" DBC " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomExistRetryInput));
					this.textBox_SetVarName.Focus();
					return false;
				}
				k++;
			}
			if (flag)
			{
				bool flagBuildInVar = true;
				text3 = this.itxtConstomFunName.Text;
				text4 = this.richTextBoxConstomFun.Text;
				// Newlines are removed so a body entered over several lines forms single
				// statements for the split on ';'.
				text4 = text4.Replace("\n", "");
				string text5 = "";
				string expr = "";
				expr = text4;
				this.PreFixZeroToExpr(ref expr);
				string[] array = expr.Split(new string[]
				{
					";"
				}, StringSplitOptions.RemoveEmptyEntries);
				int num2 = array.Count<string>();
				for (int l = 0; l < num2; l++)
				{
					text5 = array[l];
					text5 = text5.Trim("\0".ToCharArray());
					// A statement made only of NULs trims to empty, and indexing Length-1 on it
					// would throw.
					char c = text5[text5.Length - 1];
					if (c != ')' && c != ']' && c != '}')
					{
						if (c != ' ')
						{
							if (c < 'a' || c > 'z')
							{
								if (c < 'A' || c > 'Z')
								{
									if (c < '0' || c > '9')
									{
										if (c != '_')
										{
											MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + " : " + text5 + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
											return false;
										}
									}
								}
							}
						}
					}
				}
				if (this.CheckVarSetValue(text3, ref expr, ref text2))
				{
					constomVar.m_vcchName = text3.ToArray<char>();
					constomVar.m_vcchExpStr = text4.ToArray<char>();
					constomVar.m_vcchComment = constomVar.m_vcchName;
					if (!this.CheckExprValid(constomVar))
					{
						return false;
					}
					if (flagBuildInVar && num >= 0 && num < this.m_AddConstomVarS.m_vcConstomVar.Count)
					{
						// An update keeps the existing ID so references to the variable stay
						// valid.
						constomVar.m_dwVarID = this.m_AddConstomVarS.m_vcConstomVar[num].m_dwVarID;
						this.m_AddConstomVarS.m_vcConstomVar[num] = constomVar;
					}
					this.m_strLastExpression = "";
					this.m_bExpressionEdit = false;
					this.bEditMode = false;
					this.m_bChanged = false;
					this.m_bEdited = true;
				}
				else
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + text2 + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
					return false;
				}
			}
			else
			{
				text3 = this.itxtConstomFunName.Text;
				text4 = this.richTextBoxConstomFun.Text;
				text4 = text4.Replace("\n", "");
				string text6 = "";
				string expr2 = "";
				expr2 = text4;
				this.PreFixZeroToExpr(ref expr2);
				string[] array2 = expr2.Split(new string[]
				{
					";"
				}, StringSplitOptions.RemoveEmptyEntries);
				int num3 = array2.Count<string>();
				for (int m = 0; m < num3; m++)
				{
					text6 = array2[m];
					text6 = text6.Trim("\0".ToCharArray());
					char c2 = text6[text6.Length - 1];
					if (c2 != ')' && c2 != ']' && c2 != '}')
					{
						if (c2 != ' ')
						{
							if (c2 < 'a' || c2 > 'z')
							{
								if (c2 < 'A' || c2 > 'Z')
								{
									if (c2 < '0' || c2 > '9')
									{
										if (c2 != '_')
										{
											MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + " : " + text6 + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
											return false;
										}
									}
								}
							}
						}
					}
				}
				if (this.CheckVarSetValue(text3, ref expr2, ref text2))
				{
					constomVar.m_vcchName = text3.ToArray<char>();
					constomVar.m_vcchExpStr = text4.ToArray<char>();
					constomVar.m_vcchComment = constomVar.m_vcchName;
					constomVar.m_dwVarID = 0U;
					constomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
					if (!this.CheckExprValid(constomVar))
					{
						return false;
					}
					this.m_AddConstomVarS.m_vcConstomVar.Add(constomVar);
					this.m_strLastExpression = "";
					this.m_bExpressionEdit = false;
					this.bEditMode = false;
					this.m_bChanged = false;
					this.m_bEdited = true;
				}
				else
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + text2 + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
					return false;
				}
			}
			this.FreshUIConstomVarList();
			return true;
		}

		/// <summary>
		/// Aux voltage IDs are every third value from 24117320 over 256 channels, up to 24118085;
		/// temperature IDs are offset by one.
		/// </summary>
		private bool bIsAuxVolt(uint dwAuxVarID)
		{
			uint num = 0U;
			bool result = false;
			for (int i = 0; i < 256; i++)
			{
				num = (uint)(24117320L + (long)i * 3L);
				if (dwAuxVarID == num)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		private bool bIsAuxTemp(uint dwAuxVarID)
		{
			uint num = 0U;
			bool result = false;
			for (int i = 0; i < 256; i++)
			{
				num = (uint)(24117321L + (long)i * 3L);
				if (dwAuxVarID == num)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Predefined names fill columns 0-3, four per row, and aux voltage and aux temperature
		/// each show once as a "_?" placeholder. Custom vars use column 4, functions column 5, and
		/// DBC message names columns 6-7, two per row.
		/// </summary>
		private void FreshUIConstomVarList()
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			bool flag = true;
			bool flag2 = true;
			num = this.mCertainAssist.m_nShowCertainVarCount;
			for (int i = this.mCertainAssist.m_nCertainVarCount; i < this.m_AddConstomVarS.m_vcConstomVar.Count; i++)
			{
				if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
				{
					num3++;
				}
				else if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
				{
					num2++;
				}
			}
			// The row count is the largest of ceil(predefined/4), the number of custom vars, the
			// number of functions and ceil(messages/2); for example 10 predefined give 3 rows.
			if (num % 4 > 0)
			{
				num = num / 4 + 1;
			}
			else
			{
				num /= 4;
			}
			if (num < num3)
			{
				num = num3;
			}
			if (num < num2)
			{
				num = num2;
			}
			if (this.m_btsmbusdbcMode > 0)
			{
				int num4 = 0;
				num4 = this.m_vcStringMsgName.Count<string>();
				if (num4 > 0)
				{
					if (num4 % 2 > 0)
					{
						if (num < num4 / 2 + 1)
						{
							num = num4 / 2 + 1;
						}
					}
					else if (num < num4 / 2)
					{
						num = num4 / 2;
					}
				}
			}
			Color backColor = default(Color);
			backColor = Color.FromArgb(243, 243, 243);
			flag = false;
			flag2 = false;
			this.m_nRealRowCount = num;
			this.dataGridView.Rows.Clear();
			// Three spare rows are added, plus five more when a custom list sets the height, so
			// the session entry appended below still has a free row.
			for (int j = 0; j < num + 3; j++)
			{
				string value = "";
				this.dataGridView.Rows.Add();
				for (int k = 0; k < 8; k++)
				{
					this.dataGridView.Rows[j].Cells[k].Value = value;
					if (k <= 3 || k >= 6)
					{
						this.dataGridView.Rows[j].Cells[k].Style.BackColor = backColor;
					}
				}
			}
			int count = this.dataGridView.Rows.Count;
			if (num == num3 || num == num2)
			{
				for (int l = 0; l < 5; l++)
				{
					this.dataGridView.Rows.Add();
					for (int m = 0; m < 8; m++)
					{
						this.dataGridView.Rows[count + l].Cells[m].Value = "";
						if (m <= 3 || m >= 6)
						{
							this.dataGridView.Rows[count + l].Cells[m].Style.BackColor = backColor;
						}
					}
				}
			}
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int num9 = 0;
			int num10 = 0;
			for (int n = 0; n < this.m_AddConstomVarS.m_vcConstomVar.Count; n++)
			{
				if (this.bIsAuxVolt(this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID))
				{
					if (!flag)
					{
						flag = true;
						string value;
						if (multLangMng.GetLangType() == multLangMng.EnumLangType.eLang_Ch)
						{
							value = "辅助电压_?";
						}
						else
						{
							value = "AuxVolt_?";
						}
						this.dataGridView.Rows[num5].Cells[num9].Value = value;
						if (num9 < 3)
						{
							num9++;
						}
						else
						{
							num5++;
							num9 = 0;
						}
					}
				}
				else if (this.bIsAuxTemp(this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID))
				{
					if (!flag2)
					{
						flag2 = true;
						string value;
						if (multLangMng.GetLangType() == multLangMng.EnumLangType.eLang_Ch)
						{
							value = "辅助温度_?";
						}
						else
						{
							value = "AuxTemp_?";
						}
						this.dataGridView.Rows[num5].Cells[num9].Value = value;
						if (num9 < 3)
						{
							num9++;
						}
						else
						{
							num5++;
							num9 = 0;
						}
					}
				}
				else if (this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID != 24118103U && this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID != 24118104U)
				{
					if (this.m_AddConstomVarS.m_vcConstomVar[n].m_btVarSrc == EnumConstomType.eConstomType_Certain)
					{
						string value;
						if (multLangMng.GetLangType() == multLangMng.EnumLangType.eLang_Ch)
						{
							value = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchNameCN);
						}
						else
						{
							value = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchName);
						}
						this.dataGridView.Rows[num5].Cells[num9].Value = value;
						if (num9 < 3)
						{
							num9++;
						}
						else
						{
							num5++;
							num9 = 0;
						}
					}
					else if (this.m_AddConstomVarS.m_vcConstomVar[n].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
					{
						string value = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchName);
						this.dataGridView.Rows[num6++].Cells[4].Value = value;
					}
					else if (this.m_AddConstomVarS.m_vcConstomVar[n].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
					{
						string value = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchName);
						this.dataGridView.Rows[num7++].Cells[5].Value = value;
					}
				}
			}
			// The entry still being edited is shown after the saved ones in its own column.
			if (this.m_sessionCustomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
			{
				string value = new string(this.m_sessionCustomVar.m_vcchName);
				this.dataGridView.Rows[num6++].Cells[4].Value = value;
			}
			else if (this.m_sessionCustomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
			{
				string value = new string(this.m_sessionCustomVar.m_vcchName);
				this.dataGridView.Rows[num7++].Cells[5].Value = value;
			}
			if (this.m_btsmbusdbcMode > 0)
			{
				for (int num11 = 0; num11 < this.m_vcStringMsgName.Count; num11++)
				{
					string value = this.m_vcStringMsgName[num11];
					this.dataGridView.Rows[num8].Cells[num10 + 6].Value = value;
					if (num10 < 1)
					{
						num10++;
					}
					else
					{
						num8++;
						num10 = 0;
					}
				}
				this.richTextBox_Comment.Text = this.strDBCPath;
			}
			this.dataGridView.ClearSelection();
		}

		private void richTextBox_SetVarValue_TextChanged(object sender, EventArgs e)
		{
			// Detaches the handler first because the method clears and re-appends the whole text,
			// which would otherwise raise TextChanged again for every append and recurse.
			this.richTextBox_SetVarValue.TextChanged -= this.richTextBox_SetVarValue_TextChanged;
			// The caret is read before Clear so it can be put back after the text is rebuilt;
			// after inserting a variable name it is moved to just past that name instead.
			int num = this.richTextBox_SetVarValue.SelectionStart;
			string text = this.richTextBox_SetVarValue.Text;
			if (this.m_bAddVar)
			{
				if (this.m_nAddVarPos >= 0)
				{
					num = this.m_nAddVarPos;
					// Moves past the inserted name only when the name fits in the current text;
					// otherwise the caret stays at the insert position.
					if (this.m_nAddVarNameLen + this.m_nAddVarPos <= text.Length)
					{
						num += this.m_nAddVarNameLen;
					}
				}
				this.m_bAddVar = false;
			}
			// An empty last expression marks the first text after a reset, which is taken as the
			// baseline and not counted as an edit; later differing text sets m_bExpressionEdit.
			if (!this.m_strLastExpression.Equals(""))
			{
				if (!text.Equals(this.m_strLastExpression))
				{
					this.m_strLastExpression = text;
					this.m_bExpressionEdit = true;
				}
			}
			else
			{
				this.m_strLastExpression = text;
				this.m_bExpressionEdit = false;
			}
			// Empty text returns early, with the handler reattached and the caret restored, so no
			// colouring runs on nothing.
			if (text.Length == 0)
			{
				this.richTextBox_SetVarValue.Clear();
				this.richTextBox_SetVarValue.TextChanged += this.richTextBox_SetVarValue_TextChanged;
				this.richTextBox_SetVarValue.Focus();
				this.richTextBox_SetVarValue.SelectionStart = num;
				return;
			}
			// The bracket colour table is filled once and reused; entry n colours a bracket at
			// nesting depth n+1.
			if (this.m_vcColor.Count == 0)
			{
				Color item = default(Color);
				item = Color.FromArgb(50, 205, 50);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(0, 0, 139);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(255, 20, 147);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(255, 0, 255);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(218, 165, 32);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(75, 0, 130);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(255, 182, 193);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(199, 21, 112);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(123, 104, 238);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(154, 205, 50);
				this.m_vcColor.Add(item);
				item = Color.FromArgb(188, 143, 143);
				this.m_vcColor.Add(item);
			}
			Color selectionColor = default(Color);
			selectionColor = Color.FromArgb(220, 20, 60);
			this.richTextBox_SetVarValue.Clear();
			char[] array = new char[2];
			array[1] = '\0';
			int num2 = 0;
			char[] array2 = new char[400];
			array2.Initialize();
			List<char> vcChars = new List<char>();
			string text2 = "";
			bool flag = false;
			bool flag2 = false;
			string text3 = "";
			TagValueType varType = TagValueType.eValue_u8;
			if (this.cmb_SetVarType.SelectedIndex >= 0)
			{
				flag = false;
				text3 = this.cmb_SetVarType.SelectedItem.ToString();
				for (int i = 0; i < this.m_vcValueType.Count; i++)
				{
					if (Misc.EnumVarValueTypeToStr(this.m_vcValueType[i]) == text3)
					{
						varType = this.m_vcValueType[i];
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					varType = TagValueType.eValue_u8;
				}
			}
			// Only types other than u8, sz16, sz32 and sz64 get syntax colouring; those four are
			// copied in plain black as one run.
			switch (varType)
			{
			case TagValueType.eValue_u8:
			case TagValueType.eValue_sz16:
				flag2 = false;
				break;
			default:
				if (varType != TagValueType.eValue_sz32 && varType != TagValueType.eValue_sz64)
				{
					flag2 = true;
				}
				else
				{
					flag2 = false;
				}
				break;
			}
			if (flag2)
			{
				// Identifier characters collect in array2 until a bracket, operator or separator
				// ends the token; the token is then written red if it matches an m_vcFunStr entry,
				// black otherwise.
				foreach (char c in text)
				{
					switch (c)
					{
					case '(':
					case '[':
					case '{':
						if (num2 > 0)
						{
							// Clamps the token length to the 400-char buffer before copying the
							// pending token out.
							if (num2 > array2.Length)
							{
								num2 = array2.Length;
							}
							char[] array3 = new char[num2];
							for (int j = 0; j < num2; j++)
							{
								array3[j] = array2[j];
							}
							text2 = new string(array3);
							text2 = text2.Trim();
							bool flag3 = false;
							for (int k = 0; k < this.m_vcFunStr.Count; k++)
							{
								if (text2 == this.m_vcFunStr[k])
								{
									this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
									this.richTextBox_SetVarValue.AppendText(text2);
									flag3 = true;
									break;
								}
							}
							if (!flag3)
							{
								this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
								this.richTextBox_SetVarValue.AppendText(text2);
							}
							num2 = 0;
							Array.Clear(array2, 0, 400);
						}
						// The opening bracket is pushed first, so the stack count is its depth;
						// depth 1 takes m_vcColor[0]. At or beyond the table size, for example 11
						// or more with 11 colours, the fallback crimson is used.
						vcChars.Add(c);
						if (vcChars.Count < 0 || vcChars.Count >= this.m_vcColor.Count)
						{
							this.richTextBox_SetVarValue.SelectionColor = selectionColor;
						}
						else
						{
							this.richTextBox_SetVarValue.SelectionColor = this.m_vcColor[vcChars.Count - 1];
						}
						array[0] = c;
						this.richTextBox_SetVarValue.AppendText(new string(array));
						break;
					case ')':
					case ']':
					case '}':
						if (num2 > 0)
						{
							if (num2 > array2.Length)
							{
								num2 = array2.Length;
							}
							char[] array4 = new char[num2];
							for (int l = 0; l < num2; l++)
							{
								array4[l] = array2[l];
							}
							text2 = new string(array4);
							text2 = text2.Trim();
							bool flag4 = false;
							for (int m = 0; m < this.m_vcFunStr.Count; m++)
							{
								if (text2 == this.m_vcFunStr[m])
								{
									this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
									this.richTextBox_SetVarValue.AppendText(text2);
									flag4 = true;
									break;
								}
							}
							if (!flag4)
							{
								this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
								this.richTextBox_SetVarValue.AppendText(text2);
							}
							num2 = 0;
							Array.Clear(array2, 0, 400);
						}
						// A closer with an empty stack, or one that does not match the top opener,
						// is drawn in the fallback colour and pops nothing, so later pairs keep
						// their depth.
						if (vcChars.Count == 0)
						{
							this.richTextBox_SetVarValue.SelectionColor = selectionColor;
						}
						else if (c == ')' && vcChars[vcChars.Count - 1] == '(')
						{
							// A matched closer takes the same colour as its opener, because the
							// colour is picked from the depth before the pop.
							if (vcChars.Count < this.m_vcColor.Count)
							{
								this.richTextBox_SetVarValue.SelectionColor = this.m_vcColor[vcChars.Count - 1];
							}
							else
							{
								this.richTextBox_SetVarValue.SelectionColor = selectionColor;
							}
							vcChars.RemoveAt(vcChars.Count - 1);
						}
						else if (c == ']' && vcChars[vcChars.Count - 1] == '[')
						{
							if (vcChars.Count < this.m_vcColor.Count)
							{
								this.richTextBox_SetVarValue.SelectionColor = this.m_vcColor[vcChars.Count - 1];
							}
							else
							{
								this.richTextBox_SetVarValue.SelectionColor = selectionColor;
							}
							vcChars.RemoveAt(vcChars.Count - 1);
						}
						else if (c == '}' && vcChars[vcChars.Count - 1] == '{')
						{
							if (vcChars.Count < this.m_vcColor.Count)
							{
								this.richTextBox_SetVarValue.SelectionColor = this.m_vcColor[vcChars.Count - 1];
							}
							else
							{
								this.richTextBox_SetVarValue.SelectionColor = selectionColor;
							}
							vcChars.RemoveAt(vcChars.Count - 1);
						}
						else
						{
							this.richTextBox_SetVarValue.SelectionColor = selectionColor;
						}
						array[0] = c;
						this.richTextBox_SetVarValue.AppendText(new string(array));
						break;
					case ' ':
					case '+':
					case '-':
					case '*':
					case '/':
					case '%':
					case '>':
					case '<':
					case '!':
					case '&':
					case '|':
					case '^':
					case '=':
					case ',':
					case ':':
					case ';':
					case '\n':
						if (num2 > 0)
						{
							if (num2 > array2.Length)
							{
								num2 = array2.Length;
							}
							char[] array5 = new char[num2];
							for (int n = 0; n < num2; n++)
							{
								array5[n] = array2[n];
							}
							text2 = new string(array5);
							text2 = text2.Trim();
							bool flag5 = false;
							for (int num3 = 0; num3 < this.m_vcFunStr.Count; num3++)
							{
								if (text2 == this.m_vcFunStr[num3])
								{
									this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
									this.richTextBox_SetVarValue.AppendText(text2);
									flag5 = true;
									break;
								}
							}
							if (!flag5)
							{
								this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
								this.richTextBox_SetVarValue.AppendText(text2);
							}
							num2 = 0;
							Array.Clear(array2, 0, 400);
						}
						this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
						array[0] = c;
						this.richTextBox_SetVarValue.AppendText(new string(array));
						break;
					default:
						// Characters at or above U+007F count as identifier characters, so
						// non-ASCII names stay inside one token; any other character is written
						// black right away.
						if (c == '_' || c >= '\u007f' || c == '.' || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
						{
							if (num2 >= array2.Length)
							{
								Array.Resize(ref array2, array2.Length * 2);
							}
							array2[num2++] = c;
						}
						else
						{
							this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
							array[0] = c;
							this.richTextBox_SetVarValue.AppendText(new string(array));
						}
						break;
					}
				}
				// Writes the token still pending when the text ends without a separator.
				if (num2 > 0)
				{
					if (num2 > array2.Length)
					{
						num2 = array2.Length;
					}
					char[] array6 = new char[num2];
					for (int num4 = 0; num4 < num2; num4++)
					{
						array6[num4] = array2[num4];
					}
					text2 = new string(array6);
					text2 = text2.Trim();
					bool flag6 = false;
					for (int num5 = 0; num5 < this.m_vcFunStr.Count; num5++)
					{
						if (text2 == this.m_vcFunStr[num5])
						{
							this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
							this.richTextBox_SetVarValue.AppendText(text2);
							flag6 = true;
							break;
						}
					}
					if (!flag6)
					{
						this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
						this.richTextBox_SetVarValue.AppendText(text2);
					}
					num2 = 0;
					Array.Clear(array2, 0, 400);
				}
			}
			else
			{
				if (text.Length > array2.Length)
				{
					array2 = new char[text.Length];
				}
				foreach (char c3 in text)
				{
					char c4 = c3;
					// The plain path writes into a buffer grown to fit the whole text.
					array2[num2++] = c4;
				}
				if (num2 > 0)
				{
					if (num2 > array2.Length)
					{
						num2 = array2.Length;
					}
					char[] array7 = new char[num2];
					for (int num6 = 0; num6 < num2; num6++)
					{
						array7[num6] = array2[num6];
					}
					text2 = new string(array7);
					text2 = text2.Trim("\0".ToCharArray());
					this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
					this.richTextBox_SetVarValue.AppendText(text2);
					num2 = 0;
					Array.Clear(array2, 0, 400);
				}
			}
			// Reattaching must come after all appends; moving it earlier makes each AppendText
			// re-enter this handler.
			this.richTextBox_SetVarValue.TextChanged += this.richTextBox_SetVarValue_TextChanged;
			this.richTextBox_SetVarValue.Focus();
			// Restores the caret saved before the rebuild, since Clear and AppendText move it to
			// the end of the text.
			this.richTextBox_SetVarValue.SelectionStart = num;
			// m_bChanged is raised only while editing or after a real change, not on the first
			// baseline pass.
			if (this.bEditMode || this.m_bExpressionEdit)
			{
				this.m_bChanged = true;
			}
		}
	}
}
