/*
 * Edits a test step's custom variables and custom functions in a dialog, against the step's own
 * variable table and bound bus signals. The constructor keeps both objects, deep-copies the
 * signals for compile checks and gathers the distinct signal names; Load then fills the pick lists
 * and draws the grid. Saving a variable or function checks its name, checks brackets and names
 * with CheckVarSetValue, and compiles it through CheckExprValid. It then replaces or appends the
 * table entry, sets m_bEdited and redraws through FreshUIConstomVarList. Grid clicks wait on a
 * one-shot timer that decides single or double click, and the formula box recolours brackets and
 * function names on each change.
 */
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
				// UpdateStyles applies the styles set above to the control's window.
				this.UpdateStyles();
			}
		}

		/// <summary>
		/// Set once a variable or function is saved or deleted; the step window reads it when the
		/// tab is left, to mark the step file as changed.
		/// </summary>
		public bool m_bEdited = false;
		private ConstomVarS m_AddConstomVarS;           //步骤的自定义变量表
		/// <summary>
		/// The pointer variables passed by reference to the compiler in CheckExprValid.
		/// </summary>
		private PtrVarS m_PtrVarS;
		private MsgSubPackTAddS m_MsgPackAddS;          //绑定到步骤的总线信号
		/// <summary>
		/// Copy of the bound signals for CheckExprValid, which gives them IDs; the step's own signals
		/// keep theirs.
		/// </summary>
		private MsgSubPackTAddS CheckMsgPackAddS = new MsgSubPackTAddS();
		/// <summary>
		/// Supplies m_nShowCertainVarCount and m_nCertainVarCount, which size the predefined
		/// columns and mark where counting of custom entries starts in FreshUIConstomVarList.
		/// </summary>
		private CertainAssistData mCertainAssist;
		private TagBusType m_btsmbusdbcMode;            //总线信号传输模式
		/// <summary>
		/// Shown in richTextBox_Comment whenever the signal columns are drawn.
		/// </summary>
		private string strDBCPath;
		/// <summary>
		/// Passed to SetVarID when CheckExprValid numbers the table before compiling.
		/// </summary>
		private bool m_bResetStepMode;
		private bool m_bReadOnly;
		private ConstomVarS m_CtrlConstomVarS = new ConstomVarS();  //Ctrl 多选的变量
		/// <summary>
		/// Drawn after the table's own entries, in the variable or function column according to its
		/// m_btVarSrc.
		/// </summary>
		private ConstomVar m_sessionCustomVar = new ConstomVar();
		private bool m_bHasSession = false;
		private List<string> m_vcStringMsgName = new List<string>(); //信号名，不重复
		private List<string> m_vcFunStr = new List<string>();       //系统函数名
		/// <summary>
		/// Index i here is item i of cmb_SetVarType, so a selected index maps straight to a type.
		/// </summary>
		private List<TagValueType> m_vcValueType = new List<TagValueType>();
		/// <summary>
		/// Index i here is item i of comboBox_SetVarUnit; SaveConstomVar matches the unit text
		/// against these entries.
		/// </summary>
		private List<EnumUnitType> m_vcUnit = new List<EnumUnitType>();
		private List<Color> m_vcColor = new List<Color>();          //括号按层次的颜色
		/// <summary>
		/// Last formula text seen by the TextChanged handler; empty means no baseline yet, so the
		/// next change only records one and does not count as an edit.
		/// </summary>
		private string m_strLastExpression = "";
		private string strCurrTip = "";
		/// <summary>
		/// Together with m_bExpressionEdit, lets a text change set m_bChanged; each successful save
		/// clears it.
		/// </summary>
		private bool bEditMode = false;
		private bool m_bChanged = false;
		private bool m_bExpressionEdit = false;
		/// <summary>
		/// Set when a name is inserted into the formula, so the next text change puts the caret
		/// after that name (m_nAddVarPos plus m_nAddVarNameLen) and then clears the flag.
		/// </summary>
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
		/// <summary>
		/// Data row count computed by FreshUIConstomVarList, before the blank rows added below the
		/// data.
		/// </summary>
		private int m_nRealRowCount = 0;
		private int m_nClick = 0;                       //0 无，1 单击，2 双击
		private MouseButtons m_MouseButton;
		/// <summary>
		/// One-shot timer built in Load; each elapse hands the stored click count to Timer_Out.
		/// </summary>
		private System.Timers.Timer m_Timer1;

		/// <summary>
		/// Win32 call returning the system double-click interval in milliseconds.
		/// </summary>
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
					// Names are fixed char arrays padded with '\0', so trimming makes "ab\0\0" and
					// "ab" one name.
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
			// A setting outside 200..950 ms is replaced, e.g. 1000 ms becomes 450 ms.
			if (nMills > 950 || nMills < 200)
			{
				nMills = 450;
			}
			this.m_Timer1 = new System.Timers.Timer(nMills);
			this.m_Timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.Timer_Out);
			// With AutoReset off the timer fires once per start, so one click burst gives one
			// dispatch.
			this.m_Timer1.AutoReset = false;

			// Walks the enum from eFun_IF to eFun_Pow by incrementing it. m_vcFunStr then serves
			// both the name check in CheckVarSetValue and the red colouring of function names.
			for (EnumConstomFun eFun = EnumConstomFun.eFun_IF; eFun <= EnumConstomFun.eFun_Pow; eFun++)
			{
				string strFun = Misc.EnumConstomFunToStr(eFun);
				this.m_vcFunStr.Add(strFun);
				this.cmb_SelFun.Items.Add(strFun);
				this.cmb_SelFun1.Items.Add(strFun);
			}
			// The same operator list goes into both operator pickers.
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
			// Item order must follow DBCValueType, as noted above.
			this.comboBox_MsgDataType.Items.AddRange(new string[] { "unsigned", "signed", "float", "double", "fixpoint", "string", "binary" });

			// The four predefined-variable columns share one header; Col5 holds custom variables,
			// Col6 custom functions, and Col7 and Col8 signal names.
			this.Col1.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col2.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col3.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col4.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
			this.Col5.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVar);
			this.Col6.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomFun);
			this.Col7.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCVar);
			this.Col8.HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCVar);
			// Draws the grid once the headers and lists exist.
			this.FreshUIConstomVarList();
		}

		//定时器的定时已到：执行单击或双击
		private void Timer_Out(object source, System.Timers.ElapsedEventArgs e)
		{
			// Taken and cleared in one step before dispatch, so a click during the handler starts
			// a fresh count.
			int nClick = System.Threading.Interlocked.Exchange(ref this.m_nClick, 0);
			// 2 runs the double-click handler and 1 the single-click handler; 0 (no click) does
			// nothing.
			if (nClick == 2)
			{
				// System.Timers.Timer raises Elapsed on a pool thread, so Invoke runs the grid
				// handler on the UI thread and waits for it.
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
			// The name box accepts only letters, digits and '_' (see
			// itxtstringVarNameControl_KeyPress), so only the empty and leading-digit cases are
			// left to check here.
			string strName = this.textBox_SetVarName.Text;
			string strErrItem = "";
			if (strName.Length <= 0)
			{
				MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
				return false;
			}
			// Rejects a leading digit, e.g. "1abc", which a formula would read as a number.
			for (int i = 0; i <= 9; i++)
			{
				if (strName.StartsWith(i.ToString()))
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
					return false;
				}
			}
			ConstomVar hasVar = this.m_AddConstomVarS.gGetConstomVarByName(strName);
			// A signal name, or a table entry of that name that is not a custom variable, blocks
			// the save; an existing custom variable of that name is overwritten further on.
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
			// Float is the fallback when no type is selected.
			constomVar.m_btValueType = TagValueType.eValue_float;
			if (this.cmb_SetVarType.SelectedIndex >= 0)
			{
				constomVar.m_btValueType = this.m_vcValueType[this.cmb_SetVarType.SelectedIndex];
			}
			string strExp = this.richTextBox_SetVarValue.Text;
			string strUnit = this.comboBox_SetVarUnit.Text;
			// 255 stays the unit code unless a numeric variable's unit text matches an entry of
			// m_vcUnit.
			constomVar.m_dwUnit = 255U;
			bool bString = constomVar.m_btValueType == TagValueType.eValue_sz16 || constomVar.m_btValueType == TagValueType.eValue_sz32 || constomVar.m_btValueType == TagValueType.eValue_sz64;
			if (bString)
			{
				// The string width in characters follows the type, e.g. a 40-character text saved
				// as sz32 keeps its first 32.
				int nWidth = (constomVar.m_btValueType == TagValueType.eValue_sz16) ? 16 : ((constomVar.m_btValueType == TagValueType.eValue_sz32) ? 32 : 64);
				if (strExp.Length > nWidth)
				{
					strExp = strExp.Substring(0, nWidth);
				}
				strUnit = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
			}
			else
			{
				// Spaces are dropped from a numeric formula before it is checked and stored.
				strExp = strExp.Replace(" ", "");
				// A start value is taken only when Misc.IsMinusNumber accepts the text, and it is
				// narrowed to float on the way in.
				if (Misc.IsMinusNumber(this.textBox_StartValue.Text))
				{
					constomVar.m_dValue = (float)Convert.ToDouble(this.textBox_StartValue.Text);
				}
				// A typed unit that matches no list entry keeps code 255, though its text is still
				// stored below.
				for (int i = 0; i < this.m_vcUnit.Count; i++)
				{
					if (Misc.EnumUnitTypeToUnitStr(this.m_vcUnit[i]) == strUnit)
					{
						constomVar.m_dwUnit = (uint)this.m_vcUnit[i];
						break;
					}
				}
				// The check runs on a copy with zeros prefixed, while strExp is stored without
				// them.
				string strCheck = strExp;
				this.PreFixZeroToExpr(ref strCheck);
				if (!this.CheckVarSetValue(strName, ref strCheck, ref strErrItem))
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + strErrItem + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
					return false;
				}
			}
			// Applies the 8-character unit limit to string variables too, whose unit text comes
			// from eUnit_None.
			if (strUnit.Length > 8)
			{
				strUnit = strUnit.Substring(0, 8);
			}
			constomVar.m_vcchUnit = strUnit.ToArray<char>();
			constomVar.m_vcchName = strName.ToArray<char>();
			constomVar.m_vcchExpStr = strExp.ToArray<char>();
			// The comment is set to the name.
			constomVar.m_vcchComment = constomVar.m_vcchName;
			// Only numeric variables are compiled; a string variable's text is a value, not a
			// formula.
			if (!bString && !this.CheckExprValid(constomVar))
			{
				return false;
			}
			// Replacing at the same index keeps the variable's place in the table as well as its
			// ID.
			if (hasVar != null)
			{
				constomVar.m_dwVarID = hasVar.m_dwVarID;
				this.m_AddConstomVarS.m_vcConstomVar[this.m_AddConstomVarS.m_vcConstomVar.IndexOf(hasVar)] = constomVar;
			}
			else
			{
				this.m_AddConstomVarS.m_vcConstomVar.Add(constomVar);
			}
			// Clears the editor's edit tracking so the next text change starts from a fresh
			// baseline.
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
			// Stack of open brackets; a closer must match the most recent opener.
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
					// E.g. "(a]" fails at ']' because the top of the stack is '('.
					if (vcOpen.Count == 0 || vcOpen[vcOpen.Count - 1] != chOpen)
					{
						strErrItem = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSyntaxErrorBrackets);
						return false;
					}
					vcOpen.RemoveAt(vcOpen.Count - 1);
				}
			}
			// Openers left over, e.g. "((a)", are an error too.
			if (vcOpen.Count > 0)
			{
				strErrItem = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSyntaxErrorBrackets);
				return false;
			}
			// '.' is not a separator, so "1.5" stays one item and passes Misc.IsNumber; "a==b"
			// splits to "a" and "b".
			string[] vcItems = strExpr.Split(new string[] { "(", ")", "[", "]", "{", "}", "+", "-", "*", "/", ">", "<", "=", "&", "|", "!", "^", ",", " ", "%", ";", "\n", "\r", "\t" }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < vcItems.Length; i++)
			{
				// Each remaining item must be a number, a system function, the variable's own
				// name, a timer, a table entry or a bound signal; the first other item is
				// reported.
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
			// The condition reads the length each pass, so inserted zeros are scanned too. E.g.
			// "f(-x)" becomes "f(0-x)", and "a=+b;-c" becomes "a=0+b;0-c".
			for (int k = 0; k < strExpr.Length; k++)
			{
				char ch = strExpr[k];
				// ch holds the character read before any insert, so after "-a" turns into "0-a"
				// the bracket test below still sees '-' and inserts nothing more.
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
			// Fills every slot of m_vcInterMediateVars in index order.
			for (int i = 0; i < inMediateVarS.m_vcInterMediateVars.Length; i++)
			{
				Var pVar = new Var();
				// Each ID ORs the intermediate type code, the float type code shifted left 20 bits
				// and the running counter. With the counter at 17384, slot 0 gets 17384 in its low
				// bits and slot 1 gets 17385.
				pVar.m_dwVarID = (uint)EnumTypeVarID.eInterMediateVarTypeID | ((uint)TagValueType.eValue_float << 20) | dwGlbalIDNoMemIn;
				dwGlbalIDNoMemIn++;
				pVar.m_btVarType = TagValueType.eValue_float;
				pVar.m_dwUnit = 2;
				// The slot index is cast to EnumeInterMediateVarType, so slot order follows that
				// enum.
				pVar.m_vcchName = Misc.EnumInterMediateVarTypeToEStr((EnumeInterMediateVarType)i).ToArray<char>();
				pVar.m_vcchComment = pVar.m_vcchName;
				pVar.m_btStatus = 0;
				inMediateVarS.m_vcInterMediateVars[i] = pVar;
			}
		}

		/// <summary>
		/// The unit is kept in 8 characters (ConstomVar.m_vcchUnit), so a longer one is cut.
		/// </summary>
		private void comboBox_SetVarUnit_Learve(object sender, EventArgs e)
		{
			// E.g. a 10-character entry keeps its first 8 characters once the box loses focus.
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
			// Marking the key handled drops it, so e.g. '-' or a space never reaches the box.
			e.Handled = true;
		}

		/// <summary>
		/// Reports whether any two signals in busSubPackTS share a name; on the first duplicate
		/// pair found it shows a message and returns false. Names are compared untrimmed, '\0'
		/// padding included.
		/// </summary>
		private bool bCheckMsgSubPackTSSame(MsgSubPackTS busSubPackTS)
		{
			bool result = true;
			int count = busSubPackTS.m_vcMsgSubPackT.Count<MsgSubPackT>();
			for (int i = 0; i < count; i++)
			{
				string name = new string(busSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
				// Starting j at i + 1 compares each pair once.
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
		/// Compiles hConstomVar's formula with ReversePolish against scratch tables built here, the
		/// step's variable table and m_PtrVarS. It shows the compiler's message and returns false
		/// on failure; an empty name or formula passes unchecked.
		/// </summary>
		private bool CheckExprValid(ConstomVar hConstomVar)
		{
			ExcuteCodeS exCode = new ExcuteCodeS();
			ExcuteCodeS exCodeS = new ExcuteCodeS();
			ReversePolish cReverseOrPolish = new ReversePolish();
			FConstVarS fConstVar = new FConstVarS();
			IntConstVarS intConstVar = new IntConstVarS();
			U32ConstVarS u32ConstVar = new U32ConstVarS();
			MsgSubPackTS busSubPackTS = new MsgSubPackTS();
			VirtualDBCSwitchVarS vSwitchVar = new VirtualDBCSwitchVarS();
			InterMediateVarS interMediateVarS = new InterMediateVarS();
			uint startID = 16384U;
			// Numbers the copied signals from the first base; the step's own signals are left as
			// they are.
			this.CheckMsgPackAddS.TransSubMsgToSubPackTSNew(ref busSubPackTS, vSwitchVar, ref startID, this.m_btsmbusdbcMode);
			startID = 17384U;
			this.SetInterMediateVarID(ref startID, ref interMediateVarS);
			startID = 17896U;
			startID = 18896U;
			// Numbers the step's own variable table in place, not a copy, before compiling against
			// it.
			this.m_AddConstomVarS.SetVarID(ref startID, this.m_bResetStepMode);
			string strName = new string(hConstomVar.m_vcchName);
			strName = strName.Trim("\0".ToCharArray());
			if (strName.Length == 0)
			{
				return true;
			}
			string errStr = "";
			string strExpr = new string(hConstomVar.m_vcchExpStr);
			strExpr = strExpr.Trim("\0".ToCharArray());
			if (strExpr.Length == 0)
			{
				return true;
			}
			if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
			{
				// A variable is compiled as an assignment, e.g. name v with formula a+1 gives
				// "v=a+1".
				strExpr = strName + "=" + strExpr;
				exCodeS.m_vcExcuteCodes.Clear();
				// Parse mode 7 is used for float variables and 0 for every other type.
				byte btParseMode = 0;
				if (hConstomVar.m_btValueType == TagValueType.eValue_float)
				{
					btParseMode = 7;
				}
				if (!cReverseOrPolish.ExplainPoloshUseID(btParseMode, ref strExpr, ref this.m_AddConstomVarS, ref this.m_PtrVarS, ref interMediateVarS, ref fConstVar, ref intConstVar, ref u32ConstVar, ref exCodeS, ref busSubPackTS, ref errStr))
				{
					MessageBox.Show(errStr);
					return false;
				}
				// Called after each compile with the number of codes just produced, on the same
				// intermediate table.
				cReverseOrPolish.CancelExcuteStatus(exCodeS.m_vcExcuteCodes.Count, ref interMediateVarS, ref exCodeS);
				for (int i = 0; i < exCodeS.m_vcExcuteCodes.Count; i++)
				{
					exCode.m_vcExcuteCodes.Add(exCodeS.m_vcExcuteCodes[i]);
				}
			}
			else if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
			{
				string strStatement = "";
				// A function body is split on ';', empty pieces are dropped, and each statement is
				// compiled alone with mode 0.
				string[] vcStatements = strExpr.Split(new string[]
				{
					";"
				}, StringSplitOptions.RemoveEmptyEntries);
				int nStatementCount = vcStatements.Count<string>();
				for (int j = 0; j < nStatementCount; j++)
				{
					strStatement = vcStatements[j];
					strStatement = strStatement.Trim("\0".ToCharArray());
					if (strStatement.Length != 0)
					{
						// Cleared before each statement, so every compile starts from an empty
						// code list.
						exCodeS.m_vcExcuteCodes.Clear();
						if (!cReverseOrPolish.ExplainPoloshUseID(0, ref strStatement, ref this.m_AddConstomVarS, ref this.m_PtrVarS, ref interMediateVarS, ref fConstVar, ref intConstVar, ref u32ConstVar, ref exCodeS, ref busSubPackTS, ref errStr))
						{
							MessageBox.Show(errStr);
							return false;
						}
						cReverseOrPolish.CancelExcuteStatus(exCodeS.m_vcExcuteCodes.Count, ref interMediateVarS, ref exCodeS);
						for (int k = 0; k < exCodeS.m_vcExcuteCodes.Count; k++)
						{
							exCode.m_vcExcuteCodes.Add(exCodeS.m_vcExcuteCodes[k]);
						}
					}
				}
			}
			else if (hConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel)
			{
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
		/// Saves the function in the editor, reading its name and body from itxtConstomFunName and
		/// richTextBoxConstomFun. It checks the name, the statement endings, CheckVarSetValue and
		/// CheckExprValid. An entry of the same name is replaced keeping its ID; otherwise the
		/// function is appended with ID 0, and the grid is redrawn.
		/// </summary>
		private bool SaveConstomFun()
		{
			string strErrItem = "";
			string strName = "";
			string strExp = "";
			// Functions are stored as u32, with unit code 255, updated on call.
			ConstomVar constomVar = new ConstomVar();
			constomVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerFun;
			constomVar.m_dValue = 0f;
			constomVar.m_btValueType = TagValueType.eValue_u32;
			constomVar.m_dwUnit = 255U;
			constomVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Call;
			constomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
			strName = this.itxtConstomFunName.Text;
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
			int nFoundIndex = -1;
			bool bFound = false;
			// Finds the first entry with this exact name, whatever its m_btVarSrc. Names are
			// compared untrimmed, so an entry padded with '\0' does not match.
			for (int j = 0; j < this.m_AddConstomVarS.m_vcConstomVar.Count; j++)
			{
				if (new string(this.m_AddConstomVarS.m_vcConstomVar[j].m_vcchName) == strName)
				{
					bFound = true;
					nFoundIndex = j;
					break;
				}
			}
			int k = 0;
			// A signal of the same name blocks the save, as it does for variables.
			while (k < this.m_vcStringMsgName.Count)
			{
				if (this.m_vcStringMsgName[k] == strName)
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSetVarName) + " \"" + strName + "\" DBC " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomExistRetryInput));
					this.textBox_SetVarName.Focus();
					return false;
				}
				k++;
			}
			if (bFound)
			{
				bool flagBuildInVar = true;
				strName = this.itxtConstomFunName.Text;
				strExp = this.richTextBoxConstomFun.Text;
				// Line breaks are removed without a separator, so statements must be split by ';'.
				// E.g. "a=1\nb=2" would read "a=1b=2".
				strExp = strExp.Replace("\n", "");
				string strStatement = "";
				string strCheck = strExp;
				this.PreFixZeroToExpr(ref strCheck);
				string[] vcStatements = strCheck.Split(new string[]
				{
					";"
				}, StringSplitOptions.RemoveEmptyEntries);
				// Each statement must end in a closing bracket, a space, a letter, a digit or '_'.
				// E.g. "x=a+" fails on '+', while "y=f(a)" passes.
				int nStatementCount = vcStatements.Count<string>();
				for (int l = 0; l < nStatementCount; l++)
				{
					strStatement = vcStatements[l];
					strStatement = strStatement.Trim("\0".ToCharArray());
					char c = strStatement[strStatement.Length - 1];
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
											MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + " : " + strStatement + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
											return false;
										}
									}
								}
							}
						}
					}
				}
				// The check runs on the zero-prefixed copy, while the stored body is strExp
				// without the prefixes.
				if (this.CheckVarSetValue(strName, ref strCheck, ref strErrItem))
				{
					constomVar.m_vcchName = strName.ToArray<char>();
					constomVar.m_vcchExpStr = strExp.ToArray<char>();
					constomVar.m_vcchComment = constomVar.m_vcchName;
					if (!this.CheckExprValid(constomVar))
					{
						return false;
					}
					// The replacement keeps the old entry's ID and its index in the table.
					if (flagBuildInVar && nFoundIndex >= 0 && nFoundIndex < this.m_AddConstomVarS.m_vcConstomVar.Count)
					{
						constomVar.m_dwVarID = this.m_AddConstomVarS.m_vcConstomVar[nFoundIndex].m_dwVarID;
						this.m_AddConstomVarS.m_vcConstomVar[nFoundIndex] = constomVar;
					}
					this.m_strLastExpression = "";
					this.m_bExpressionEdit = false;
					this.bEditMode = false;
					this.m_bChanged = false;
					this.m_bEdited = true;
				}
				else
				{
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + strErrItem + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
					return false;
				}
			}
			else
			{
				// No entry has this name: the same checks as above run, then the function is
				// appended.
				strName = this.itxtConstomFunName.Text;
				strExp = this.richTextBoxConstomFun.Text;
				strExp = strExp.Replace("\n", "");
				string strStatement = "";
				string strCheck = strExp;
				this.PreFixZeroToExpr(ref strCheck);
				string[] vcStatements = strCheck.Split(new string[]
				{
					";"
				}, StringSplitOptions.RemoveEmptyEntries);
				int nStatementCount = vcStatements.Count<string>();
				for (int m = 0; m < nStatementCount; m++)
				{
					strStatement = vcStatements[m];
					strStatement = strStatement.Trim("\0".ToCharArray());
					char c = strStatement[strStatement.Length - 1];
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
											MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + " : " + strStatement + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
											return false;
										}
									}
								}
							}
						}
					}
				}
				if (this.CheckVarSetValue(strName, ref strCheck, ref strErrItem))
				{
					constomVar.m_vcchName = strName.ToArray<char>();
					constomVar.m_vcchExpStr = strExp.ToArray<char>();
					constomVar.m_vcchComment = constomVar.m_vcchName;
					// A new function starts with ID 0.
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
					MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomCheckFailed) + strErrItem + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomRetryInput));
					return false;
				}
			}
			// Both branches reach here only after a successful save.
			this.FreshUIConstomVarList();
			return true;
		}

		/// <summary>
		/// True when the ID is one of 256 values spaced by 3 from the base below, for i from 0 to
		/// 255.
		/// </summary>
		private bool bIsAuxVolt(uint dwAuxVarID)
		{
			uint dwID = 0U;
			bool result = false;
			for (int i = 0; i < 256; i++)
			{
				dwID = (uint)(24117320L + (long)i * 3L);
				if (dwAuxVarID == dwID)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		private bool bIsAuxTemp(uint dwAuxVarID)
		{
			uint dwID = 0U;
			bool result = false;
			for (int i = 0; i < 256; i++)
			{
				// The base is one higher than in bIsAuxVolt. The two sets differ modulo 3, so no
				// ID is in both.
				dwID = (uint)(24117321L + (long)i * 3L);
				if (dwAuxVarID == dwID)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the grid. Columns 0-3 hold predefined variables four per row, column 4 custom
		/// variables, column 5 custom functions and columns 6-7 signal names two per row.
		/// </summary>
		private void FreshUIConstomVarList()
		{
			int nRowCount = 0;
			int nFunCount = 0;
			int nVarCount = 0;
			bool bAuxVoltShown = true;
			bool bAuxTempShown = true;
			nRowCount = this.mCertainAssist.m_nShowCertainVarCount;
			// Only entries from m_nCertainVarCount on are counted as custom variables or functions
			// when sizing the grid.
			for (int i = this.mCertainAssist.m_nCertainVarCount; i < this.m_AddConstomVarS.m_vcConstomVar.Count; i++)
			{
				if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
				{
					nVarCount++;
				}
				else if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
				{
					nFunCount++;
				}
			}
			// Rows needed for the predefined names, four per row rounded up, e.g. 10 shown gives 3
			// rows.
			if (nRowCount % 4 > 0)
			{
				nRowCount = nRowCount / 4 + 1;
			}
			else
			{
				nRowCount /= 4;
			}
			if (nRowCount < nVarCount)
			{
				nRowCount = nVarCount;
			}
			if (nRowCount < nFunCount)
			{
				nRowCount = nFunCount;
			}
			// Signals need half their count rounded up, e.g. 7 names need 4 rows. The data row
			// count is the largest of the four needs.
			if (this.m_btsmbusdbcMode > 0)
			{
				int nMsgCount = this.m_vcStringMsgName.Count<string>();
				if (nMsgCount > 0)
				{
					if (nMsgCount % 2 > 0)
					{
						if (nRowCount < nMsgCount / 2 + 1)
						{
							nRowCount = nMsgCount / 2 + 1;
						}
					}
					else if (nRowCount < nMsgCount / 2)
					{
						nRowCount = nMsgCount / 2;
					}
				}
			}
			// Light grey marks the predefined and signal columns; the custom columns 4 and 5 keep
			// the default.
			Color backColor = Color.FromArgb(243, 243, 243);
			bAuxVoltShown = false;
			bAuxTempShown = false;
			this.m_nRealRowCount = nRowCount;
			this.dataGridView.Rows.Clear();
			// Three blank rows follow the data rows.
			for (int j = 0; j < nRowCount + 3; j++)
			{
				string strCellText = "";
				this.dataGridView.Rows.Add();
				for (int k = 0; k < 8; k++)
				{
					this.dataGridView.Rows[j].Cells[k].Value = strCellText;
					if (k <= 3 || k >= 6)
					{
						this.dataGridView.Rows[j].Cells[k].Style.BackColor = backColor;
					}
				}
			}
			int count = this.dataGridView.Rows.Count;
			// When the variable or function column fills every data row, five more blank rows are
			// added. E.g. needs of 3, 5, 2 and 4 rows give 5 data rows, which equal the 5
			// variables, so the grid has 5 + 3 + 5 = 13 rows.
			if (nRowCount == nVarCount || nRowCount == nFunCount)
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
			int nCertainRow = 0;
			int nVarRow = 0;
			int nFunRow = 0;
			int nMsgRow = 0;
			int nCertainCol = 0;
			int nMsgCol = 0;
			for (int n = 0; n < this.m_AddConstomVarS.m_vcConstomVar.Count; n++)
			{
				// All auxiliary voltage entries share one cell, written on the first one met;
				// auxiliary temperatures are handled the same way below.
				if (this.bIsAuxVolt(this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID))
				{
					if (!bAuxVoltShown)
					{
						bAuxVoltShown = true;
						string strCellText;
						if (multLangMng.GetLangType() == multLangMng.EnumLangType.eLang_Ch)
						{
							strCellText = "辅助电压_?";
						}
						else
						{
							strCellText = "AuxVolt_?";
						}
						this.dataGridView.Rows[nCertainRow].Cells[nCertainCol].Value = strCellText;
						// Predefined cells fill a row left to right, then wrap to column 0 of the
						// next row.
						if (nCertainCol < 3)
						{
							nCertainCol++;
						}
						else
						{
							nCertainRow++;
							nCertainCol = 0;
						}
					}
				}
				else if (this.bIsAuxTemp(this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID))
				{
					if (!bAuxTempShown)
					{
						bAuxTempShown = true;
						string strCellText;
						if (multLangMng.GetLangType() == multLangMng.EnumLangType.eLang_Ch)
						{
							strCellText = "辅助温度_?";
						}
						else
						{
							strCellText = "AuxTemp_?";
						}
						this.dataGridView.Rows[nCertainRow].Cells[nCertainCol].Value = strCellText;
						if (nCertainCol < 3)
						{
							nCertainCol++;
						}
						else
						{
							nCertainRow++;
							nCertainCol = 0;
						}
					}
				}
				else if (this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID != 24118103U && this.m_AddConstomVarS.m_vcConstomVar[n].m_dwVarID != 24118104U)
				{
					// Predefined names show in Chinese when the UI language is Chinese.
					if (this.m_AddConstomVarS.m_vcConstomVar[n].m_btVarSrc == EnumConstomType.eConstomType_Certain)
					{
						string strCellText;
						if (multLangMng.GetLangType() == multLangMng.EnumLangType.eLang_Ch)
						{
							strCellText = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchNameCN);
						}
						else
						{
							strCellText = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchName);
						}
						this.dataGridView.Rows[nCertainRow].Cells[nCertainCol].Value = strCellText;
						if (nCertainCol < 3)
						{
							nCertainCol++;
						}
						else
						{
							nCertainRow++;
							nCertainCol = 0;
						}
					}
					else if (this.m_AddConstomVarS.m_vcConstomVar[n].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
					{
						// Custom variables and functions each fill their column downward from row
						// 0, in table order.
						this.dataGridView.Rows[nVarRow++].Cells[4].Value = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchName);
					}
					else if (this.m_AddConstomVarS.m_vcConstomVar[n].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
					{
						this.dataGridView.Rows[nFunRow++].Cells[5].Value = new string(this.m_AddConstomVarS.m_vcConstomVar[n].m_vcchName);
					}
				}
			}
			// The session entry goes below the table's own entries, in the column its source
			// selects.
			if (this.m_sessionCustomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
			{
				this.dataGridView.Rows[nVarRow++].Cells[4].Value = new string(this.m_sessionCustomVar.m_vcchName);
			}
			else if (this.m_sessionCustomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
			{
				this.dataGridView.Rows[nFunRow++].Cells[5].Value = new string(this.m_sessionCustomVar.m_vcchName);
			}
			if (this.m_btsmbusdbcMode > 0)
			{
				for (int nMsg = 0; nMsg < this.m_vcStringMsgName.Count; nMsg++)
				{
					// Signal names alternate between columns 6 and 7, moving down one row after
					// each pair.
					this.dataGridView.Rows[nMsgRow].Cells[nMsgCol + 6].Value = this.m_vcStringMsgName[nMsg];
					if (nMsgCol < 1)
					{
						nMsgCol++;
					}
					else
					{
						nMsgRow++;
						nMsgCol = 0;
					}
				}
				this.richTextBox_Comment.Text = this.strDBCPath;
			}
			// Leaves no cell selected after the redraw.
			this.dataGridView.ClearSelection();
		}

		private void richTextBox_SetVarValue_TextChanged(object sender, EventArgs e)
		{
			// The handler detaches itself because Clear and AppendText below raise TextChanged
			// again. Both exits attach it back.
			this.richTextBox_SetVarValue.TextChanged -= this.richTextBox_SetVarValue_TextChanged;
			// Clearing the box moves the caret, so its position is saved and restored at the end.
			int nCaretPos = this.richTextBox_SetVarValue.SelectionStart;
			string strExpr = this.richTextBox_SetVarValue.Text;
			if (this.m_bAddVar)
			{
				// After a name is inserted the caret goes past it, e.g. "Volt" inserted at 5 puts
				// it at 9, if 9 does not pass the end of the text.
				if (this.m_nAddVarPos >= 0)
				{
					nCaretPos = this.m_nAddVarPos;
					if (this.m_nAddVarNameLen + this.m_nAddVarPos <= strExpr.Length)
					{
						nCaretPos += this.m_nAddVarNameLen;
					}
				}
				this.m_bAddVar = false;
			}
			// The first change only records a baseline; a later text that differs marks the
			// expression as edited.
			if (!this.m_strLastExpression.Equals(""))
			{
				if (!strExpr.Equals(this.m_strLastExpression))
				{
					this.m_strLastExpression = strExpr;
					this.m_bExpressionEdit = true;
				}
			}
			else
			{
				this.m_strLastExpression = strExpr;
				this.m_bExpressionEdit = false;
			}
			// Empty text is not redrawn; the handler is attached again and the caret restored.
			if (strExpr.Length == 0)
			{
				this.richTextBox_SetVarValue.Clear();
				this.richTextBox_SetVarValue.TextChanged += this.richTextBox_SetVarValue_TextChanged;
				this.richTextBox_SetVarValue.Focus();
				this.richTextBox_SetVarValue.SelectionStart = nCaretPos;
				return;
			}
			// The bracket palette of 11 colours is built once, on the first non-empty change.
			if (this.m_vcColor.Count == 0)
			{
				Color bracketColor = Color.FromArgb(50, 205, 50);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(0, 0, 139);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(255, 20, 147);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(255, 0, 255);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(218, 165, 32);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(75, 0, 130);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(255, 182, 193);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(199, 21, 112);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(123, 104, 238);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(154, 205, 50);
				this.m_vcColor.Add(bracketColor);
				bracketColor = Color.FromArgb(188, 143, 143);
				this.m_vcColor.Add(bracketColor);
			}
			// Crimson marks brackets deeper than the palette and closers that match no opener.
			Color selectionColor = Color.FromArgb(220, 20, 60);
			this.richTextBox_SetVarValue.Clear();
			char[] vcOneChar = new char[2];
			vcOneChar[1] = '\0';
			int nTokenLen = 0;
			char[] vcToken = new char[400];
			vcToken.Initialize();
			List<char> vcChars = new List<char>();
			string strToken = "";
			bool bFoundType = false;
			bool bSyntaxColour = false;
			string strValueType = "";
			TagValueType varType = TagValueType.eValue_u8;
			// The type comes from the type picker's text; with nothing selected it stays u8.
			if (this.cmb_SetVarType.SelectedIndex >= 0)
			{
				bFoundType = false;
				strValueType = this.cmb_SetVarType.SelectedItem.ToString();
				for (int i = 0; i < this.m_vcValueType.Count; i++)
				{
					if (Misc.EnumVarValueTypeToStr(this.m_vcValueType[i]) == strValueType)
					{
						varType = this.m_vcValueType[i];
						bFoundType = true;
						break;
					}
				}
				if (!bFoundType)
				{
					varType = TagValueType.eValue_u8;
				}
			}
			// Colouring is on only for numeric types other than u8; u8, sz16, sz32 and sz64 are
			// redrawn as plain black text.
			switch (varType)
			{
			case TagValueType.eValue_u8:
			case TagValueType.eValue_sz16:
				bSyntaxColour = false;
				break;
			default:
				if (varType != TagValueType.eValue_sz32 && varType != TagValueType.eValue_sz64)
				{
					bSyntaxColour = true;
				}
				else
				{
					bSyntaxColour = false;
				}
				break;
			}
			if (bSyntaxColour)
			{
				// Identifier characters collect in vcToken until a bracket, operator or separator
				// ends the token; the token is then written red if it matches an m_vcFunStr entry,
				// black otherwise.
				foreach (char c in strExpr)
				{
					switch (c)
					{
					case '(':
					case '[':
					case '{':
						if (nTokenLen > 0)
						{
							if (nTokenLen > vcToken.Length)
							{
								nTokenLen = vcToken.Length;
							}
							char[] vcTokenChars = new char[nTokenLen];
							for (int j = 0; j < nTokenLen; j++)
							{
								vcTokenChars[j] = vcToken[j];
							}
							strToken = new string(vcTokenChars);
							strToken = strToken.Trim();
							bool bIsFun = false;
							for (int k = 0; k < this.m_vcFunStr.Count; k++)
							{
								if (strToken == this.m_vcFunStr[k])
								{
									this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
									this.richTextBox_SetVarValue.AppendText(strToken);
									bIsFun = true;
									break;
								}
							}
							if (!bIsFun)
							{
								this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
								this.richTextBox_SetVarValue.AppendText(strToken);
							}
							nTokenLen = 0;
							Array.Clear(vcToken, 0, 400);
						}
						// The opener is pushed first, so depth d picks palette entry d - 1. Depths
						// 1 to 10 use entries 0 to 9, and depth 11 or more is crimson.
						vcChars.Add(c);
						if (vcChars.Count < 0 || vcChars.Count >= this.m_vcColor.Count)
						{
							this.richTextBox_SetVarValue.SelectionColor = selectionColor;
						}
						else
						{
							this.richTextBox_SetVarValue.SelectionColor = this.m_vcColor[vcChars.Count - 1];
						}
						vcOneChar[0] = c;
						this.richTextBox_SetVarValue.AppendText(new string(vcOneChar));
						break;
					case ')':
					case ']':
					case '}':
						if (nTokenLen > 0)
						{
							if (nTokenLen > vcToken.Length)
							{
								nTokenLen = vcToken.Length;
							}
							char[] vcTokenChars = new char[nTokenLen];
							for (int l = 0; l < nTokenLen; l++)
							{
								vcTokenChars[l] = vcToken[l];
							}
							strToken = new string(vcTokenChars);
							strToken = strToken.Trim();
							bool bIsFun = false;
							for (int m = 0; m < this.m_vcFunStr.Count; m++)
							{
								if (strToken == this.m_vcFunStr[m])
								{
									this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
									this.richTextBox_SetVarValue.AppendText(strToken);
									bIsFun = true;
									break;
								}
							}
							if (!bIsFun)
							{
								this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
								this.richTextBox_SetVarValue.AppendText(strToken);
							}
							nTokenLen = 0;
							Array.Clear(vcToken, 0, 400);
						}
						// A closer with nothing open is crimson.
						if (vcChars.Count == 0)
						{
							this.richTextBox_SetVarValue.SelectionColor = selectionColor;
						}
						else if (c == ')' && vcChars[vcChars.Count - 1] == '(')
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
						vcOneChar[0] = c;
						this.richTextBox_SetVarValue.AppendText(new string(vcOneChar));
						break;
					// Separators and operators end any pending token and are written in black.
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
						if (nTokenLen > 0)
						{
							if (nTokenLen > vcToken.Length)
							{
								nTokenLen = vcToken.Length;
							}
							char[] vcTokenChars = new char[nTokenLen];
							for (int n = 0; n < nTokenLen; n++)
							{
								vcTokenChars[n] = vcToken[n];
							}
							strToken = new string(vcTokenChars);
							strToken = strToken.Trim();
							bool bIsFun = false;
							for (int k = 0; k < this.m_vcFunStr.Count; k++)
							{
								if (strToken == this.m_vcFunStr[k])
								{
									this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
									this.richTextBox_SetVarValue.AppendText(strToken);
									bIsFun = true;
									break;
								}
							}
							if (!bIsFun)
							{
								this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
								this.richTextBox_SetVarValue.AppendText(strToken);
							}
							nTokenLen = 0;
							Array.Clear(vcToken, 0, 400);
						}
						this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
						vcOneChar[0] = c;
						this.richTextBox_SetVarValue.AppendText(new string(vcOneChar));
						break;
					default:
						// Identifier characters are '_', '.', letters, digits and anything from
						// U+007F up, so e.g. Chinese names form one token.
						if (c == '_' || c >= '\u007f' || c == '.' || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
						{
							if (nTokenLen >= vcToken.Length)
							{
								// The token buffer doubles when full, e.g. 400 to 800, so long
								// names are kept whole.
								Array.Resize(ref vcToken, vcToken.Length * 2);
							}
							vcToken[nTokenLen++] = c;
						}
						else
						{
							this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
							vcOneChar[0] = c;
							this.richTextBox_SetVarValue.AppendText(new string(vcOneChar));
						}
						break;
					}
				}
				// Writes out a token still pending at the end of the text.
				if (nTokenLen > 0)
				{
					if (nTokenLen > vcToken.Length)
					{
						nTokenLen = vcToken.Length;
					}
					char[] vcTokenChars = new char[nTokenLen];
					for (int j = 0; j < nTokenLen; j++)
					{
						vcTokenChars[j] = vcToken[j];
					}
					strToken = new string(vcTokenChars);
					strToken = strToken.Trim();
					bool bIsFun = false;
					for (int k = 0; k < this.m_vcFunStr.Count; k++)
					{
						if (strToken == this.m_vcFunStr[k])
						{
							this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(255, 0, 0);
							this.richTextBox_SetVarValue.AppendText(strToken);
							bIsFun = true;
							break;
						}
					}
					if (!bIsFun)
					{
						this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
						this.richTextBox_SetVarValue.AppendText(strToken);
					}
					nTokenLen = 0;
					Array.Clear(vcToken, 0, 400);
				}
			}
			else
			{
				// The plain path grows the buffer to the text length so the whole text fits in one
				// pass.
				if (strExpr.Length > vcToken.Length)
				{
					vcToken = new char[strExpr.Length];
				}
				foreach (char c in strExpr)
				{
					// The plain path writes into a buffer grown to fit the whole text.
					vcToken[nTokenLen++] = c;
				}
				if (nTokenLen > 0)
				{
					if (nTokenLen > vcToken.Length)
					{
						nTokenLen = vcToken.Length;
					}
					char[] vcTokenChars = new char[nTokenLen];
					for (int j = 0; j < nTokenLen; j++)
					{
						vcTokenChars[j] = vcToken[j];
					}
					strToken = new string(vcTokenChars);
					// Only '\0' is trimmed here, so the plain text keeps its spaces.
					strToken = strToken.Trim("\0".ToCharArray());
					this.richTextBox_SetVarValue.SelectionColor = Color.FromArgb(0, 0, 0);
					this.richTextBox_SetVarValue.AppendText(strToken);
					nTokenLen = 0;
					// The buffer is never shorter than 400, so clearing 400 entries stays in
					// range.
					Array.Clear(vcToken, 0, 400);
				}
			}
			this.richTextBox_SetVarValue.TextChanged += this.richTextBox_SetVarValue_TextChanged;
			this.richTextBox_SetVarValue.Focus();
			this.richTextBox_SetVarValue.SelectionStart = nCaretPos;
			// m_bChanged is set only while editing or after a real change to the formula.
			if (this.bEditMode || this.m_bExpressionEdit)
			{
				this.m_bChanged = true;
			}
		}
	}
}
