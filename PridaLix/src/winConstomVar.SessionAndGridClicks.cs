/*
 * Lets the custom-variable editor form stage a variable or function definition and react to clicks
 * in its variable grid. Mouse-down stores the clicked cell in m_nRow and m_nCol, and
 * dataGridView_CellClick and dataGridView_CellDoubleClick read those fields instead of event
 * arguments. A click shows the cell's entry in one of three panels: columns 0-3 hold read-only
 * built-in variables, column 4 custom variables, column 5 custom functions, and columns 6-7 DBC
 * messages. A double-click inserts the cell's name at the caret of the expression being edited.
 * The save methods check the typed name, fill m_sessionCustomVar and set m_bHasSession. State
 * shared across handlers includes m_btCurEditVarType (0 view only, 1 variable, 2 function),
 * m_bExpressionEdit, bEditMode, m_bChanged and m_bReadOnly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Timers;

namespace PridaLix
{
    public partial class winConstomVar : Form
    {
        //函数功能(Save按钮、函数修改点击事件)
        private void saveSessionVar()
        {
            /*
             * 判断控件中变量的内容是否正确，如果是正确的，则存到Var临时变量，将 m_bHasSession 设为 true
             * 而是否真正保存在 AuxItem里面，取decide于用户在测试步骤菜单里菜单保存按钮
             */
            string strTmp = "";
            string value = "";
            string Name = "";
            string expItem = "";

            // The expression is read once here. The string-type branch below stores it as typed,
            // while the numeric branch reads the box again and strips spaces.
            expItem = richTextBox_SetVarValue.Text;
            value = expItem;
            bool bOk = false;

            // These two fields are written before any check, so they stay changed even when
            // validation below rejects the input and returns.
            m_sessionCustomVar.m_dwUnit = 255u;
            m_sessionCustomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;

            strTmp = this.textBox_SetVarName.Text;
            Name = this.textBox_SetVarName.Text;
            //严查以数字开头
            if (strTmp.Length <= 0)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                return;
            }
            else
            {
                // Checks the ten digit prefixes "0" to "9" one by one. For example, "1abc" is
                // rejected here, while "abc1" passes.
                for (int i = 0; i <= 9; i++ )
                {
                    if (Name.StartsWith(i.ToString()))
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                        return;
                    }
                }
            }
            //查询用户变量是否已经被定义
            bOk = false;
            // bOk becomes true when the name matches an existing custom variable. In that case the
            // final block is skipped and nothing more is stored, with no message shown.
            for (int i = 0; i < m_AddConstomVarS.m_vcConstomVar.Count; i++)
            {
                string s = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                if (s == strTmp)
                {
                    bOk = true;
                    break;
                }
            }

            //如果DBC中有对该变量的定义，则报错
            for (int i = 0; i < m_vcStringMsgName.Count; i++)
            {
                // A name that equals a DBC message name is rejected, and focus returns to the name
                // box so it can be retyped.
                if (m_vcStringMsgName[i] == strTmp)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSetVarName) + " \"" +
                                        strTmp + "\" DBC " +
                                        multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomExistRetryInput));

                    this.textBox_SetVarName.Focus();
                    return;
                }
            }

            if (!bOk)
            {
                // Custom variables with auto update checked get the automatic update time.
                // Otherwise they update only when called.
                if (checkBoxAutoUpdate.Checked)
                {
                    m_sessionCustomVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Auto;
                }
                else
                {
                    m_sessionCustomVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Call;
                }
                m_sessionCustomVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar;

                string strComBox = "";
                // Float is the default when no type is selected. A selected item that matches no
                // entry in m_vcValueType falls back to u8.
                TagValueType varValueType = TagValueType.eValue_float;

                if (this.cmb_SetVarType.SelectedIndex >= 0)
                {
                    //获取选择的变量类型
                    bOk = false;
                    strComBox = this.cmb_SetVarType.SelectedItem.ToString();
                    for (int i = 0; i < m_vcValueType.Count; i++)
                    {
                        // The selection is matched by comparing display strings, so the combo
                        // items must use the same text that Misc.EnumVarValueTypeToStr returns.
                        if (Misc.EnumVarValueTypeToStr(m_vcValueType[i]) == strComBox)
                        {
                            varValueType = m_vcValueType[i];
                            bOk = true;
                            break;
                        }
                    }
                    if (!bOk)
                    {
                        varValueType = TagValueType.eValue_u8;
                    }
                }

                //保存输入信息
                if (varValueType >= 0)
                {
                    // String-typed variables keep the expression text as their content, capped at
                    // the type's size. For example, 20 typed characters under sz16 keep the first
                    // 16, and 10 characters stay as they are.
                    if (varValueType == TagValueType.eValue_sz16 || varValueType == TagValueType.eValue_sz32 || varValueType == TagValueType.eValue_sz64)
                    {
                        int fLen = expItem.Length;
                        if (varValueType == TagValueType.eValue_sz16)
                        {
                            if (fLen >= 16)
                            {
                                expItem = expItem.Substring(0, 16);
                            }
                        }
                        else if (varValueType == TagValueType.eValue_sz32)
                        {

                            if (fLen >= 32)
                            {
                                expItem = expItem.Substring(0, 32);
                            }
                        }
                        else if (varValueType == TagValueType.eValue_sz64)
                        {
                            if (fLen >= 64)
                            {
                                expItem = expItem.Substring(0, 64);
                            }
                        }
                        m_sessionCustomVar.m_vcchExpStr = expItem.ToArray();
                        m_sessionCustomVar.m_dwUnit = 255u;
                        // String variables always take the "no unit" text, cut to 8 characters,
                        // and unit code 255. The unit combo is not read on this path.
                        strTmp = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
                        string strM_Unit = strTmp;
                        if (strM_Unit.Length > 8)
                        {
                            strM_Unit = strM_Unit.Substring(0, 8);
                        }
                        // String variables store a zero value and skip the start value box
                        // entirely. The return below ends the method before the numeric path.
                        m_sessionCustomVar.m_dwVarID = 0;
                        m_sessionCustomVar.m_dValue = 0;
                        m_sessionCustomVar.m_vcchUnit = strM_Unit.ToArray();
                        m_sessionCustomVar.m_btValueType = varValueType;
                        m_sessionCustomVar.m_vcchName = Name.ToArray();
                        // The comment is set to the same character array as the name.
                        m_sessionCustomVar.m_vcchComment = m_sessionCustomVar.m_vcchName;
                        m_sessionCustomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
                        // Clearing these flags ends the edit session. A later grid click is then
                        // no longer blocked by the "save first" check, and double-click insertion
                        // stops until m_bChanged is set again.
                        m_strLastExpression = "";
                        m_bExpressionEdit = false;
                        bEditMode = false;
                        m_bChanged = false;
                        m_bHasSession = true;
                        return;
                    }
                    strTmp = this.textBox_SetVarName.Text; ;
                    Name = strTmp;
                    string sExp = "";
                    value = richTextBox_SetVarValue.Text;
                    // All spaces are removed from numeric expressions, so "a + b" is stored as
                    // "a+b".
                    sExp = value.Replace(" ", "");
                    //获取初值
                    strTmp = this.textBox_StartValue.Text;
                    double m_fConstomValue = 0;
                    // The start value is converted only when Misc.IsMinusNumber accepts the text.
                    // Any other text, including an empty box, gives 0.
                    if (Misc.IsMinusNumber(strTmp))
                    {
                        m_fConstomValue = Convert.ToDouble(strTmp);
                    }
                    else
                    {
                        m_fConstomValue = 0;
                    }
                    //获取单位
                    string strUnit = "";
                    if (comboBox_SetVarUnit.SelectedIndex >= 0)
                    {
                        bOk = false;
                        strTmp = this.comboBox_SetVarUnit.Text;
                        // The unit text is matched against each unit in m_vcUnit. On a match, the
                        // enum's numeric value becomes m_dwUnit.
                        for (int i = 0; i < m_vcUnit.Count; i++)
                        {
                            if (Misc.EnumUnitTypeToUnitStr(m_vcUnit[i]) == strTmp)
                            {
                                m_sessionCustomVar.m_dwUnit = (uint)m_vcUnit[i];
                                strTmp = Misc.EnumUnitTypeToUnitStr(m_vcUnit[i]);
                                bOk = true;
                                break;
                            }
                        }
                        if (!bOk)
                        {
                            // Unit text that is not in the list is kept as typed, with unit code
                            // 255.
                            m_sessionCustomVar.m_dwUnit = 255u;
                            strTmp = this.comboBox_SetVarUnit.Text;
                        }
                    }
                    else
                    {
                        // With no unit selected, the combo's current text is used, which may be
                        // typed or empty, and the unit code is 255.
                        m_sessionCustomVar.m_dwUnit = 255u;
                        strTmp = this.comboBox_SetVarUnit.Text;
                    }

                    strUnit = strTmp;
                    // Unit text is capped at 8 characters. For example, "kilowatthour" becomes
                    // "kilowatt".
                    if (strUnit.Length > 8)
                    {
                        strUnit = strUnit.Substring(0, 8);
                    }
                    // The start value is narrowed to single precision here, so a value such as 0.1
                    // is stored as the nearest float.
                    m_sessionCustomVar.m_dValue = (float)m_fConstomValue;
                    m_sessionCustomVar.m_vcchUnit = strUnit.ToArray();
                    m_sessionCustomVar.m_btValueType = varValueType;
                    m_sessionCustomVar.m_vcchName = Name.ToArray();
                    m_sessionCustomVar.m_vcchExpStr = sExp.ToArray();
                    m_sessionCustomVar.m_vcchComment = m_sessionCustomVar.m_vcchName;
                    m_sessionCustomVar.m_dwVarID = 0;
                    m_sessionCustomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
                    // Marks the staged definition as ready. The stored item list is not touched
                    // here.
                    m_bHasSession = true;
                    m_strLastExpression = "";
                    m_bExpressionEdit = false;
                    bEditMode = false;
                    m_bChanged = false;
                }
            }
        }

        /*
         * 判断控件中变量的内容是否正确，如果是正确的，则存保存变量，将 m_bHasSession 设为 true
         * 而是否真正保存在 AuxItem里面，取decide于用户在测试步骤菜单里菜单保存按钮
         */
        private void saveSessionFun()
        {
            string strTmp = "";
            string strName = "";
            string sExp = "";

            // Fields that are fixed for every function are set before validation: value 0, u32
            // type, unit 255 and update on call. They are therefore overwritten even when
            // validation fails.
            m_sessionCustomVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerFun;
            m_sessionCustomVar.m_dValue = 0;
            m_sessionCustomVar.m_btValueType = TagValueType.eValue_u32;
            m_sessionCustomVar.m_dwUnit = 255u;
            m_sessionCustomVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Call;
            m_sessionCustomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;

            strName = this.itxtConstomFunName.Text;
            //严查以数字开头
            if (strName.Length <= 0)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                return;
            }
            else
            {
                for (int i = 0; i <= 9; i++)
                {
                    if (strName.StartsWith(i.ToString()))
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                        return;
                    }
                }
            }
            //查询用户变量是否已经被定义
            bool bOk = false;
            // A name already used by a custom variable or function makes bOk true. The definition
            // is then silently not staged.
            for (int i = 0; i < m_AddConstomVarS.m_vcConstomVar.Count; i++)
            {
                string s = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                if (s == strName)
                {
                    bOk = true;
                    break;
                }
            }

            //如果DBC中有对该变量的定义，则报错
            for (int i = 0; i < m_vcStringMsgName.Count; i++)
            {
                if (m_vcStringMsgName[i] == strName)
                {
                    strTmp = strName;
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSetVarName) + " \"" +
                                        strTmp + "\" DBC " +
                                        multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomExistRetryInput));

                    this.itxtConstomFunName.Focus();
                    return;
                }
            }

            if (!bOk)
            {
                strName = this.itxtConstomFunName.Text;
                // The function expression is stored exactly as typed, with no space stripping and
                // no length cap, unlike variable expressions.
                sExp = this.richTextBoxConstomFun.Text;
                m_sessionCustomVar.m_vcchName = strName.ToArray();
                m_sessionCustomVar.m_vcchExpStr = sExp.ToArray();
                m_sessionCustomVar.m_vcchComment = m_sessionCustomVar.m_vcchName;
                m_sessionCustomVar.m_dwVarID = 0;
                m_sessionCustomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
                m_strLastExpression = "";
                m_bExpressionEdit = false;
                bEditMode = false;
                m_bChanged = false;
                m_bHasSession = true;
            }
        }

        /// <summary>
        /// Uses m_nRow and m_nCol as set by dataGridView_CellMouseDown, so it must run only after
        /// that handler has stored the cell. It is called directly from mouse-down, and the handler
        /// of m_Timer1 may call it too.
        /// </summary>
        private void dataGridView_CellClick()
        {
            string value;

            if ((m_nRow < 0) ||
                (m_nCol < 0))
            {
                return;
            }
            // Only the eight grid columns 0-7 carry variables, and later code indexes the grid
            // with these values.
            if (m_nCol > 7)
            {
                return;
            }


            // Any tooltip shown over the grid is hidden before the panels change.
            toolTip1.Hide(dataGridView);

            //检查当前是否已经保存，如果没有，则提示请先保存，防止用户错误的双击变量导致表达式编辑框中的值丢失
            if (m_bExpressionEdit)
            {
                string s;
                string s1;
                // While an expression edit is pending, clicking the cell that holds the name being
                // edited does nothing. Clicking any other cell turns both save buttons red and
                // deselects that cell instead of loading it, so the unsaved expression is not
                // replaced.
                s = Convert.ToString(dataGridView[m_nCol, m_nRow].Value);
                // Edit type 1 compares against the variable name box and type 2 against the
                // function name box. Any other type falls back to the variable name box.
                if (m_btCurEditVarType == 1)
                {
                    s1 = textBox_SetVarName.Text;
                }
                else if (m_btCurEditVarType == 2)
                {
                    s1 = itxtConstomFunName.Text;
                }
                else
                {
                    s1 = textBox_SetVarName.Text;
                }

                if (!s.Equals(s1))
                {
                    btn_Save.BackColor = Color.Red;
                    btn_Save.Text = "Save (Save First!)";

                    btn_SaveConstomFun.BackColor = Color.Red;
                    btn_SaveConstomFun.Text = "Save (Save First!)";

                    dataGridView[m_nCol, m_nRow].Selected = false;
                }
                // This return applies whether or not the names matched, so no panel is reloaded
                // during a pending edit.
                return;
            }
            else
            {
                // With no pending edit, the warning colours from an earlier blocked click are
                // reset to the normal control colour.
                btn_Save.BackColor = System.Drawing.SystemColors.Control;
                btn_SaveConstomFun.BackColor = System.Drawing.SystemColors.Control;

                btnAbandon.BackColor = System.Drawing.SystemColors.Control;     // 放弃背景 颜色
                btnFunAbandon.BackColor = System.Drawing.SystemColors.Control;     // 放弃背景 颜色

                bEditMode = false;
            }

            // An empty cell loads nothing. For the DBC columns the message panel is also cleared
            // so it does not keep showing an earlier message.
            if (dataGridView[m_nCol, m_nRow].Value == null)
            {
                if ((m_nCol == 6) || (m_nCol == 7))
                {
                    ClearDBCVarShowGroup();
                }
                return;
            }
            value = dataGridView[m_nCol, m_nRow].Value.ToString();

            //变量辅助电压
            switch (m_nCol)
            {
                // Columns 0-3 only display built-in variables. Type 0 means a later double-click
                // inserts nothing, and the group box, save button and expression box are disabled
                // at the end of this case.
                case 0:
                case 1:
                case 2:
                case 3:
                    {
                        m_btCurEditVarType = 0;
                        if (!value.Equals(""))
                        {
                            // Placeholder cells in English or Chinese fill the panel with a sample
                            // name ending in "_n", a unit, the float type and explanatory text in
                            // place of an expression. Voltage gets the volt unit, while
                            // temperature and pressure get no unit.
                            if (value.Equals("AuxVolt_?") || value.Equals("辅助电压_?"))//辅助电压
                            {
                                m_strLastExpression = "";
                                m_bExpressionEdit = false;
                                textBox_SetVarName.Text = "AuxVolt_n";
                                comboBox_SetVarUnit.Text = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                                cmb_SetVarType.SelectedIndex = getCmbVarTypeIndex(TagValueType.eValue_float);
                                value = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxVoltComment);


                                richTextBox_SetVarValue.Text = value;
                             }
                            else if (value.Equals("AuxTemp_?") || value.Equals("辅助温度_?"))//辅助温度
                            {
                                m_strLastExpression = "";
                                m_bExpressionEdit = false;
                                textBox_SetVarName.Text = "AuxTemp_n";
                                comboBox_SetVarUnit.Text = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
                                cmb_SetVarType.SelectedIndex = getCmbVarTypeIndex(TagValueType.eValue_float);
                                value = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxTempComment);
                            
                                richTextBox_SetVarValue.Text = value;
                            }
                            else if (value.Equals("AuxPressure_?") || value.Equals("辅助压力_?"))//辅助压力
                            {
                                m_strLastExpression = "";
                                m_bExpressionEdit = false;
                                textBox_SetVarName.Text = "AuxPressure_n";
                                comboBox_SetVarUnit.Text = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
                                cmb_SetVarType.SelectedIndex = getCmbVarTypeIndex(TagValueType.eValue_float);
                                value = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxTempComment);

                                richTextBox_SetVarValue.Text = value;
                            }
                            else
                            {
                                ConstomVar cv = new ConstomVar();
                                // Other built-in names are looked up by name and the current UI
                                // language. An unknown name clears the panel.
                                cv = m_AddConstomVarS.gGetCertainVarByName(value, multLangMng.GetLangType());
                                if (cv != null)
                                {
                                    UpdateCertainInfo(cv);
                                }
                                else
                                {
                                    //如果接近值为空这里请用户增加变量
                                    ClearVarInfo();
                                    btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
                                }
                            }
                        }
                        else
                        {
                            //如果接近值为空这里请用户增加变量
                            ClearVarInfo();
                            btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
                        }
                        gpbConstomInfo.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
                        gpbConstomInfo.Visible = true;
                        gpbConstomInfo.Enabled = false;

                        gpbDBCVarPros.Visible = false;
                        gpbConstomFun.Visible = false;

                        btn_Save.Enabled = false;
                        richTextBox_SetVarValue.Enabled = false;
                    }
                    break;
                //变量自定义变量
                case 4:
                    {
                        // Column 4 shows the custom-variable panel. It sets edit type 1, which
                        // later function, operator and double-click inserts use to pick the
                        // variable expression box.
                        gpbConstomInfo.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVar);
                        gpbConstomInfo.Visible = true;
                        gpbConstomInfo.Enabled = true;
                        richTextBox_SetVarValue.Visible = true;

                        gpbConstomFun.Visible = false;
                        gpbDBCVarPros.Visible = false;
                        m_btCurEditVarType = 1;
                        if (!value.Equals(""))
                        {
                            ConstomVar cv = new ConstomVar();
                            cv = m_AddConstomVarS.gGetConstomVarByName(value);
                            if (cv != null)
                            {
                                // Fills the panel from the found variable and passes it to
                                // bCopyCtrlConstomVarS.
                                UpdateConstomVarInfo(cv);
                                bCopyCtrlConstomVarS(cv);

                                if (!m_bReadOnly)
                                {
                                    btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSaveExpr);
                                }
                                else
                                {
                                    // In read-only mode the save button shows a number taken from
                                    // the variable ID: the low 20 bits times 4, printed as eight
                                    // hex digits. For example, ID 0x00100005 masks to 0x5, which
                                    // times 4 is 0x14 and shows as "[00000014]". The largest
                                    // result, 0x3FFFFC, fits in a uint.
                                    uint time;
                                    uint id;
                                    id = cv.m_dwVarID;
                                    id = id & 0xfffff;
                                    time = id * 4;
                                    btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVar) + "\n\n[" + time.ToString("x8") + "]";
                                }
                            }
                            else
                            {
                                ClearVarInfo();
                                btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSaveExpr);
                            }
                        }
                        else
                        {
                            ClearVarInfo();
                            btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSaveExpr);
                        }

                        // Editing is enabled only when the form is not read-only. The button text
                        // above is set before this step.
                        if (!m_bReadOnly)
                        {
                            btn_Save.Enabled = true;
                            richTextBox_SetVarValue.Enabled = true;
                        }
                        else
                        {
                            btn_Save.Enabled = false;
                            richTextBox_SetVarValue.Enabled = false;
                        }

                    }
                    break;
                //变量自定义接口
                case 5:
                    {
                        // Column 5 shows the custom-function panel and sets edit type 2. The found
                        // entry is loaded the same way as in column 4, but without the read-only
                        // ID display.
                        gpbConstomFun.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomFun);
                        gpbConstomFun.Visible = true;
                        gpbConstomFun.Enabled = true;

                        gpbConstomInfo.Visible = false;
                        gpbDBCVarPros.Visible = false;

                        m_btCurEditVarType = 2;
                        if (!value.Equals(""))
                        {
                            ConstomVar cv = new ConstomVar();
                            cv = m_AddConstomVarS.gGetConstomVarByName(value);
                            if (cv != null)
                            {
                                UpdateConstomFunInfo(cv);
                                bCopyCtrlConstomVarS(cv);
                            }
                            else
                            {
                                ClearConstomFunInfo();
                            }
                        }
                        else
                        {
                            ClearConstomFunInfo();
                        }

                        if (!m_bReadOnly)
                        {
                            btn_SaveConstomFun.Enabled = true;
                            richTextBoxConstomFun.Enabled = true;
                        }
                        else
                        {
                            btn_SaveConstomFun.Enabled = false;
                            richTextBoxConstomFun.Enabled = false;
                        }
                    }
                    break;
                case 6:
                case 7:
                    {
                        if (!value.Equals(""))
                        {
                            // Message lookup runs only outside SMBus mode. In SMBus mode a
                            // non-empty cell leaves the DBC panel as it was, while an empty cell
                            // still clears it.
                            if (m_btsmbusdbcMode != TagBusType.eModeSMBus)
                            {
                                MsgSubPackT ms = new MsgSubPackT();
                                ms = m_MsgPackAddS.gGetMsgSubPackTByName(value);
                                if (ms != null)
                                {
                                    UpdateDBCVarShowGroup(ms);
                                }
                                else
                                {
                                    ClearDBCVarShowGroup();
                                }
                            }
                        }
                        else
                        {
                            ClearDBCVarShowGroup();
                        }

                        // DBC entries are shown in a disabled panel with edit type 0, so they
                        // cannot be edited from here.
                        m_btCurEditVarType = 0;
                        gpbConstomInfo.Visible = false;
                        gpbConstomFun.Visible = false;

                        gpbDBCVarPros.Visible = true;
                        gpbDBCVarPros.Enabled = false;

                    }
                    break;
                // Columns are limited to 0-7 above, and every one of them has a case.
                default:
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomNotSelImportVar));
                    break;

            }

            // Every path that loads a panel ends with bEditMode cleared. A later click in an
            // expression box sets it again.
            bEditMode = false;

            return;
        }

        public void WriteVarText(string msg)
        {
            // Writes to log\VarExpr.txt under the application folder. FileStream does not create
            // directories, so the log folder must already exist or an exception is thrown.
            using (FileStream fs = new FileStream(Application.StartupPath + "\\log\\VarExpr.txt", FileMode.OpenOrCreate, FileAccess.Write))
            using (StreamWriter m_streamWriter = new StreamWriter(fs))
            {
                // OpenOrCreate starts at the beginning of the file, so seeking to the end makes
                // each call append instead of overwriting earlier text.
                m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);
                // The format uses only {0}, so each entry is the message followed by an extra
                // newline, which leaves a blank line between entries.
                m_streamWriter.WriteLine("{0}\n", msg, System.DateTime.Now);
                m_streamWriter.Flush();
            }
        }

        private void dataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The cell is stored before the range check, so a header or out-of-range press still
            // overwrites m_nRow and m_nCol. The click and double-click handlers then reject those
            // values themselves.
            m_nRow = e.RowIndex;
            m_nCol = e.ColumnIndex;

            if ((m_nRow < 0) ||
                (m_nCol < 0))
            {
                return;
            }
            if (m_nCol > 7)
            {
                return;
            }
            
            // The button is recorded only for cells in columns 0-7.
            m_MouseButton = e.Button;
      
            if (m_bReadOnly == false)
            {
                // The context menu opens only for right-clicks on rows below m_nRealRowCount. A
                // right-click on a row at or past that count falls to the timer path below.
                if ((m_MouseButton == MouseButtons.Right) && (m_nRow < m_nRealRowCount))
                {
                    // An empty cell shows no menu. Otherwise the cell is loaded first, so the menu
                    // acts on the entry just shown in the panel.
                    if (dataGridView[m_nCol, m_nRow].Value.ToString() == "")
                    {
                        return;
                    }
                    dataGridView_CellClick();

                    // The first menu item is shown only for custom variables and functions in
                    // columns 4 and 5.
                    if ((m_nCol == 4) || (m_nCol == 5))
                    {
                        this.menuOnList.Items[0].Visible = true;
                    }
                    else
                    {
                        this.menuOnList.Items[0].Visible = false;
                    }

                    // The menu is placed at the cell's top-left corner, shifted down by the column
                    // header height.
                    Rectangle r2 = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                    Point pt = new Point(0, 0);
                    pt.X += r2.X;
                    pt.Y += r2.Y;
                    pt.Y += dataGridView.ColumnHeadersHeight;
                    this.menuOnList.Show(dataGridView, pt.X, pt.Y);
                }
                else
                {
                    // A left single-click restarts m_Timer1 so a second click can still arrive
                    // before anything acts. A double-click records m_nClick = 2 and starts the
                    // timer again if it has already elapsed.
                    if (e.Clicks > 1)
                    {
                        m_nClick = 2;
                        if (!m_Timer1.Enabled)
                        {
                            m_Timer1.Start();
                        }
                    }
                    else
                    {
                        m_nClick = 1;
                        m_Timer1.Stop();
                        m_Timer1.Start();
                    }
                }
            }
            else
            {
                // In read-only mode every press, with any button, loads the cell at once, with no
                // menu and no timer.
                dataGridView_CellClick();
            }
            return;
        }

        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            //Keys 是一个枚举对象，获取按键事件都在事KeyEventArgs的参数e中 
            m_bCtrl = false;
            // m_bCtrl stays true only while the last key pressed in the grid was Ctrl itself. Any
            // other key also empties m_CtrlConstomVarS.
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = true;
            }
            else
            {
                m_CtrlConstomVarS.m_vcConstomVar.Clear();
                m_bCtrl = false;
            }

            return;
        }

        private void cmb_SelFun_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.cmb_SelFun.SelectedIndex < 0)
            {
                return;
            }
            // The displayed function name is turned into its enum and then into the template text
            // that is inserted.
            string s = this.cmb_SelFun.SelectedItem.ToString();
            EnumConstomFun en = Misc.StrToEnumConstomFun(s);
            s = Misc.EnumConstomFunToModeStr(en);
            // m_bAddVar, the caret position and the inserted length are recorded before the insert
            // and are set even when edit type 0 means nothing is inserted.
            m_bAddVar = true;
            m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;

            // Both the variable edit type and the function edit type insert into
            // richTextBox_SetVarValue.
            if (m_btCurEditVarType == 1)
            {
                richTextBox_SetVarValue.Visible = true;
                m_nAddVarNameLen = s.Length;
                // Inserts at the current caret. For example, with text "a+b" and the caret at 2,
                // inserting "X" gives "a+Xb".
                richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, s);
            }
            else if (m_btCurEditVarType == 2)
            {
                richTextBox_SetVarValue.Visible = true;
                m_nAddVarNameLen = s.Length;
                richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, s);
            }
        }

        private void cmb_SelOp_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.cmb_SelOp.SelectedIndex < 0)
            {
                return;
            }
            // Operators are inserted exactly as listed, with no conversion, and for any edit type.
            string s = this.cmb_SelOp.SelectedItem.ToString();

            m_bAddVar = true;
            m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
            m_nAddVarNameLen = s.Length;
            richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, s);
        }

        private void cmb_SelFun1_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.cmb_SelFun1.SelectedIndex < 0)
            {
                return;
            }
            // Does the same as cmb_SelFun_SelectedValueChanged, but for the function expression
            // box and its m_bAddConstomFun tracking fields.
            string s = this.cmb_SelFun1.SelectedItem.ToString();
            EnumConstomFun en = Misc.StrToEnumConstomFun(s);
            s = Misc.EnumConstomFunToModeStr(en);
            m_bAddConstomFun = true;
            m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
            m_nAddConstomFunNameLen = s.Length;
            richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, s);
        }

        private void cmb_SelOp1_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.cmb_SelOp1.SelectedIndex < 0)
            {
                return;
            }
            string s = this.cmb_SelOp1.SelectedItem.ToString();

            // The operator is inserted at the caret of the function expression box, and its
            // position and length are recorded.
            m_bAddConstomFun = true;
            m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
            m_nAddConstomFunNameLen = s.Length;
            richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, s);
        }

        /// <summary>
        /// Reads m_nRow and m_nCol set by mouse-down. It inserts the clicked cell's name into the
        /// expression box chosen by m_btCurEditVarType, and does nothing unless m_bChanged is set.
        /// </summary>
        private void dataGridView_CellDoubleClick()
        {
            string value;

            if ((m_nCol < 0) ||
                (m_nRow < 0))
            {
                return;
            }

            if (m_nCol > 7)
            {
                return;
            }

            if (!m_bChanged)
            {
                return;
            }


            // Clears the red "save first" colour and switches both save buttons to their update
            // wording before inserting.
            btn_Save.BackColor = System.Drawing.SystemColors.Control;
            btn_SaveConstomFun.BackColor = System.Drawing.SystemColors.Control;

            btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomUpdateExpr);
            btn_SaveConstomFun.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomFunUpdate);

            value = "";
            value = Convert.ToString(dataGridView[m_nCol, m_nRow].Value);
            if (!value.Equals(""))
            {
                if (m_nCol < 4)
                {
                    // Only the English placeholders are turned into a prefix such as "AuxVolt_",
                    // which is left for a number to be typed after it. Chinese placeholder text
                    // goes to the name lookup below.
                    if (value.Equals("AuxVolt_?") || value.Equals("AuxTemp_?") || value.Equals("AuxPressure_?"))
                    {
                        if (value.Equals("AuxVolt_?"))
                        {
                            value = "AuxVolt_";
                        }
                        else if (value.Equals("AuxTemp_?"))
                        {
                            value = "AuxTemp_";
                        }
                        else if (value.Equals("AuxPressure_?"))
                        {
                            value = "AuxPressure_";
                        }

                        if (m_btCurEditVarType == 1)
                        {
                            // The tracking fields are updated even in read-only mode, while the
                            // text itself is inserted only when the form is editable.
                            m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                            m_bAddVar = true;
                            m_nAddVarNameLen = value.Length;
                            if (!m_bReadOnly)
                            {
                                richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, value);
                            }
                        } else if (m_btCurEditVarType == 2)
                        {
                            m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                            m_bAddConstomFun = true;
                            m_nAddConstomFunNameLen = value.Length;
                            if (!m_bReadOnly)
                            {
                                richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, value);
                            }
                        }
                    }
                    else
                    {
                        ConstomVar cv = new ConstomVar();
                        cv = m_AddConstomVarS.gGetCertainVarByName(value, multLangMng.GetLangType());
                        if (cv != null)
                        {
                            // The name stored on the found entry is inserted in place of the cell
                            // text.
                            value = new string(cv.m_vcchName);
                            if (m_btCurEditVarType == 1)
                            {
                                m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                                m_bAddVar = true;
                                m_nAddVarNameLen = value.Length;
                                if (!m_bReadOnly)
                                {
                                    richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, value);
                                }
                            } else if (m_btCurEditVarType == 2)
                            {
                                m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                                m_bAddConstomFun = true;
                                m_nAddConstomFunNameLen = value.Length;
                                if (!m_bReadOnly)
                                {
                                    richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, value);
                                }
                            }
                        }
                    }
                }
                else if (m_nCol == 4)
                {
                    // Custom variables in column 4 are found by name, and their stored name is
                    // inserted into the box for the current edit type.
                    ConstomVar cv = new ConstomVar();
                    cv = m_AddConstomVarS.gGetConstomVarByName(value);
                    if (cv != null)
                    {
                        value = new string(cv.m_vcchName);
                        if (m_btCurEditVarType == 1)
                        {
                            m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                            m_bAddVar = true;
                            m_nAddVarNameLen = value.Length;
                            if (!m_bReadOnly)
                            {
                                richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, value);
                            }
                        } else if (m_btCurEditVarType == 2)
                        {
                            m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                            m_bAddConstomFun = true;
                            m_nAddConstomFunNameLen = value.Length;
                            if (!m_bReadOnly)
                            {
                                richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, value);
                            }
                        }
                    }
                }
                else if (m_nCol > 5)
                {
                    // DBC cells in columns 6 and 7 insert the message name from the found entry.
                    // In read-only mode the variable expression box is emptied instead.
                    MsgSubPackT ms = new MsgSubPackT();
                    ms = m_MsgPackAddS.gGetMsgSubPackTByName(value);
                    if (ms != null)
                    {
                        value = new string(ms.m_vcchName);
                        if (m_btCurEditVarType == 1)
                        {
                            m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                            m_bAddVar = true;
                            m_nAddVarNameLen = value.Length;
                            if (!m_bReadOnly)
                            {
                                richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, value);
                            }
                            else
                            {
                                richTextBox_SetVarValue.Text = "";
                            }
                        } else if (m_btCurEditVarType == 2)
                        {
                            m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                            m_bAddConstomFun = true;
                            m_nAddConstomFunNameLen = value.Length;
                            if (!m_bReadOnly)
                            {
                                richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, value);
                            }
                            else
                            {
                                richTextBox_SetVarValue.Text = "";
                            }
                        }
                    }
                }
            }
            else
            {
                return;
            }
        }

        private void richTextBox_SetVarValue_MouseClick(object sender, MouseEventArgs e)
        {
            // Marks that the user has started working in the variable expression box. Grid clicks
            // and saves clear this flag again.
            bEditMode = true;
        }

        private void richTextBoxConstomFun_SetVarValue_MouseClick(object sender, MouseEventArgs e)
        {
            // Sets the same edit flag for the function expression box.
            bEditMode = true;
        }

        private void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Draws the tooltip by hand: a light blue fill, a border, and dark red text over the
            // full bounds.
            e.Graphics.FillRectangle(Brushes.AliceBlue, e.Bounds);
            // The border rectangle is one pixel smaller than the bounds so its right and bottom
            // edges fall inside the drawing area.
            e.Graphics.DrawRectangle(Pens.Chocolate, new Rectangle(0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1));
            e.Graphics.DrawString(e.ToolTipText, e.Font, Brushes.DarkRed, e.Bounds);
        }

        private void dataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Hides the tooltip once the pointer leaves a cell, so it does not stay over another
            // cell.
            toolTip1.Hide(dataGridView);
        }

    }
}
