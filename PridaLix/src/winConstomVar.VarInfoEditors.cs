/*
 * Backs the custom variable and custom function editor form. The function editor's TextChanged
 * handler redraws its text with colored tokens and brackets, and places the caret using the insert
 * flags that the load and insert methods set just before they change the text. The Update methods
 * fill the panels from a built-in variable, a custom variable, a custom function or a DBC message,
 * and the matching Clear methods reset them. The context-menu handlers insert a grid cell's name
 * into the active editor, or delete the entries gathered by bCopyCtrlConstomVarS in
 * m_CtrlConstomVarS, which is emptied after each delete. m_strLastExpression and m_bExpressionEdit
 * track whether the editor text has moved away from what was loaded, and they feed m_bChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace PridaLix
{
    public partial class winConstomVar : Form
    {
        /// <summary>
        /// Rebuilds the function editor's whole content on every change: it splits the text into
        /// tokens, brackets and delimiters and appends each piece with its own color. Names found
        /// in m_vcFunStr are shown in red, other tokens and delimiters in black, and brackets by
        /// nesting depth.
        /// </summary>
        private void richTextBoxConstomFun_SetVarValue_TextChanged(object sender, EventArgs e)
        {
            // Detaching first stops the Clear and AppendText calls below from raising TextChanged
            // again and re-entering this handler; both exits re-attach it, the early one at the
            // empty-text return and the normal one after the rebuild.
            richTextBoxConstomFun.TextChanged -= new EventHandler(richTextBoxConstomFun_SetVarValue_TextChanged);
            int nIdex;
            string strSource;
            // Remembers the caret, because Clear and AppendText leave it at the end of the text;
            // it is put back after the rebuild.
            nIdex = richTextBoxConstomFun.SelectionStart;
            strSource = richTextBoxConstomFun.Text;

            // After text is inserted by code, the caret goes just past the insertion instead:
            // position 5 with a name of length 8 in a 20-character text gives 13, and if 5+8 ran
            // past the text length the caret would stay at 5. The flag is cleared, so this happens
            // once per insertion.
            if (m_bAddConstomFun)
            {
                if (m_nAddConstomFunPos >= 0)
                {
                    nIdex = m_nAddConstomFunPos;

                    if (m_nAddConstomFunNameLen + m_nAddConstomFunPos <= strSource.Length)
                    {
                        nIdex += m_nAddConstomFunNameLen;
                    }
                }
                m_bAddConstomFun = false;
            }

            // Empty text needs no coloring, and returning here also leaves the expression baseline
            // below untouched. The Text = "" step in the load methods therefore does not become
            // the baseline.
            if (strSource.Length == 0)
            {
                richTextBoxConstomFun.Clear();
                richTextBoxConstomFun.TextChanged += new EventHandler(richTextBoxConstomFun_SetVarValue_TextChanged);
                richTextBoxConstomFun.Focus();
                richTextBoxConstomFun.SelectionStart = nIdex;
                return;
            }
            
           
            // An empty baseline means the editor was just loaded or cleared, so the first text
            // seen is stored as the baseline and does not count as an edit. Any later text that
            // differs from it sets m_bExpressionEdit, which marks the form changed at the end.
            if (!m_strLastExpression.Equals(""))
            {
                if (!strSource.Equals(m_strLastExpression))
                {
                    m_strLastExpression = strSource;
                    m_bExpressionEdit = true;
                }
            }
            else
            {
                m_strLastExpression = strSource;
                m_bExpressionEdit = false;
            }

           Color FunColor;
           // The bracket palette is built once, on the first call, and kept in m_vcColor for later
           // calls. It holds 11 colors, and an opener at depth n uses entry n-1.
           if (m_vcColor.Count == 0)
           {
               FunColor = new Color();
               FunColor = Color.FromArgb(50, 205, 50);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(0, 0, 139);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(255, 20, 147);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(255, 0, 255);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(218, 165, 32);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(75, 0, 130);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(255, 182, 193);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(199, 21, 112);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(123, 104, 238);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(154, 205, 50);
               m_vcColor.Add(FunColor);

               FunColor = new Color();
               FunColor = Color.FromArgb(188, 143, 143);
               m_vcColor.Add(FunColor);
           }
           

            // Fallback bracket color, used past the palette's depth and for closers that match no
            // open bracket.
            FunColor = new Color();
            FunColor = Color.FromArgb(220, 20, 60);

            // Each piece is written by setting SelectionColor and then appending, so the appended
            // text takes that color.
            richTextBoxConstomFun.Clear();
            
            char[] tempStr = new char[2] { (char)0, (char)0 };
            int nTempStrLen = 0;
            // Collects the characters of the current token, and nTempStrLen counts them. The
            // buffer doubles when full, and only the first nTempStrLen entries are read when the
            // token is flushed.
            char[] preStr = new char[400];
            preStr.Initialize();
            // Stack of the opening brackets not yet closed; its count is the current nesting
            // depth.
            List<char> lKuoHao = new List<char>();
            
            String strPre = "";
            // Trace for "max(a,b)" with "max" in m_vcFunStr: "max" is flushed in red at '(', '('
            // takes palette[0], "a" is flushed black at ',', the ',' is black, "b" is flushed at
            // ')', and ')' takes palette[0] as it pops the stack.
            foreach (char c in strSource)
            {
                // An opener first flushes any pending token, then pushes itself and is colored by
                // the new depth.
                if (c == '(' || c == '[' || c == '{')
                {
                    if (nTempStrLen > 0)
                    {
                        if (nTempStrLen > preStr.Length)
                        {
                            nTempStrLen = preStr.Length;
                        }

                        char[] charCmdStr = new char[nTempStrLen];
                        for (int i = 0; i < nTempStrLen; i++)
                        {
                            charCmdStr[i] = preStr[i];
                        }
                        strPre = new string(charCmdStr);
                        strPre = strPre.Trim();

                        bool bFind;
                        bFind = false;
                        
                        
                        // The match is exact and case-sensitive, and it is made against the
                        // trimmed token.
                        for (int i = 0; i < m_vcFunStr.Count; i++)
                        {
                            if (strPre == m_vcFunStr[i])
                            {
                                richTextBoxConstomFun.SelectionColor = Color.FromArgb(255, 0, 0);
                                richTextBoxConstomFun.AppendText(strPre);
                                bFind = true;
                                break;
                            }
                        }
                        if (!bFind)
                        {
                            richTextBoxConstomFun.SelectionColor = Color.FromArgb(0, 0, 0);
                            richTextBoxConstomFun.AppendText(strPre);
                        }

                        nTempStrLen = 0;
                        Array.Clear(preStr, 0, 400);
                    }

                    // The opener is pushed before its color is chosen, so the first level uses
                    // m_vcColor[0]. Because the test needs Count below the palette size, depths 1
                    // to 10 use entries 0 to 9 and depth 11 and beyond use FunColor.
                    lKuoHao.Add(c);

                    if ((lKuoHao.Count >= 0) && (lKuoHao.Count < m_vcColor.Count))
                    {
                        

                        richTextBoxConstomFun.SelectionColor = m_vcColor[(lKuoHao.Count - 1)];
                    }
                    else
                    {                        
                        richTextBoxConstomFun.SelectionColor = FunColor;
                    }

                    tempStr[0] = c;
                    richTextBoxConstomFun.AppendText(new string(tempStr));
                    continue;
                }
                else if ( c == ')' || c == ']' || c == '}')
                {
                    // A closer flushes any pending token the same way an opener does.
                    if (nTempStrLen > 0)
                    {
                        if (nTempStrLen > preStr.Length)
                        {
                            nTempStrLen = preStr.Length;
                        }

                        char[] charCmdStr = new char[nTempStrLen];
                        for (int i = 0; i < nTempStrLen; i++)
                        {
                            charCmdStr[i] = preStr[i];
                        }
                        strPre = new string(charCmdStr);
                        strPre = strPre.Trim();

                        bool bFind;
                        bFind = false;


                        for (int i = 0; i < m_vcFunStr.Count; i++)
                        {
                            if (strPre == m_vcFunStr[i])
                            {
                                richTextBoxConstomFun.SelectionColor = Color.FromArgb(255, 0, 0);
                                richTextBoxConstomFun.AppendText(strPre);
                                bFind = true;
                                break;
                            }
                        }
                        if (!bFind)
                        {
                            richTextBoxConstomFun.SelectionColor = Color.FromArgb(0, 0, 0);
                            richTextBoxConstomFun.AppendText(strPre);
                        }

                        nTempStrLen = 0;
                        Array.Clear(preStr, 0, 400);
                    }

                    // A closer that matches the top of the stack gets the same color as its
                    // opener, because the depth is read before the pop. One that meets an empty
                    // stack or the wrong kind of bracket gets FunColor and leaves the stack as it
                    // is. In "(]" the ']' is drawn in FunColor, and the '(' stays open for a later
                    // ')'.
                    if (lKuoHao.Count == 0)
                    {
                        richTextBoxConstomFun.SelectionColor = FunColor;
                    }
                    else if (c == ')' && (lKuoHao[(lKuoHao.Count - 1)] == '('))
                    {
                        if (lKuoHao.Count < m_vcColor.Count)
                        {
                            richTextBoxConstomFun.SelectionColor = m_vcColor[(lKuoHao.Count - 1)];
                        }
                        else
                        {
                            richTextBoxConstomFun.SelectionColor = FunColor;
                        }
                        
                        lKuoHao.RemoveAt((lKuoHao.Count - 1));
                    }
                    else if (c == ']' && (lKuoHao[(lKuoHao.Count - 1)] == '['))
                    {
                        if (lKuoHao.Count < m_vcColor.Count)
                        {
                            richTextBoxConstomFun.SelectionColor = m_vcColor[(lKuoHao.Count - 1)];
                        }
                        else
                        {
                            richTextBoxConstomFun.SelectionColor = FunColor;
                        }
                        
                        lKuoHao.RemoveAt((lKuoHao.Count - 1));
                    }
                    else if (c == '}' && (lKuoHao[(lKuoHao.Count - 1)] == '{'))
                    {
                        if (lKuoHao.Count < m_vcColor.Count)
                        {
                            richTextBoxConstomFun.SelectionColor = m_vcColor[(lKuoHao.Count - 1)];
                        }
                        else
                        {
                            richTextBoxConstomFun.SelectionColor = FunColor;
                        }
                        
                        lKuoHao.RemoveAt((lKuoHao.Count - 1));
                    }
                    else
                    {
                        richTextBoxConstomFun.SelectionColor = FunColor;
                    }
                    tempStr[0] = c;
                    richTextBoxConstomFun.AppendText(new string(tempStr));
                    continue;
                }
                else if (c == ' ' || c == '+' || c == '-' ||
                         c == '*' || c == '/' ||
                         c == '%' || c == '>' ||
                         c == '<' || c == '!' ||
                         c == '&' || c == '|' ||
                         c == '^' || c == '=' || c == ',' || c == ';' || c == '\n')
                {
                    // Space, the operator characters, comma, semicolon and newline end the current
                    // token; each of them is then written in black.
                    if (nTempStrLen > 0)
                    {
                        if (nTempStrLen > preStr.Length)
                        {
                            nTempStrLen = preStr.Length;
                        }

                        char[] charCmdStr = new char[nTempStrLen];
                        for (int i = 0; i < nTempStrLen; i++)
                        {
                            charCmdStr[i] = preStr[i];
                        }
                        strPre = new string(charCmdStr);
                        strPre = strPre.Trim();

                        bool bFind;
                        bFind = false;


                        for (int i = 0; i < m_vcFunStr.Count; i++)
                        {
                            if (strPre == m_vcFunStr[i])
                            {
                                richTextBoxConstomFun.SelectionColor = Color.FromArgb(255, 0, 0);
                                richTextBoxConstomFun.AppendText(strPre);
                                bFind = true;
                                break;
                            }
                        }
                        if (!bFind)
                        {
                            richTextBoxConstomFun.SelectionColor = Color.FromArgb(0, 0, 0);
                            richTextBoxConstomFun.AppendText(strPre);
                        }

                        nTempStrLen = 0;
                        Array.Clear(preStr, 0, 400);
                    }

                    richTextBoxConstomFun.SelectionColor = Color.FromArgb(0, 0, 0);
                    tempStr[0] = c;
                    richTextBoxConstomFun.AppendText(new string(tempStr));
                    continue;
                }                

                // Token characters are ASCII letters, digits, underscore, dot and any character
                // from 0x7f up, so non-ASCII names and numbers such as "1.5" stay whole tokens.
                if ((c >= 'a' && c <= 'z') ||
                    (c >= 'A' && c <= 'Z') ||
                    (c >= '0' && c <= '9') ||
                    (c == '_') ||
                    (c >= 0x7f) ||
                    (c == '.') ||
                    (c == ' '))
                {
                    if (nTempStrLen >= preStr.Length)
                    {
                        Array.Resize(ref preStr, preStr.Length * 2);
                    }
                    preStr[nTempStrLen] = c;
                    nTempStrLen++;
                }
                else
                {
                    // Any other character is written in black directly.
                    richTextBoxConstomFun.SelectionColor = Color.FromArgb(0, 0, 0);
                    tempStr[0] = c;
                    richTextBoxConstomFun.AppendText(new string(tempStr));
                    
                }
                
            }

            // Flushes a token still pending when the text ends, such as the "b" in "a+b".
            if (nTempStrLen > 0)
            {
                if (nTempStrLen > preStr.Length)
                {
                    nTempStrLen = preStr.Length;
                }

                char[] charCmdStr = new char[nTempStrLen];
                for (int i = 0; i < nTempStrLen; i++)
                {
                    charCmdStr[i] = preStr[i];
                }
                strPre = new string(charCmdStr);
                strPre = strPre.Trim();

                bool bFind;
                bFind = false;


                for (int i = 0; i < m_vcFunStr.Count; i++)
                {
                    if (strPre == m_vcFunStr[i])
                    {
                        richTextBoxConstomFun.SelectionColor = Color.FromArgb(255, 0, 0);
                        richTextBoxConstomFun.AppendText(strPre);
                        bFind = true;
                        break;
                    }
                }
                if (!bFind)
                {
                    richTextBoxConstomFun.SelectionColor = Color.FromArgb(0, 0, 0);
                    richTextBoxConstomFun.AppendText(strPre);
                }

                nTempStrLen = 0;
                Array.Clear(preStr, 0, 400);
            }
                       
            // Re-attached only after the rebuild is complete, so the handler's own appends never
            // trigger it.
            richTextBoxConstomFun.TextChanged += new EventHandler(richTextBoxConstomFun_SetVarValue_TextChanged);

            
           
            
            richTextBoxConstomFun.Focus();
            richTextBoxConstomFun.SelectionStart = nIdex;
            // Marks the form changed when it is in edit mode or the text differs from the loaded
            // baseline.
            if (bEditMode || m_bExpressionEdit)
            {
                m_bChanged = true;
            }
        }


        /// <summary>
        /// Fills the read-only DBC signal panel from a message entry after first converting it with
        /// ResverSubPackTToPack under the current m_btsmbusdbcMode.
        /// </summary>
        public void UpdateDBCVarShowGroup(MsgSubPackT msgSubPackT)
        {
            string temp;

            MsgSubPack msgSubPack =new MsgSubPack();
            msgSubPack.ResverSubPackTToPack(msgSubPackT, m_btsmbusdbcMode);
            if (msgSubPack == null)
            {
                ClearDBCVarShowGroup();
                return;
            }
            

            temp = Convert.ToString(msgSubPack.m_dwBisCount);
            textBox_MsgEnableBit.Text = temp;
            temp = Convert.ToString(msgSubPack.m_dwStartBit);
            textBox_MsgStartBit.Text = temp;
            temp = new string(msgSubPack.m_vcchMsgName);
            textBox_MsgIDName.Text = temp;
            // Removes the message-name prefix from the signal name, so message "BMS" with signal
            // "BMS_Volt" shows "Volt"; Replace removes every occurrence of "BMS_".
            string temp2 = temp + "_";
            temp = new string(msgSubPack.m_vcchName);
            temp = temp.Replace(temp2, "");
            textBox_MsgName.Text = temp;
            temp = Convert.ToString(msgSubPack.m_btMsgByteCount);
            textBox_MsgSize.Text = temp;
            // Hex with at least two digits: address 5 shows as "0x05", and ID 0x1A3 shows as
            // "0x1a3", since Convert.ToString in base 16 writes lowercase.
            temp = "0x" + Convert.ToString((uint)msgSubPack.m_btAddress, 16).PadLeft(2, '0');
            textBox_Address.Text = temp;
            temp = "0x" + Convert.ToString((long)msgSubPack.m_dwMsgID, 16).PadLeft(2, '0');
            textBox_CmdID.Text = temp;
            temp = Convert.ToString(msgSubPack.m_dFactor);
            textBox_MsgFcator.Text = temp;
            temp = Convert.ToString(msgSubPack.m_dOffset);
            textBox_MsgOffset.Text = temp;
            temp = Convert.ToString(msgSubPack.m_dMax);
            textBox_MsgMax.Text = temp;
            temp = Convert.ToString(msgSubPack.m_dMin);
            textBox_MsgMin.Text = temp;
            // The displayed ID keeps the low 20 bits and shifts them left by 2; for example
            // 0x00300005 becomes 0x5, then 0x14, shown as "00000014".
            uint y = msgSubPackT.m_dwVarID;
            y &= 0xfffff;
            y <<= 2;
            temp = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCVar) + "  [" + y.ToString("x8") + "]";
            textBox_VarID.Text = temp;

            temp = new string(msgSubPack.m_vcchUnitName);
            textBox_UnitName.Text = temp;

            // In write mode the write buffer is shown as a number or as text, and the write and
            // read combos are set to indexes 1 and 0; otherwise they are set the other way round
            // and the field is left empty.
            if (msgSubPack.m_btToWrite == 1)
            {
                if (msgSubPack.m_btDataType == DBCValueType.eDBCValType_Unsigned)
                {
                    // BitConverter reads the first four bytes in the machine's byte order, so
                    // m_vcbtWriteMsg must hold at least four bytes.
                    temp = BitConverter.ToUInt32(msgSubPack.m_vcbtWriteMsg, 0).ToString();
                }
                else if (msgSubPack.m_btDataType == DBCValueType.eDBCValType_Signed)
                {
                    temp = BitConverter.ToInt32(msgSubPack.m_vcbtWriteMsg, 0).ToString();
                }
                else
                {
                    // Any data type other than unsigned or signed decodes the whole buffer as text
                    // with the system default encoding.
                    temp = Encoding.Default.GetString(msgSubPack.m_vcbtWriteMsg);
                }
                comboBox_MsgWrite.SelectedIndex = 1;
                comboBox_MsgRead.SelectedIndex = 0;
            }
            else
            {
                temp = "";
                comboBox_MsgWrite.SelectedIndex = 0;
                comboBox_MsgRead.SelectedIndex = 1;
            }
            itxtWriteMsg.Text = temp;

            if (msgSubPack.m_btDataMode == 0)
            {
                comboBox_MsgMode.SelectedIndex = 0;
            }
            else
            {
                comboBox_MsgMode.SelectedIndex = 1;
            }

            // The data-type value is used directly as the combo index, so the combo items must
            // follow the enum order.
            comboBox_MsgDataType.SelectedIndex = (int)msgSubPack.m_btDataType;
        }

        /// <summary>
        /// Returns the DBC panel to an empty state; richTextBox_Comment is cleared here as well.
        /// </summary>
        private void ClearDBCVarShowGroup()
        {
            string temp="";
            textBox_MsgEnableBit.Text = temp;
            textBox_MsgStartBit.Text = temp;
            textBox_MsgIDName.Text = temp;
            textBox_MsgName.Text = temp;
            textBox_MsgSize.Text = temp;
            textBox_Address.Text = temp;
            textBox_CmdID.Text = temp;
            textBox_MsgFcator.Text = temp;
            textBox_MsgOffset.Text = temp;
            textBox_MsgMax.Text = temp;
            textBox_MsgMin.Text = temp;
            textBox_VarID.Text = temp;
            textBox_UnitName.Text = temp;
            itxtWriteMsg.Text = temp;
            richTextBox_Comment.Text = temp;
            // An index of -1 leaves the combos with no item selected.
            comboBox_MsgWrite.SelectedIndex = -1;
            comboBox_MsgRead.SelectedIndex = -1;
            comboBox_MsgMode.SelectedIndex = -1;
            comboBox_MsgDataType.SelectedIndex = -1;
        }

        /// <summary>
        /// Maps a value type to its position in cmb_SetVarType, whose order is u8, s16, u16, s32,
        /// u32, u64, float, double, then the sz types at 9 to 11. No type maps to index 8.
        /// </summary>
        private int getCmbVarTypeIndex(TagValueType btValueType)
        {
            int nIndex = 0;

            switch (btValueType)
            {
                case TagValueType.eValue_u8:
                    nIndex = 0;
                    break;
                case TagValueType.eValue_u16:
                    nIndex = 2;
                    break;
                case TagValueType.eValue_s16:
                    nIndex = 1;
                    break;
                case TagValueType.eValue_u32:
                    nIndex = 4;
                    break;
                case TagValueType.eValue_s32:
                    nIndex = 3;
                    break;
                case TagValueType.eValue_u32u32:
                    // An index of -1 leaves the combo with nothing selected; any type not listed
                    // falls through to 0.
                    nIndex = -1;
                    break;
                case TagValueType.eValue_u64:
                    nIndex = 5;
                    break;
                case TagValueType.eValue_float:
                    nIndex = 6;
                    break;
                case TagValueType.eValue_double:
                    nIndex = 7;
                    break;
                case TagValueType.eValue_sz16:
                    nIndex = 9;
                    break;
                case TagValueType.eValue_sz32:
                    nIndex = 10;
                    break;
                case TagValueType.eValue_sz64:
                    nIndex = 11;
                    break;
            }
            return nIndex;
            
        }


        /// <summary>
        /// Loads a custom variable into the variable panel and marks the form changed.
        /// </summary>
        private void UpdateConstomVarInfo(ConstomVar constomVar)
        {
            string tempStr="";
            tempStr = new string(constomVar.m_vcchExpStr);

            textBox_SetVarName.Text = new string(constomVar.m_vcchName);
            comboBox_SetVarUnit.Text = new string(constomVar.m_vcchUnit);  
            // In reset-step mode the type can be seen but not edited.
            cmb_SetVarType.SelectedIndex = getCmbVarTypeIndex(constomVar.m_btValueType);
            if (m_bResetStepMode)
            {
                cmb_SetVarType.Enabled = false;
            }
            else
            {
                cmb_SetVarType.Enabled = true;
            }

            textBox_StartValue.Text = Convert.ToString(constomVar.m_dValue);

            // The checkbox is set only for the Auto and Call update times; any other value leaves
            // it as it was.
            if (constomVar.m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Auto)
            {
                checkBoxAutoUpdate.Checked = true;
            }
            else  if(constomVar.m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Call)
            {
                checkBoxAutoUpdate.Checked = false;
            }
           
        
            

            // Resetting the baseline and then clearing the box makes the expression loaded below
            // the new baseline rather than an edit.
            m_strLastExpression = "";
            m_bExpressionEdit = false;
            richTextBox_SetVarValue.Text = "";
            // After the clear the caret is at 0, so the recorded insert covers the whole loaded
            // expression; these flags are the variable-editor counterparts of the m_bAddConstomFun
            // group.
            m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
            m_bAddVar = true;
            m_nAddVarNameLen = tempStr.Length;
            richTextBox_SetVarValue.Text = tempStr;
            
            richTextBox_SetVarValue.SelectionStart = m_nAddVarNameLen;
            btn_Save.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomUpdateExpr);
            richTextBox_SetVarValue.Focus();
            m_bChanged = true;
         
        }

        /// <summary>
        /// Loads a custom function into the function editor and rewrites its body as one statement
        /// per line.
        /// </summary>
        private void UpdateConstomFunInfo(ConstomVar constomVar)
        {
            string strName;
            string tempStr;
            strName = new string(constomVar.m_vcchExpStr);           

            itxtConstomFunName.Text = new string(constomVar.m_vcchName);
            // Trace: "a=1;\nb=2;\0\0" loses its newlines, splits into "a=1", "b=2" and "\0\0",
            // drops the third once its NULs are trimmed, and yields "a=1;\nb=2;\n".
            string testFun = strName.Replace("\n", "");
            string strBuf="";
            string strParam="";
            string[] arrPram = testFun.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < (arrPram.Count()); i++)
            {
                tempStr = arrPram[i];
                tempStr = tempStr.Trim('\0');
                if (tempStr.Length == 0)
                {
                    continue;
                }
                // Every kept piece gets a ';', so a final statement without one gains it.
                tempStr += ';';
                
                strParam += tempStr;
                strParam += '\n';
            }        

            m_strLastExpression = "";
            m_bExpressionEdit = false;
            // Clearing first puts the caret at 0, so with position 0 and the full length recorded
            // the TextChanged handler puts the caret at the end of the loaded text.
            richTextBoxConstomFun.Text = "";
            m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
            m_bAddConstomFun = true;
            m_nAddConstomFunNameLen = strParam.Length;
            richTextBoxConstomFun.Text = strParam;

            richTextBoxConstomFun.SelectionStart = m_nAddConstomFunNameLen;
            btn_SaveConstomFun.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomFunUpdate);
            richTextBoxConstomFun.Focus();
            m_bChanged = true;
        }

        /// <summary>
        /// Resets the function editor to a new unnamed function.
        /// </summary>
        private void ClearConstomFunInfo()
        {
            string strName;
            strName = "";

            itxtConstomFunName.Text = "NewFun1";
            itxtConstomFunName.Focus();
            m_strLastExpression = "";
            m_bExpressionEdit = false;
            richTextBoxConstomFun.Text = strName;
            // Only the function editor (type 2) being active counts as a change; the variable
            // editor uses type 1 below.
            if (m_btCurEditVarType == 2)
            {
                m_bChanged = true;
            }
        }

        /// <summary>
        /// Resets the variable panel for a new variable with start value 0 and no type selected.
        /// </summary>
        private void ClearVarInfo()
        {
            string strName;
            strName = "";

            textBox_SetVarName.Text = "NewName1";
            comboBox_SetVarUnit.Text = strName;
            cmb_SetVarType.SelectedIndex = -1;


            textBox_StartValue.Text = "0";
            checkBoxAutoUpdate.Checked = false;


            textBox_SetVarName.Focus();
            cmb_SetVarType.Enabled = true;
            m_strLastExpression = "";
            m_bExpressionEdit = false;
            richTextBox_SetVarValue.Text = strName;
            if (m_btCurEditVarType == 1)
            {
                m_bChanged = true;
            }
        }
        /// <summary>
        /// Shows a built-in variable: its name, unit and type, with its comment in the expression
        /// box and its ID on the save button.
        /// </summary>
        private void UpdateCertainInfo(ConstomVar constomVar)
        {
            textBox_SetVarName.Text = new string(constomVar.m_vcchName);
            
            comboBox_SetVarUnit.Text = new string(constomVar.m_vcchUnit);
            if  (constomVar.m_btValueType!=TagValueType.eValue_u32u32)
            {
                cmb_SetVarType.SelectedIndex = getCmbVarTypeIndex(constomVar.m_btValueType);
            }
            else
            {
                cmb_SetVarType.SelectedIndex = -1;
            }

            
            textBox_StartValue.Text = Convert.ToString(constomVar.m_dValue);
            cmb_SelOp.SelectedIndex = -1;
            cmb_SelFun.SelectedIndex = -1;           
            
            m_strLastExpression = "";
            m_bExpressionEdit = false;
            richTextBox_SetVarValue.Text = "";
            
            // Built-in variables are always shown as updating automatically.
            checkBoxAutoUpdate.Checked = true;
          

            string tempBtn;
            tempBtn = new string(constomVar.m_vcchName);
            string tempStr;
            // The aux wildcard names use fixed language strings; every other built-in variable
            // takes its comment from its ID.
            if (tempBtn.Equals("AuxVolt_?"))
            {
                tempStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxVoltComment);
            }  
            else if (tempBtn.Equals("AuxTemp_?"))
            {
                tempStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxTempComment);
            }
            else if (tempBtn.Equals("AuxPressure_?"))
            {
                tempStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxTempComment);
            }
            else
            {
                // Writes the derived comment back into the passed object, so the caller's variable
                // also holds it after this call.
                constomVar.m_vcchComment=Misc.CertainVarCommentToEStr((TagID_Certain)constomVar.m_dwVarID).ToArray<char>();
                tempStr = new string(constomVar.m_vcchComment);
            } 
            richTextBox_SetVarValue.Text = tempStr;

            // Same ID display as the DBC panel: the low 20 bits shifted left by 2, as eight hex
            // digits.
            uint y = constomVar.m_dwVarID;
            y &= 0xfffff;
            y <<= 2;
            tempBtn = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar) + "\n\n[" + y.ToString("x8") + "]";
            btn_Save.Text = tempBtn;
        }

        /// <summary>
        /// Deletes the entries gathered in m_CtrlConstomVarS after a confirmation for each one,
        /// then empties that selection.
        /// </summary>
        private void menuItemDel_Click(object sender, EventArgs e)
        {
            
            ConstomVar constomVar = new ConstomVar();            

            // Only custom variables and functions can be deleted; any other entry in the selection
            // triggers a message and is skipped.
            for (int i = 0; i < m_CtrlConstomVarS.m_vcConstomVar.Count; i++)
            {

                constomVar = m_CtrlConstomVarS.m_vcConstomVar[i];
                if (constomVar == null)
                {
                    continue;
                }

                if ((constomVar.m_btVarSrc != EnumConstomType.eConstomType_ConstomerVar) &&
                    (constomVar.m_btVarSrc != EnumConstomType.eConstomType_ConstomerFun))
                {

                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomNotDelCetainVar));
                    continue;
                }


                string strWarning = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomDel) + " ：" + new string(constomVar.m_vcchName);

                DialogResult diaResult;

                // The dialog defaults to No (Button2), so pressing Enter keeps the entry.
                diaResult = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomYseNoDelConstomVar),
                                            strWarning,
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Warning,
                                             MessageBoxDefaultButton.Button2);
                if (diaResult == DialogResult.Yes)
                {

                    m_bEdited = true;
                    if (constomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                    {
                        ClearConstomFunInfo();
                    }
                    else
                    {
                        ClearVarInfo();
                    }

                    // Reset-step mode keeps the entry and marks its source as deleted; otherwise
                    // it is removed from m_AddConstomVarS. List.Remove matches with the element's
                    // Equals.
                    if (m_bResetStepMode)
                    {
                        m_CtrlConstomVarS.m_vcConstomVar[i].m_btVarSrc = EnumConstomType.eConstomType_ConstomerResetDel;

                    }
                    else
                    {
                        m_AddConstomVarS.m_vcConstomVar.Remove(constomVar);
                    }

                }
            }

            // The list is refreshed only when the selection was not empty.
            if (m_CtrlConstomVarS.m_vcConstomVar.Count > 0)
            {


                FreshUIConstomVarList();

            }

            m_bCtrl = false;

            // Both steps end the multi-select, so the next call to bCopyCtrlConstomVarS starts a
            // new selection.
            m_CtrlConstomVarS.m_vcConstomVar.Clear();
        }

        /// <summary>
        /// Inserts the name from the selected grid cell at the caret of the active editor: type 1
        /// is the variable expression box and type 2 the function box.
        /// </summary>
        private void menuItemInsertExp_Click(object sender, EventArgs e)
        {
            if (m_nCol < 0 || m_nRow < 0)
            {
                return;
            }

            // Only columns 0 to 7 are handled. Columns 0-3 are looked up as built-in variables,
            // 4-5 as custom variables and 6-7 as message signals.
            if (m_nCol > 7)
            {
                return;
            }


            string strCellValue = "";

            strCellValue = dataGridView[m_nCol, m_nRow].Value.ToString();
            if (strCellValue == "")
            {
                return;
            }


            if (m_nCol < 4)
            {

                // The aux wildcard names, in either of their two forms, insert only the prefix up
                // to and including the underscore; "AuxVolt_?" inserts "AuxVolt_".
                if (strCellValue.Equals("AuxVolt_?") ||
                    strCellValue.Equals("AuxTemp_?") ||
                    strCellValue.Equals("AuxPressure_?") ||
                    strCellValue.Equals("辅助电压_?") ||
                    strCellValue.Equals("辅助温度_?") ||
                    strCellValue.Equals("辅助压力_?"))
                {
                    

                    if (strCellValue.Equals("AuxVolt_?") ||
                        strCellValue.Equals("辅助电压_?"))
                    {
                        strCellValue = "AuxVolt_";

                    }
                    else if (strCellValue.Equals("AuxTemp_?") ||
                               strCellValue.Equals("辅助温度_?"))
                    {
                        strCellValue = "AuxTemp_";

                    }
                    else if (strCellValue.Equals("AuxPressure_?") ||
                               strCellValue.Equals("辅助压力_?"))
                    {
                        strCellValue = "AuxPressure_";

                    }

                    
                    // The insert flags are set before the text changes, so the following
                    // TextChanged puts the caret after the name: "a+" with the caret at 2 and
                    // "Volt" inserted gives "a+Volt" with the caret at 6. The flags are set even
                    // in read-only mode, when the text is left unchanged.
                    if (m_btCurEditVarType ==1)
                    {
                        m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                        m_bAddVar = true;
                        m_nAddVarNameLen = strCellValue.Length;

                        if (!m_bReadOnly)
                        {

                            richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, strCellValue);
                        }
                    }
                    else if (m_btCurEditVarType == 2)
                    {
                        m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                        m_bAddConstomFun = true;
                        m_nAddConstomFunNameLen = strCellValue.Length;
                        if (!m_bReadOnly)
                        {
                            richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, strCellValue);
                        }
                    }
                    return;
                }



                ConstomVar tempVar = new ConstomVar();
                // The cell text is looked up in the current language, and the variable's own
                // stored name is what gets inserted, which can differ from the text shown in the
                // cell.
                tempVar = m_AddConstomVarS.gGetCertainVarByName(strCellValue, multLangMng.GetLangType());
                if (tempVar != null)
                {
                    strCellValue = new string(tempVar.m_vcchName);
                    
                    if (m_btCurEditVarType == 1)
                    {
                        m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                        m_bAddVar = true;
                        m_nAddVarNameLen = strCellValue.Length;


                        if (!m_bReadOnly)
                        {

                            richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, strCellValue);
                        }
                    }
                    else if (m_btCurEditVarType == 2)
                    {
                        m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                        m_bAddConstomFun = true;
                        m_nAddConstomFunNameLen = strCellValue.Length;


                        if (!m_bReadOnly)
                        {
                            richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, strCellValue);
                        }
                    }

                }
            }
            else if ((m_nCol >= 4) && (m_nCol <= 5))
            {
                // For custom variable columns, the inserted text is the stored name of the
                // variable whose name matches the cell.
                ConstomVar tempVar = new ConstomVar();
                tempVar = m_AddConstomVarS.gGetConstomVarByName(strCellValue);
                if (tempVar != null)
                {
                    strCellValue = new string(tempVar.m_vcchName);

                    if (m_btCurEditVarType == 1)
                    {
                        m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                        m_bAddVar = true;
                        m_nAddVarNameLen = strCellValue.Length;


                        if (!m_bReadOnly)
                        {

                            richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, strCellValue);
                        }
                    }
                    else if (m_btCurEditVarType == 2)
                    {
                        m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                        m_bAddConstomFun = true;
                        m_nAddConstomFunNameLen = strCellValue.Length;

                        if (!m_bReadOnly)
                        {
                            richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, strCellValue);
                        }
                    }
                }
            }
            else if (m_nCol > 5)
            {

                // For message columns, the signal's full stored name is inserted; in read-only
                // mode this branch empties the editor instead.
                MsgSubPackT tempMsTag = new MsgSubPackT();
                tempMsTag = m_MsgPackAddS.gGetMsgSubPackTByName(strCellValue);
                if (tempMsTag != null)
                {
                    strCellValue = new string(tempMsTag.m_vcchName);

                    if (m_btCurEditVarType == 1)
                    {
                        m_nAddVarPos = richTextBox_SetVarValue.SelectionStart;
                        m_bAddVar = true;
                        m_nAddVarNameLen = strCellValue.Length;


                        if (!m_bReadOnly)
                        {
                            richTextBox_SetVarValue.Text = richTextBox_SetVarValue.Text.Insert(richTextBox_SetVarValue.SelectionStart, strCellValue);

                        }
                        else
                        {

                            richTextBox_SetVarValue.Text = "";
                        }
                    }
                    else if (m_btCurEditVarType == 2)
                    {
                        m_nAddConstomFunPos = richTextBoxConstomFun.SelectionStart;
                        m_bAddConstomFun = true;
                        m_nAddConstomFunNameLen = strCellValue.Length;

                        if (!m_bReadOnly)
                        {
                            richTextBoxConstomFun.Text = richTextBoxConstomFun.Text.Insert(richTextBoxConstomFun.SelectionStart, strCellValue);

                        }
                        else
                        {

                            richTextBoxConstomFun.Text = "";
                        }


                    }
                }

            }
        }

        /// <summary>
        /// Toggles a variable in the delete selection. Without Ctrl the selection is emptied first,
        /// so the variable is always added and becomes the only entry. With Ctrl, clicking A, B and
        /// then A leaves only B.
        /// </summary>
        private bool bCopyCtrlConstomVarS(ConstomVar constomVar)
        {
            if (!m_bCtrl)
            {
                //每次外部快捷操作之前,请清空 

                m_CtrlConstomVarS.m_vcConstomVar.Clear();

            }

            string strName;
            strName = new string(constomVar.m_vcchName);

            // Lookup is by name, so a second entry with the same name counts as already selected.
            ConstomVar tempConstomVar = m_CtrlConstomVarS.gGetConstomVarByName(strName);

            if (tempConstomVar != null)
            {

                // A selected built-in variable is not toggled off; it stays in the selection until
                // a delete or a click without Ctrl clears it.
                if ((tempConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar) ||
                    (tempConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun))
                {
                    m_CtrlConstomVarS.m_vcConstomVar.Remove(tempConstomVar);//删除已经存在的
                }
                
            }
            else
            {
                //反选

                m_CtrlConstomVarS.m_vcConstomVar.Add(constomVar);

            }

            // The result is true in every case.
            return true;
        }
    }
}
