/*
 * Lets the user edit one bus step held in a SetSMBSt: device and register address, read, write or
 * check action, byte count and write value, plus readback address, byte count, mask and expected
 * value for checks. The constructor keeps the caller's object in SMBstOut and all editing happens
 * on SMBst, which Load copies into the controls through FreshSetSMB before choosing the tall or
 * short layout. Each text box parses its own field back into SMBst when it loses focus. Value
 * fields take either space-separated hex bytes or a variable name, which CheckIsVar looks up among
 * the custom variables and message sub-pack names. SMBst reaches Clone with SMBstOut as target
 * only in the OK handler, so Cancel never hands the edits over.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    public partial class winFormSetSMB : Form
    {
        #region 属性定义
        //窗体显示标记
        private bool m_bShowFull = false;
        //窗口显示
        public SetSMBSt SMBst = new SetSMBSt();
        //返回项
        public SetSMBSt SMBstOut = new SetSMBSt();

        /// <summary>
        /// Mode byte passed unchanged to every winFromSelConstom picker this form opens.
        /// </summary>
        byte btVarDBCMode;
        /// <summary>
        /// Custom variable list: CheckIsVar searches it first (type 1), and gGetVarID on it
        /// supplies the variable IDs stored in SMBst.
        /// </summary>
        private ConstomVarS m_AddConstomVarS;
        /// <summary>
        /// Message sub-pack groups: CheckIsVar searches them only after the custom variables (type
        /// 2), and names found here are always stored with ID 0.
        /// </summary>
        private MsgSubPackTAddS m_MsgPackAddS;
        //阈值命名
        private List<ParamName> m_vcParamNameS = null;
        #endregion

        #region 功能实现
        /// <summary>
        /// Controls must exist before anything else touches them. The caller's object goes into
        /// SMBstOut and Clone fills SMBst, which every handler edits. The mode byte and both
        /// variable sources are only kept for later pickers and lookups.
        /// </summary>
        public winFormSetSMB(ref SetSMBSt inSMBst, MsgSubPackTAddS msgPackAddS, ConstomVarS addconstomVarS, ref List<ParamName> vcParamNameS, byte btSmbusdbcMode, bool bReadOnly = false)
        {
            InitializeComponent();
            SMBstOut = inSMBst;
            SMBstOut.Clone(ref SMBst);
            btVarDBCMode = btSmbusdbcMode;

            m_MsgPackAddS = msgPackAddS;
            m_vcParamNameS = vcParamNameS;
            m_AddConstomVarS = addconstomVarS;
        }

        /// <summary>
        /// 设置语种
        /// </summary>
        private void winFormSetSMB_Load(object sender, EventArgs e)
        {
            // Every caption comes from multLangMng, so the designer texts show only until Load
            // runs.
            this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMB);
            labelDeviceAddr.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBDeviceAddr);
            labelWriteAddr.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteAddr);
            labelAction.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteType);
            labelWriteBytes.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteBytes);
            labelWriteVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteValue);
            labelReadAddr.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBReadAddr);
            labelReadBytes.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBReadBytes);
            labelReadMask.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBReadMask);
            labelVerifyVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBVerifyVal);


            radiobtnVerify.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBVerify);
            radioButtonRead.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Read);
            radioButtonWrite.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Write);

            // FreshSetSMB must run before the layout choice because it is what sets m_bShowFull
            // from the step's check flag. For a step with dwUniqueIndex 0 the flag stays false and
            // the short layout is used.
            FreshSetSMB();
            if (m_bShowFull)
            {
                ShowFull();
            }
            else
            {
                ShowHalf();
            }
        }

        /// <summary>
        /// 刷新设定值
        /// </summary>
        private void FreshSetSMB()
        {
            // A step whose dwUniqueIndex is 0 is treated as unset, so nothing is loaded and the
            // controls keep their designer defaults.
            if (SMBst.dwUniqueIndex > 0)
            {
                string strText = "";

                //Device Addr Input
                strText = Convert.ToString(SMBst.btDeviceAddr, 16).PadLeft(2, '0');
                // Addresses are shown as lower-case hex padded to two digits, so 0x0A becomes
                // "0a".
                itxtDeviceAddr.Text = strText;
                //Action Type
                if (SMBst.btReadWrite == 1)
                {
                    // In read mode the value box names the variable that receives the read, so its
                    // caption switches to the variable-name text.
                    labelWriteVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSetVarName);
                    radioButtonRead.Checked = true;
                    radioButtonWrite.Checked = false;
                    radiobtnVerify.Checked = false;
                }
                else if (SMBst.btReadWrite == 2)
                {
                    // Write (2) and check (3) both use the value caption. Any other action code
                    // leaves all three options cleared.
                    labelWriteVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteValue);
                    radioButtonRead.Checked = false;
                    radioButtonWrite.Checked = true;
                    radiobtnVerify.Checked = false;
                }
                else if (SMBst.btReadWrite == 3)
                {
                    labelWriteVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteValue);
                    radioButtonRead.Checked = false;
                    radioButtonWrite.Checked = false;
                    radiobtnVerify.Checked = true;
                }
                else
                {
                    radioButtonRead.Checked = false;
                    radioButtonWrite.Checked = false;
                    radiobtnVerify.Checked = false;
                }

                //Write Addr Input
                strText = Convert.ToString(SMBst.btActionAddr, 16).PadLeft(2, '0');
                itxtWriteAddr.Text = strText;
                // The byte count is shown in decimal, unlike the addresses.
                strText = SMBst.btActionBytes.ToString();
                itxtWriteBytes.Text = strText;

                //Write Val         
                if (SMBst.bWriteVar == true)
                {
                    // A variable-backed value shows the stored name instead of bytes.
                    strText = new string(SMBst.m_vcWriteVarName);
                }
                else
                {
                    // Bytes are listed only for write and check. For example, btActionBytes 3 with
                    // stored bytes 12, 00 and FF gives "12 00 ff": one padded hex pair per byte,
                    // joined by single spaces.
                    if (SMBst.btReadWrite == 2 || SMBst.btReadWrite == 3)
                    {
                        string str = "";
                        for (int i = 0; i < SMBst.btActionBytes; i++)
                        {
                            if (i > 0) { str += " "; }
                            str += Convert.ToString(SMBst.m_vcbtWriteVal[i], 16).PadLeft(2, '0');
                        }
                        strText = str;
                    }
                }

                itxtWriteVal.Text = strText;

                //Full Mode
                m_bShowFull = SMBst.bReadVerify;
                // The check flag also decides the layout later in Load, and it overrides the check
                // option set from the action code above.
                radiobtnVerify.Checked = SMBst.bReadVerify;

                //Read Addr Input
                strText = Convert.ToString(SMBst.btVerifyAddr, 16).PadLeft(2, '0');
                itxtReadAddr.Text = strText;

                //Read Bytes
                strText = SMBst.btVerifyBytes.ToString();
                itxtReadBytes.Text = strText;

                //Read MaskVal
                strText = Convert.ToString(SMBst.dwReadMask, 16);
                // The mask is shown as unpadded hex of the whole 32-bit value, so 0xFF becomes
                // "ff".
                itxtReadMask.Text = strText;

                //Verify Val         
                if (SMBst.bVerifyVar == true)
                {
                    // The expected value is formatted like the write bytes but counted by
                    // btVerifyBytes. Unlike the write value, it is built for every action code.
                    strText = new string(SMBst.m_vcVerifyVarName);
                }
                else
                {
                    string str = "";
                    for (int i = 0; i < SMBst.btVerifyBytes; i++)
                    {
                        if (i > 0) { str += " "; }
                        str += Convert.ToString(SMBst.m_vcbtVerifyVal[i], 16).PadLeft(2, '0');
                    }
                    strText = str;
                }
                itxtVerifyVal.Text = strText;
            }
        }

        /// <summary>
        /// Only hex digits of either case, backspace and the Ctrl+A, Ctrl+C, Ctrl+V and Ctrl+X
        /// control characters reach the box; setting Handled swallows any other key. This filter is
        /// wired to the three address boxes and the mask box.
        /// </summary>
        private void itxtHexIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b' && e.KeyChar != '\x0001' && e.KeyChar != '\x0003' && e.KeyChar != '\x16' && e.KeyChar != '\x18' &&			        "1234567890abcdefABCDEF".IndexOf(e.KeyChar) == -1) { e.Handled = true; }
        }

        /// <summary>
        /// Same filter as the hex one but with decimal digits only; it is wired to the two
        /// byte-count boxes.
        /// </summary>
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b' && e.KeyChar != '\x0001' && e.KeyChar != '\x0003' && e.KeyChar != '\x16' && e.KeyChar != '\x18' &&			        "1234567890".IndexOf(e.KeyChar) == -1) { e.Handled = true; }
        }

        /// <summary>
        /// Filter for the two value boxes, which take both hex bytes and variable names. Letters,
        /// digits, underscore, hyphen, space, backspace and the same Ctrl control characters pass;
        /// every other key is dropped.
        /// </summary>
        private void itxtstringControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))//是否为0-9
            {
                if ((e.KeyChar < 'A') || (e.KeyChar > 'Z'))//是否为A-Z
                {
                    if ((e.KeyChar < 'a') || (e.KeyChar > 'z'))//是否为a-z
                    {
                        //是否为下删除键,删除键为8
                        if (e.KeyChar != '_' && e.KeyChar != '-' && e.KeyChar != '\b' && e.KeyChar != '\x0001' && e.KeyChar != '\x0003' && e.KeyChar != '\x16' && e.KeyChar != '\x18' && e.KeyChar != ' ')
                            e.Handled = true;//处理事件
                    }
                }
            }
        }

        /// <summary>
        /// 判断变量类型
        /// </summary>
        private bool CheckIsVar(string strVarName, ref int nType)
        {
            // Looks up an exact, case-sensitive name, first among the custom variables (nType 1)
            // and then across every message sub-pack group (nType 2). It stops at the first match,
            // so a name found in both lists counts as custom. When nothing matches, the result is
            // false and nType keeps whatever the caller passed in.
            bool bIsVar = false;
            string strVarNameBase = "";

            //常量数据名称
            for (int i = 0; i < m_AddConstomVarS.m_vcConstomVar.Count; i++)
            {
                strVarNameBase = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                if (strVarName == strVarNameBase)
                {
                    nType = 1;
                    bIsVar = true;
                    break;
                }
            }

            if (!bIsVar)
            {
                // Both loops have to end on a match: the inner break only leaves the current
                // group, and the flag check after it stops the outer scan.
                for (int i = 0; i < m_MsgPackAddS.m_vcMsgSubPackTAdds.Count; i++)
                {
                    for (int j = 0; j < m_MsgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
                    {
                        strVarNameBase = new string(m_MsgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_vcchName);
                        if (strVarNameBase == strVarName)
                        {
                            nType = 2;
                            bIsVar = true;
                            break;
                        }
                    }
                    if (bIsVar)
                    {
                        break;
                    }
                }
            }

            return bIsVar;
        }

        /// <summary>
        /// 显示大窗口
        /// </summary>
        private void ShowFull()
        {
            // Tall layout for check mode: the readback address, byte count, mask and
            // expected-value rows become visible, and the buttons move below them to y 313.
            this.Height = 400;
            labelReadAddr.Visible = true;
            itxtReadAddr.Visible = true;

            labelReadBytes.Visible = true;
            itxtReadBytes.Visible = true;

            labelReadMask.Visible = true;
            itxtReadMask.Visible = true;

            labelVerifyVal.Visible = true;
            itxtVerifyVal.Visible = true;

            btnOK.Location = new System.Drawing.Point(42, 313);
            btnOK.Visible = true;
            btnCancel.Location = new System.Drawing.Point(170, 313);
            btnCancel.Visible = true;
        }

        /// <summary>
        /// 显示小窗口
        /// </summary>
        private void ShowHalf()
        {
            // Short layout for read and write: the four check rows are hidden but not cleared, so
            // their values in SMBst stay as they were, and the buttons move up to y 194.
            this.Height = 268;

            labelReadAddr.Visible = false;
            itxtReadAddr.Visible = false;

            labelReadBytes.Visible = false;
            itxtReadBytes.Visible = false;

            labelReadMask.Visible = false;
            itxtReadMask.Visible = false;

            labelVerifyVal.Visible = false;
            itxtVerifyVal.Visible = false;

            btnOK.Location = new System.Drawing.Point(42, 194);
            btnOK.Visible = true;
            btnCancel.Location = new System.Drawing.Point(170, 194);
            btnCancel.Visible = true;
        }

        /// <summary>
        /// Opens the variable picker. On OK with a selection, a custom variable (mode 1) sets write
        /// source 1 with its ID from gGetVarID, and a sub-pack name (mode 2) sets source 2 with ID
        /// 0. Either way the name is stored and bWriteVar marks the value as a variable.
        /// </summary>
        private void itxtWriteVal_DoubleClick(object sender, EventArgs e)
        {
            //选择辅助变量
            winFromSelConstom winTemp = new winFromSelConstom(m_MsgPackAddS, m_AddConstomVarS, btVarDBCMode, 1);
            winTemp.StartPosition = FormStartPosition.CenterParent;

            if (winTemp.ShowDialog() == DialogResult.OK)
            {
                if (winTemp.m_bSelSta == true)
                {
                    string strSel = "";
                    if (!winTemp.m_bAuxVar)
                    {
                        uint dwId = 0;
                        if (winTemp.m_btMode == 1)
                        {
                            strSel = new string(winTemp.m_ConstomSel.m_vcchName);
                            dwId = m_AddConstomVarS.gGetVarID(strSel);
                            SMBst.dwWriteVarID = dwId;
                            SMBst.btWriteDataSrc = 1;
                            SMBst.m_vcWriteVarName = strSel.ToArray();
                        }
                        else if (winTemp.m_btMode == 2)
                        {
                            strSel = new string(winTemp.m_MsgSubPack.m_vcchName);
                            SMBst.dwWriteVarID = 0;
                            SMBst.btWriteDataSrc = 2;
                            SMBst.m_vcWriteVarName = strSel.ToArray();
                        }
                        SMBst.bWriteVar = true;
                        itxtWriteVal.Text = strSel;
                    }
                    else
                    {
                        // An auxiliary name is only placed in the box. Focusing the box means
                        // itxtWriteVal_Leave parses it once the user moves on, and that decides
                        // whether it is a known variable.
                        itxtWriteVal.Text = winTemp.strAuxName;
                        itxtWriteVal.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the write-value picker for the expected value; it fills the verify ID, source,
        /// name and bVerifyVar instead.
        /// </summary>
        private void itxtVerifyVal_DoubleClick(object sender, EventArgs e)
        {
            //选择辅助变量
            winFromSelConstom winTemp = new winFromSelConstom(m_MsgPackAddS, m_AddConstomVarS, btVarDBCMode, 1);
            winTemp.StartPosition = FormStartPosition.CenterParent;

            if (winTemp.ShowDialog() == DialogResult.OK)
            {
                if (winTemp.m_bSelSta == true)
                {
                    string strSel = "";
                    if (!winTemp.m_bAuxVar)
                    {
                        uint dwId = 0;
                        if (winTemp.m_btMode == 1)
                        {
                            strSel = new string(winTemp.m_ConstomSel.m_vcchName);
                            dwId = m_AddConstomVarS.gGetVarID(strSel);
                            SMBst.dwVerifyVarID = dwId;
                            SMBst.btVerifyDataSrc = 1;
                            SMBst.m_vcVerifyVarName = strSel.ToArray();
                        }
                        else if (winTemp.m_btMode == 2)
                        {
                            strSel = new string(winTemp.m_MsgSubPack.m_vcchName);
                            SMBst.dwVerifyVarID = 0;
                            SMBst.btVerifyDataSrc = 2;
                            SMBst.m_vcVerifyVarName = strSel.ToArray();
                        }
                        SMBst.bVerifyVar = true;
                        itxtVerifyVal.Text = strSel;
                    }
                    else
                    {
                        // As with the write value, the auxiliary name is resolved later by
                        // itxtVerifyVal_Leave when focus leaves the box.
                        itxtVerifyVal.Text = winTemp.strAuxName;
                        itxtVerifyVal.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Empty input keeps the old address. Input that passes Misc.IsHexNum2Len is stored as a
        /// byte, so "5a" gives 0x5A. Rejected input only shows a message and, unlike the mask box,
        /// does not pull focus back.
        /// </summary>
        private void itxtDeviceAddr_Leave(object sender, EventArgs e)
        {
            string str = itxtDeviceAddr.Text.Trim();
            if ("" != str)
            {
                if (!Misc.IsHexNum2Len(str))
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InPutHexNum2Len));
                }
                else
                {
                    SMBst.btDeviceAddr = (byte)Convert.ToUInt32(str, 16);
                }
            }
        }

        /// <summary>
        /// Same rules as the device address; the result is stored as the register address the
        /// action uses.
        /// </summary>
        private void itxtWriteAddr_Leave(object sender, EventArgs e)
        {
            string str = itxtWriteAddr.Text.Trim();
            if ("" != str)
            {
                if (!Misc.IsHexNum2Len(str))
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InPutHexNum2Len));
                }
                else
                {
                    SMBst.btActionAddr = (byte)Convert.ToUInt32(str, 16);
                }
            }
        }

        /// <summary>
        /// A count that fails Misc.IsIntegerNum is ignored without a message, and the previous
        /// count stays. This count limits how many byte tokens the write value box may hold.
        /// </summary>
        private void itxtWriteBytes_Leave(object sender, EventArgs e)
        {
            string str = itxtWriteBytes.Text.Trim();
            if ("" != str)
            {
                if (Misc.IsIntegerNum(str))
                {
                    SMBst.btActionBytes = (byte)Convert.ToUInt32(str);
                }
            }
        }

        /// <summary>
        /// Parses the write value box. With btActionBytes 2, "12 ab" stores 0x12 and 0xAB in the
        /// first two slots and clears bWriteVar. "VoltA" is a single token longer than two
        /// characters, so the whole text is looked up as a variable.
        /// </summary>
        private void itxtWriteVal_Leave(object sender, EventArgs e)
        {
            //Write Val Input
            string str = itxtWriteVal.Text.Trim();
            if ("" != str)
            {
                bool bVaConstract = false;

                str = str.Trim();
                // Splitting on spaces with empty entries removed means "12  ab" with a double
                // space still yields two tokens.
                var itemArray = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                // More tokens than the byte count, such as three tokens with btActionBytes 2, is
                // rejected before anything in SMBst changes.
                if (itemArray.Count() > SMBst.btActionBytes)
                {
                    itxtWriteVal.Focus();
                    MessageBox.Show("Write len error!");
                    return;
                }

                // All 64 slots are zeroed before parsing, so bytes from an earlier, longer value
                // never survive. This happens even when the text turns out to be a variable name.
                for (int i = 0; i < 64; i++)
                {
                    SMBst.m_vcbtWriteVal[i] = 0;
                }

                for (int i = 0; i < itemArray.Count(); i++)
                {
                    string str_item = itemArray[i].Trim();
                    // A token longer than two characters can only be a variable name, and only
                    // when it is the whole input; mixed with other tokens it is rejected.
                    if (str_item.Length > 2)
                    {
                        if (itemArray.Count() > 1)
                        {
                            itxtWriteVal.Focus();
                            MessageBox.Show("WriteVal Input 0xFF FF FF FF Value!");
                            return;
                        }
                        else
                        {
                            bVaConstract = true;
                            break;
                        }
                    }
                    else
                    {
                        // A two-character hex token becomes a byte at its token position, so token
                        // i fills slot i. The i < 64 check keeps writes inside the buffer.
                        if (Misc.IsHexNum2Len(str_item))
                        {
                            UInt32 nVal = Convert.ToUInt32(str_item, 16);
                            if (nVal > 0xFF)
                            {
                                itxtWriteVal.Focus();
                                MessageBox.Show("WriteVal Input 0x Value!");
                                return;
                            }
                            else
                            {
                                SMBst.bWriteVar = false;
                                SMBst.dwWriteVarID = 0;
                                if (i < 64)
                                {
                                    SMBst.m_vcbtWriteVal[i] = (byte)nVal;
                                }
                            }
                        }
                        else
                        {
                            if (Misc.IsIntegerNum(str_item))
                            {
                                if (str_item.Length > 1)
                                {
                                    continue;
                                }

                                UInt32 nID = Convert.ToUInt32(str_item, 16);
                                if (nID > 0xFF)
                                {
                                    itxtWriteVal.Focus();
                                    MessageBox.Show("WriteVal Input 0x Value!");
                                    return;
                                }
                                else
                                {
                                    SMBst.bWriteVar = false;
                                    SMBst.dwWriteVarID = 0;
                                    if (i < 64)
                                    {
                                        SMBst.m_vcbtWriteVal[i] = (byte)nID;
                                    }
                                }
                            }
                            else
                            {
                                // A token that is neither two-digit hex nor accepted by
                                // Misc.IsIntegerNum stops parsing. The whole trimmed text, not
                                // just this token, then goes to the variable lookup.
                                bVaConstract = true;
                                break;
                            }
                        }
                    }
                }

                // For a known variable, type 1 takes its ID from gGetVarID with source 1, and type
                // 2 gets ID 0 with source 2. nWriteVal is reset and the name is stored. An unknown
                // name clears bWriteVar and shows an error, leaving the byte buffer zeroed.
                if (bVaConstract)
                {
                    UInt32 nVarID = 0;
                    int nType = 0;
                    if (CheckIsVar(str, ref nType))
                    {
                        itxtWriteVal.Text = str;
                        if (nType == 1)
                        {
                            nVarID = m_AddConstomVarS.gGetVarID(str);
                            SMBst.btWriteDataSrc = 1;
                        }
                        else if (nType == 2)
                        {
                            nVarID = 0;
                            SMBst.btWriteDataSrc = 2;
                        }
                        SMBst.bWriteVar = true;
                        SMBst.dwWriteVarID = nVarID;
                        SMBst.nWriteVal = 0;
                        SMBst.m_vcWriteVarName = str.ToArray();
                    }
                    else
                    {
                        SMBst.bWriteVar = false;
                        SMBst.dwWriteVarID = 0;
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError));
                    }
                }
            }
        }

        /// <summary>
        /// Same two-digit hex rules as the other address boxes; the result is stored as the
        /// readback address for checks.
        /// </summary>
        private void itxtReadAddr_Leave(object sender, EventArgs e)
        {
            string str = itxtReadAddr.Text.Trim();
            if ("" != str)
            {
                if (!Misc.IsHexNum2Len(str))
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InPutHexNum2Len));
                }
                else
                {
                    SMBst.btVerifyAddr = (byte)Convert.ToUInt32(str, 16);
                }
            }
        }

        /// <summary>
        /// Readback byte count. Non-numeric text is ignored and the old count kept. This count is
        /// how many expected-value bytes FreshSetSMB shows.
        /// </summary>
        private void itxtReadBytes_Leave(object sender, EventArgs e)
        {
            string str = itxtReadBytes.Text.Trim();
            if ("" != str)
            {
                if (Misc.IsIntegerNum(str))
                {
                    SMBst.btVerifyBytes = (byte)Convert.ToUInt32(str);
                }
            }
        }

        /// <summary>
        /// Accepts any text Misc.IsHexNumNonLen allows. The designer caps the box at 8 characters,
        /// so the value fits the 32-bit mask; for example "ff00" stores 0xFF00. Bad input pulls
        /// focus back before the message is shown.
        /// </summary>
        private void itxtReadMask_Leave(object sender, EventArgs e)
        {
            string str = itxtReadMask.Text.Trim();
            if ("" != str)
            {
                if (Misc.IsHexNumNonLen(str))
                {
                    SMBst.dwReadMask = Convert.ToUInt32(str, 16);
                }
                else
                {
                    itxtReadMask.Focus();
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InPutHexadecimalNum));
                }
            }
        }

        /// <summary>
        /// Same parsing as the write value, but it fills the verify buffer, ID, source and name.
        /// The token count is not compared with btVerifyBytes here.
        /// </summary>
        private void itxtVerifyVal_Leave(object sender, EventArgs e)
        {
            //Verify Val input
            string str = itxtVerifyVal.Text.Trim();
            if ("" != str)
            {
                bool bVaConstract = false;

                str = str.Trim();
                // As with the write value, repeated spaces produce no empty tokens.
                var itemArray = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < 64; i++)
                {
                    SMBst.m_vcbtVerifyVal[i] = 0;
                }

                for (int i = 0; i < itemArray.Count(); i++)
                {
                    string str_item = itemArray[i].Trim();
                    if (str_item.Length > 2)
                    {
                        if (itemArray.Count() > 1)
                        {
                            itxtVerifyVal.Focus();
                            MessageBox.Show("VerifyVal Input 0xFF FF FF FF Value!");
                            return;
                        }
                        else
                        {
                            bVaConstract = true;
                            break;
                        }
                    }
                    else
                    {
                        if (Misc.IsHexNum2Len(str_item))
                        {
                            UInt32 nVal = Convert.ToUInt32(str_item, 16);
                            if (nVal > 0xFF)
                            {
                                itxtVerifyVal.Focus();
                                MessageBox.Show("VerifyVal Input 0x Value!");
                                return;
                            }
                            else
                            {
                                SMBst.bVerifyVar = false;
                                SMBst.dwVerifyVarID = 0;
                                if (i < 64)
                                {
                                    SMBst.m_vcbtVerifyVal[i] = (byte)nVal;
                                }
                            }
                        }
                        else
                        {
                            if (Misc.IsIntegerNum(str_item))
                            {
                                if (str_item.Length > 1)
                                {
                                    continue;
                                }

                                UInt32 nVal = Convert.ToUInt32(str_item, 16);
                                if (nVal > 0xFF)
                                {
                                    itxtVerifyVal.Focus();
                                    MessageBox.Show("VerifyVal Input 0x Value!");
                                    return;
                                }
                                else
                                {
                                    SMBst.bVerifyVar = false;
                                    SMBst.dwVerifyVarID = 0;
                                    if (i < 64)
                                    {
                                        SMBst.m_vcbtVerifyVal[i] = (byte)nVal;
                                    }
                                }
                            }
                            else
                            {
                                bVaConstract = true;
                                break;
                            }
                        }
                    }
                }

                // Same variable resolution as for the write value; it sets the verify fields and
                // resets nVerifyVal.
                if (bVaConstract)
                {
                    UInt32 nVarID = 0;
                    int nType = 0;
                    if (CheckIsVar(str, ref nType))
                    {
                        itxtVerifyVal.Text = str;
                        if (nType == 1)
                        {
                            nVarID = m_AddConstomVarS.gGetVarID(str);
                            SMBst.btVerifyDataSrc = 1;
                        }
                        else if (nType == 2)
                        {
                            nVarID = 0;
                            SMBst.btVerifyDataSrc = 2;
                        }
                        SMBst.bVerifyVar = true;
                        SMBst.dwVerifyVarID = nVarID;
                        SMBst.nVerifyVal = 0;
                        SMBst.m_vcVerifyVarName = str.ToArray();
                    }
                    else
                    {
                        SMBst.bVerifyVar = false;
                        SMBst.dwVerifyVarID = 0;
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError));
                    }
                }
            }
        }

        /// <summary>
        /// Closing with Cancel never passes SMBst to Clone, so SMBstOut keeps what the caller
        /// passed in.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            button1.Focus();

            // A read step must name the variable that receives the data, so OK is refused until
            // bWriteVar is set.
            if (SMBst.btReadWrite == 1)
            {
                if (SMBst.bWriteVar == false)
                {
                    MessageBox.Show("Read to var!");
                    return;
                }
            }

            // Only here do the edits reach SMBstOut. Setting DialogResult then closes the modal
            // dialog with OK.
            SMBst.Clone(ref SMBstOut);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The three options have AutoCheck off in the designer, so each click handler checks its
        /// own option and clears the other two by hand. Read sets action 1, clears the check flag
        /// and shows the short layout.
        /// </summary>
        private void radioButtonRead_Click(object sender, EventArgs e)
        {
            radioButtonRead.Checked = true;
            if (radioButtonRead.Checked == true)
            {
                radioButtonWrite.Checked = false;
                radiobtnVerify.Checked = false;
                labelWriteVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomSetVarName);
                SMBst.btReadWrite = 1;
                SMBst.bReadVerify = false;
                ShowHalf();
            }
        }

        /// <summary>
        /// Write sets action 2 and also clears the check flag, so the readback rows are hidden.
        /// </summary>
        private void radioButtonWrite_Click(object sender, EventArgs e)
        {
            radioButtonWrite.Checked = true;
            if (radioButtonWrite.Checked == true)
            {
                radioButtonRead.Checked = false;
                radiobtnVerify.Checked = false;
                labelWriteVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteValue);
                SMBst.btReadWrite = 2;
                SMBst.bReadVerify = false;
                ShowHalf();
            }
        }

        /// <summary>
        /// Check sets action 3 and the check flag, and shows the tall layout with the readback
        /// rows.
        /// </summary>
        private void radiobtnVerify_Click(object sender, EventArgs e)
        {
            radiobtnVerify.Checked = true;
            if (radiobtnVerify.Checked == true)
            {
                radioButtonRead.Checked = false;
                radioButtonWrite.Checked = false;
                labelWriteVal.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetSMBWriteValue);
                SMBst.btReadWrite = 3;
                SMBst.bReadVerify = true;
                ShowFull();
            }
        }
        #endregion
    }
}
