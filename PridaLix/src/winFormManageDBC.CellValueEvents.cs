/*
 * Handles editing events for a grid whose rows mirror the entries of m_vcMsgSubPack, keeping each
 * MsgSubPack and its row's display text in step. The combo-box handlers write the chosen index
 * into the entry at m_btCtrlBindRow and raise m_bDBCFileEdit when the stored value changes. They
 * then write the matching text into grid row m_currRow, call hideDynamicCtrls and return focus to
 * the grid. dataGridView_CellEndEdit routes a finished cell edit by column number to strCtrl_Leave
 * or to the watch and write-enable checkbox logic, while dataGridView_EditingControlShowing fits a
 * key filter and length limit to the cell about to be edited. TransMsgToMsgPackAdd rebuilds
 * m_MsgPackAddSTmp and the virtual switch list from the watched rows, and the bus-mode combo
 * switches the column layout.
 */
using Microsoft.Win32;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace PridaLix
{
    public partial class winFormManageDBC : Form
    {
        #region CtrlValueChanged Event Functions
        /// <summary>
        /// Stores the refresh-rate index in m_btUpdateRate. The entry is picked by m_btCtrlBindRow
        /// but the grid row by m_currRow, so both must point at the same row while the combo box is
        /// shown. With no item selected (index -1) nothing is stored, but the closing calls still
        /// run.
        /// </summary>
        private void ComboxFreshRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender is ComboBox))
            {
                ComboBox cmb = (ComboBox)sender;
                if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < m_vcMsgSubPack.Count)
                {
                    int index = m_btCtrlBindRow;
                    MsgSubPack msg = m_vcMsgSubPack[index];
                    if (cmb.SelectedIndex >= 0)
                    {
                        String str = "";
                        // The dirty flag is raised only on a real change; reselecting the current
                        // item leaves m_bDBCFileEdit as it was.
                        if (msg.m_btUpdateRate != (byte)cmb.SelectedIndex)
                        {
                            m_bDBCFileEdit = true;
                        }
                        msg.m_btUpdateRate = (byte)cmb.SelectedIndex;
                        // The second argument picks which item list to read. 9 is also the grid
                        // column written below, so choosing index 2 puts the third entry of that
                        // list into the cell.
                        str = getCmboxStrByIndex(cmb.SelectedIndex, 9);
                        dataGridView.Rows[m_currRow].Cells[9].Value = str;
                    }
                }
            }
            // Runs whether or not the row was valid, so after any choice hideDynamicCtrls is
            // called and keyboard focus goes back to the grid.
            hideDynamicCtrls();
            dataGridView.Focus();
        }
        /// <summary>
        /// Same flow as the refresh-rate handler, storing the byte-order choice in m_btDataMode and
        /// showing text from list 10 in the NEW_COL_ENDIAN cell.
        /// </summary>
        private void ComboxEndian_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender is ComboBox))
            {
                ComboBox cmb = (ComboBox)sender;
                if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < m_vcMsgSubPack.Count)
                {
                    int index = m_btCtrlBindRow;
                    MsgSubPack msg = m_vcMsgSubPack[index];
                    if (cmb.SelectedIndex >= 0)
                    {
                        String str = "";
                        if (msg.m_btDataMode != (byte)cmb.SelectedIndex)
                        {
                            m_bDBCFileEdit = true;
                        }
                        msg.m_btDataMode = (byte)cmb.SelectedIndex;
                        str = getCmboxStrByIndex(cmb.SelectedIndex, 10);
                        dataGridView.Rows[m_currRow].Cells[NEW_COL_ENDIAN].Value = str;
                    }
                }
            }
            hideDynamicCtrls();
            dataGridView.Focus();
        }
        /// <summary>
        /// Stores the value type in m_btDataType. The sender is cast without a type test, and the
        /// stored type is read from the cbxDataType field rather than from cmb, so the handler
        /// assumes the sender is that same combo box.
        /// </summary>
        private void ComboxDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < m_vcMsgSubPack.Count)
            {
                int index = m_btCtrlBindRow;
                MsgSubPack msg = m_vcMsgSubPack[index];
                String str = "";
                //如果选择定点数据类型弹出定点小数位数设置窗口
                if (cmb.SelectedIndex == 4)
                {
                    // Index 4 opens the fraction-bit dialog before the type is stored. On OK, its
                    // nFixPoint is kept in m_btFixPoint. On cancel, the previous count stays and
                    // the type is still taken from the combo box.
                    winFormFixPoint winFormFixPoint = new winFormFixPoint();
                    winFormFixPoint.StartPosition = FormStartPosition.CenterParent;
                    if (winFormFixPoint.ShowDialog() == DialogResult.OK)
                    {
                        if (msg.m_btFixPoint != (byte)winFormFixPoint.nFixPoint)
                        {
                            m_bDBCFileEdit = true;
                        }
                        msg.m_btFixPoint = (byte)winFormFixPoint.nFixPoint;
                    }
                }
                // Type and fraction count are tested separately, so picking fixed point again with
                // a new count raises the dirty flag through the fraction check above.
                if ((byte)msg.m_btDataType != (byte)cbxDataType.SelectedIndex)
                {
                    m_bDBCFileEdit = true;
                }
                msg.m_btDataType = (DBCValueType)((byte)cbxDataType.SelectedIndex);
                // Fixed-point rows show the fraction count instead of a list entry: with
                // m_btFixPoint 12 the cell reads "Q12". Every other type takes its text from list
                // 11.
                if (msg.m_btDataType != DBCValueType.eDBCValType_FixPoint)
                {
                    str = getCmboxStrByIndex(cbxDataType.SelectedIndex, 11);
                }
                else
                {
                    str = "Q" + msg.m_btFixPoint.ToString();
                }

                dataGridView.Rows[m_currRow].Cells[NEW_COL_DATA_TYPE].Value = str;
            }
            hideDynamicCtrls();
            dataGridView.Focus();
        }
        /// <summary>
        /// Stores the display format in m_btShowType and, for write-enabled rows, redraws the
        /// write-value cell in that format.
        /// </summary>
        private void ComboxShowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < m_vcMsgSubPack.Count)
            {
                int index = m_btCtrlBindRow;
                MsgSubPack msg = m_vcMsgSubPack[index];
                if (cmb.SelectedIndex >= 0)
                {
                    String str = "";
                    if (msg.m_btShowType != (byte)cmb.SelectedIndex)
                    {
                        m_bDBCFileEdit = true;
                    }
                    //可写报文的显示类型只能是Hex型，不可修改
                    if (msg.m_btToWrite == 1)
                    {
                        // Rows with m_btToWrite 1 are pinned to show type 1 whatever was picked.
                        // Setting cmb.SelectedIndex raises SelectedIndexChanged again when the
                        // index actually changes; the nested call finds index 1 already chosen and
                        // stores the same value.
                        msg.m_btShowType = 1;
                        cmb.SelectedIndex = 1;
                    }
                    msg.m_btShowType = (byte)cmb.SelectedIndex;
                    str = getCmboxStrByIndex(cmb.SelectedIndex, 12);
                    // Rebuilds the write-value text from the first m_btMsgByteCount bytes of
                    // m_vcbtFullMsgWrite as two-digit lower-case hex separated by spaces: bytes
                    // 0x0A and 0xFF with a count of 2 give "0a ff". The array must hold at least
                    // that many bytes.
                    if (msg.m_btToWrite == 1)   //根据值的类型进行重新显示
                    {
                        String strTmp = "";
                        for (int i = 0; i < msg.m_btMsgByteCount; i++)
                        {
                            if (i > 0)
                            {
                                strTmp += " ";
                            }
                            strTmp += Convert.ToString(msg.m_vcbtFullMsgWrite[i], 16).PadLeft(2, '0');
                        }
                        dataGridView.Rows[m_currRow].Cells[NEW_COL_WRITE_MSG].Value = strTmp;
                    }
                    dataGridView.Rows[m_currRow].Cells[NEW_COL_SHOW_TYPE].Value = str;
                }
            }
            hideDynamicCtrls();
            dataGridView.Focus();
        }
        #endregion
        #region Control Event Functions

        /// <summary>
        /// DataGridView reuses its editing control between cells, so key handlers attached for one
        /// column would stay attached for the next. Each branch first detaches all five column
        /// filters, which does nothing for a delegate that is not attached, then attaches exactly
        /// one. MaxInputLength is set on the whole column, and the cast assumes a
        /// DataGridViewTextBoxColumn.
        /// </summary>
        private void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= new KeyPressEventHandler(itxtHexstringControl_KeyPress);
            // Columns 1 and 2 take hex digits, at most two characters, i.e. one byte such as "7F".
            if ((dataGridView.CurrentCell.ColumnIndex == 1 || dataGridView.CurrentCell.ColumnIndex == 2))
            {
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 2;
            }
            else if ((dataGridView.CurrentCell.ColumnIndex == 8)) //Switch值
            {
                // Up to eight hex digits, enough for a 32-bit value such as "FFFFFFFF".
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 8;
            }
            else if ((dataGridView.CurrentCell.ColumnIndex == 3 || dataGridView.CurrentCell.ColumnIndex == 4)) //报文名、信号名称
            {
                // Name columns use the string filter with a 32-character limit.
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtstringControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 32;
            }
            else if ((dataGridView.CurrentCell.ColumnIndex == 5)) //报文字节个数
            {
                // Integer filter, at most two characters, e.g. "64".
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 2;
            }
            else if ((dataGridView.CurrentCell.ColumnIndex == 13 || dataGridView.CurrentCell.ColumnIndex == 14)) //startbit、validbit
            {
                // Start and valid bit counts use the integer filter with three characters, so
                // values up to 999 can be typed.
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 3;
            }
            else if ((dataGridView.CurrentCell.ColumnIndex == 15))  //单位
            {
                // Unit text has its own filter with an eight-character limit.
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtUnitControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 8;
            }
            else if ((dataGridView.CurrentCell.ColumnIndex == 16 || dataGridView.CurrentCell.ColumnIndex == 17))  //因子、偏移
            {
                // Factor and offset use the signed-decimal filter with 12 characters;
                // "-0.001953125" fills exactly 12.
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 12;
            }
            else if ((dataGridView.CurrentCell.ColumnIndex == 19))  //写报文
            {
                // The 128-character limit fits the layout written by
                // ComboxShowType_SelectedIndexChanged: space-separated hex pairs take 3 characters
                // per byte minus one, so 43 bytes fill it exactly (43 × 3 − 1 = 128).
                e.Control.KeyPress -= new KeyPressEventHandler(itxtIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtHexIntegerControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtstringControl_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(itxtUnitControl_KeyPress);
                // The write-value column adds the hex-string filter. That filter is removed at the
                // top of this handler, so it is detached when another column is edited.
                e.Control.KeyPress += new KeyPressEventHandler(itxtHexstringControl_KeyPress);
                (dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 128;
            }
        }

        /// <summary>
        /// Handles the watch checkbox, which is column 6 when reached from
        /// dataGridView_CellEndEdit. Blank separator rows (m_bSpaceRow) can never be watched: the
        /// tick is cleared and the method returns early after the same closing calls as the normal
        /// path.
        /// </summary>
        private void ShowDBCCtrl_CheckedChanged(int nCurrClm, int nCurrRow, bool bChecked)
        {
            if (nCurrRow >= 0 && nCurrRow < m_vcMsgSubPack.Count)
            {
                int index = nCurrRow;
                MsgSubPack msg = m_vcMsgSubPack[index];
                //监测的设置自动将对应的switch行设置为监测

                if (msg.m_bSpaceRow)
                {
                    dataGridView.Rows[index].Cells[nCurrClm].Value = false;
                    hideDynamicCtrls();
                    dataGridView.Focus();
                    return;
                }
                // Watching a row that depends on a switch also watches the switch. The search runs
                // backward from the row above and stops at the nearest earlier row whose name
                // equals m_vcSwitchName and whose m_bIsSwitch is set. Names are compared as
                // strings built from the character arrays, so they must match character for
                // character. Unchecking the row leaves the switch row watched.
                if (bChecked)
                {
                    msg.m_bWatch = true;
                    if (msg.m_bHasSwitch)
                    {
                        String vcchSwitchName = new String(msg.m_vcSwitchName);
                        for (int i = index - 1; i >= 0; i--)
                        {
                            String vcchName = new String(m_vcMsgSubPack[i].m_vcchName);
                            if (vcchName.Equals(vcchSwitchName))    //判断是否为Switch
                            {
                                if (m_vcMsgSubPack[i].m_bIsSwitch)
                                {
                                    m_vcMsgSubPack[i].m_bWatch = true;
                                    // Checks that the switch row also exists in the grid before
                                    // ticking its column 6, the watch column.
                                    if (i < dataGridView.Rows.Count)
                                    {
                                        dataGridView.Rows[i].Cells[6].Value = true;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    dataGridView.Rows[index].Cells[nCurrClm].Value = true;
                }
                else
                {
                    msg.m_bWatch = false;
                    dataGridView.Rows[index].Cells[nCurrClm].Value = false;
                }
            }
            hideDynamicCtrls();
            dataGridView.Focus();
        }
        /// <summary>
        /// Rebuilds the collections handed on from the table and stops with false at the first
        /// watched row that has an empty message or variable name. Both outputs are cleared first,
        /// so each call starts fresh. On failure, the rows before the bad one have already been
        /// added and stay in the collections. Returns true when every watched row converts,
        /// including when no row is watched.
        /// </summary>
        private bool TransMsgToMsgPackAdd()
        {
            bool bTmp = true;
            mvcDBCVirSwitchS.m_vcVirtualDBCSwitchS.Clear();
            m_MsgPackAddSTmp.m_vcMsgSubPackTAdds.Clear();
            //防止第一行不是空行而且没有选择传输方式
            if (m_vcMsgSubPack.Count() > 0 && (!m_vcMsgSubPack[0].m_bSpaceRow) && ((byte)m_btsmbusdbcModeTmp == (byte)TagBusType.eModeInvalid))
            {
                // A table whose first row holds data needs a bus mode, so an unset mode becomes
                // SMBus. Setting index 1 raises CombTrafMode_SelectedIndexChanged, which also maps
                // 1 to eModeSMBus. The assignment after it still sets the mode when the index was
                // already 1 and no event fired.
                CombTrafMode.SelectedIndex = 1;
                m_btsmbusdbcModeTmp = TagBusType.eModeSMBus;
            }
            for (int i = 0; i < m_vcMsgSubPack.Count(); i++)
            {
                MsgSubPack msg = m_vcMsgSubPack[i];
                // Separator rows and unwatched rows are skipped entirely and never reach the
                // output.
                if ((!msg.m_bSpaceRow) && msg.m_bWatch)
                {
                    String vcchMsgName = new String(msg.m_vcchMsgName);
                    if (vcchMsgName.Equals(""))
                    {
                        bTmp = false;
                        MessageBox.Show("MsgName Empty!");
                        break;
                    }
                    String vcchVarName = new String(msg.m_vcchName);
                    if (vcchVarName.Equals(""))
                    {
                        bTmp = false;
                        MessageBox.Show("VarName Empty!");
                        break;
                    }
                    MsgSubPackT added = new MsgSubPackT();
                    // Both this conversion and the add below receive m_btsmbusdbcModeTmp, so the
                    // mode must be settled before the loop, as done above.
                    msg.TransSubPackToPackT(ref added, m_btsmbusdbcModeTmp);
                    // For a row tied to a switch, the same backward search as in
                    // ShowDBCCtrl_CheckedChanged finds the nearest earlier switch row. When one is
                    // found, a u32 virtual switch entry records this row's m_dwMultiPlexValue and
                    // name under the switch name. When none is found, the row is still added, just
                    // without that entry.
                    if (msg.m_bHasSwitch)
                    {
                        bool bFindSwitch = false;
                        MsgSubPack msgSwitch = new MsgSubPack();
                        String vcchSwitchName = new String(msg.m_vcSwitchName);
                        for (int j = i - 1; j >= 0; j--)
                        {
                            String vcchName = new String(m_vcMsgSubPack[j].m_vcchName);
                            if (vcchName.Equals(vcchSwitchName))    //判断是否为Switch
                            {
                                if (m_vcMsgSubPack[j].m_bIsSwitch)
                                {
                                    msgSwitch = m_vcMsgSubPack[j];
                                    bFindSwitch = true;
                                    break;
                                }
                            }
                        }
                        if (bFindSwitch && msgSwitch.m_bIsSwitch)
                        {
                            VirtualDBCSwitch virSwitch = new VirtualDBCSwitch();
                            virSwitch.mVarType = TagValueType.eValue_u32;
                            virSwitch.m_uValue = added.m_dwMultiPlexValue;
                            virSwitch.m_vcchName = added.m_vcchName;
                            virSwitch.m_vcSetName = msg.m_vcSwitchName;
                            mvcDBCVirSwitchS.AddOneVirSwitch(virSwitch);
                        }
                    }
                    m_MsgPackAddSTmp.AddOneSubPackT(added, m_btsmbusdbcModeTmp);
                }
            }
            return bTmp;
        }
        /// <summary>
        /// Handles the write-enable checkbox. Only column NEW_COL_WRITE changes any data; for any
        /// other column, clearing the box just resets the cell. Separator rows are refused in the
        /// same way as in ShowDBCCtrl_CheckedChanged.
        /// </summary>
        private void CheckBoxCtrl_CheckedChange(int nCurrClm, int nCurrRow, bool bChecked)
        {
            if (nCurrRow >= 0 && nCurrRow < m_vcMsgSubPack.Count)
            {
                int index = nCurrRow;
                MsgSubPack msg = m_vcMsgSubPack[index];
                if (msg.m_bSpaceRow)
                {
                    dataGridView.Rows[index].Cells[nCurrClm].Value = false;
                    hideDynamicCtrls();
                    dataGridView.Focus();
                    return;
                }
                #region 写使能
                if (bChecked)
                {
                    // Enabling write makes the row span the whole message. Bit count and valid
                    // bits become byte count × 8 (4 bytes give 32), with start bit 0, factor 1.0,
                    // offset 0.0, type Binary and show type 1. These cells are locked and greyed
                    // so they stay at that layout, and the switch cell (8) is locked at
                    // "00000000". The write-value cell is opened for editing.
                    if (nCurrClm == NEW_COL_WRITE)
                    {
                        if (msg.m_btToWrite != 1)
                        {
                            m_bDBCFileEdit = true;
                        }
                        msg.m_btToWrite = 1;
                        msg.m_dwBisCount = (uint)msg.m_btMsgByteCount * 8;
                        dataGridView.Rows[index].Cells[nCurrClm].Value = true;
                        dataGridView.Rows[index].Cells[8].Value = "00000000";
                        dataGridView.Rows[index].Cells[8].ReadOnly = true;
                        dataGridView.Rows[index].Cells[8].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[index].Cells[NEW_COL_ENDIAN].Style.ForeColor = Color.LightGray;
                        msg.m_btDataType = DBCValueType.eDBCValType_Binary;
                        dataGridView.Rows[index].Cells[NEW_COL_DATA_TYPE].Value = getCmboxStrByIndex((byte)msg.m_btDataType, 11);
                        dataGridView.Rows[index].Cells[NEW_COL_DATA_TYPE].ReadOnly = true;
                        dataGridView.Rows[index].Cells[NEW_COL_DATA_TYPE].Style.ForeColor = Color.LightGray;
                        msg.m_btShowType = 1;
                        dataGridView.Rows[index].Cells[NEW_COL_SHOW_TYPE].Value = getCmboxStrByIndex(msg.m_btShowType, 12);
                        dataGridView.Rows[index].Cells[NEW_COL_SHOW_TYPE].ReadOnly = true;
                        dataGridView.Rows[index].Cells[NEW_COL_SHOW_TYPE].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[index].Cells[NEW_COL_START_BIT].Value = "0";
                        dataGridView.Rows[index].Cells[NEW_COL_START_BIT].ReadOnly = true;
                        dataGridView.Rows[index].Cells[NEW_COL_START_BIT].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[index].Cells[NEW_COL_VALID_BIT].Value = (msg.m_btMsgByteCount * 8).ToString();
                        dataGridView.Rows[index].Cells[NEW_COL_VALID_BIT].ReadOnly = true;
                        dataGridView.Rows[index].Cells[NEW_COL_VALID_BIT].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[index].Cells[16].Value = "1.0";
                        dataGridView.Rows[index].Cells[16].ReadOnly = true;
                        dataGridView.Rows[index].Cells[16].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[index].Cells[NEW_COL_OFFSET].Value = "0.0";
                        dataGridView.Rows[index].Cells[NEW_COL_OFFSET].ReadOnly = true;
                        dataGridView.Rows[index].Cells[NEW_COL_OFFSET].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[index].Cells[NEW_COL_WRITE_MSG].ReadOnly = false;
                    }
                }
                else
                {
                    // Disabling write unlocks the switch, start bit, valid bit, factor and offset
                    // cells and copies their text colour from column 0's cell in the same row. It
                    // then locks and clears the write-value cell.
                    if (nCurrClm == NEW_COL_WRITE)
                    {
                        if (msg.m_btToWrite != 0)
                        {
                            m_bDBCFileEdit = true;
                        }
                        msg.m_btToWrite = 0;
                        dataGridView.Rows[index].Cells[8].ReadOnly = false;
                        dataGridView.Rows[index].Cells[8].Style.ForeColor = dataGridView.Rows[index].Cells[0].Style.ForeColor;
                        dataGridView.Rows[index].Cells[NEW_COL_ENDIAN].Style.ForeColor = dataGridView.Rows[index].Cells[0].Style.ForeColor;
                        dataGridView.Rows[index].Cells[NEW_COL_START_BIT].ReadOnly = false;
                        dataGridView.Rows[index].Cells[NEW_COL_START_BIT].Style.ForeColor = dataGridView.Rows[index].Cells[0].Style.ForeColor;
                        dataGridView.Rows[index].Cells[NEW_COL_VALID_BIT].ReadOnly = false;
                        dataGridView.Rows[index].Cells[NEW_COL_VALID_BIT].Style.ForeColor = dataGridView.Rows[index].Cells[0].Style.ForeColor;
                        dataGridView.Rows[index].Cells[16].ReadOnly = false;
                        dataGridView.Rows[index].Cells[16].Style.ForeColor = dataGridView.Rows[index].Cells[0].Style.ForeColor;
                        dataGridView.Rows[index].Cells[NEW_COL_OFFSET].ReadOnly = false;
                        dataGridView.Rows[index].Cells[NEW_COL_OFFSET].Style.ForeColor = dataGridView.Rows[index].Cells[0].Style.ForeColor;
                        dataGridView.Rows[index].Cells[NEW_COL_WRITE_MSG].ReadOnly = true;
                        dataGridView.Rows[index].Cells[NEW_COL_WRITE_MSG].Value = "";
                    }
                    dataGridView.Rows[index].Cells[nCurrClm].Value = false;
                }
            }
            #endregion
            hideDynamicCtrls();
            dataGridView.Focus();
        }

        /// <summary>
        /// Maps the bus-mode combo to a TagBusType: index 1 is SMBus, 2 is I2C, and anything else,
        /// including 0, is eModeInvalid. For example, index 2 gives eModeI2C, which disables the
        /// port and rate fields, hides column 3 and applies the layout without that column.
        /// </summary>
        private void CombTrafMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = CombTrafMode.SelectedIndex;
            if (index >= 0 && index < CombTrafMode.Items.Count)
            {
                TagBusType btBusTypeTmp = TagBusType.eModeI2C;
                if (index == 1)
                {
                    btBusTypeTmp = TagBusType.eModeSMBus;
                }
                else if (index == 2)
                {
                    btBusTypeTmp = TagBusType.eModeI2C;
                }
                else
                {
                    btBusTypeTmp = TagBusType.eModeInvalid;
                }
                // 仅CAN模式下端口与速率可修改
                if (btBusTypeTmp == TagBusType.eModeCanBus)
                {
                    // Port and flexible-rate fields are editable only in CAN mode; every other
                    // mode disables both the labels and the boxes.
                    stxtPort.Enabled = true;
                    textBoxPort.Enabled = true;
                    stxtFlexibleRate.Enabled = true;
                    textBoxFlexibleRate.Enabled = true;
                }
                else
                {
                    stxtPort.Enabled = false;
                    textBoxPort.Enabled = false;
                    stxtFlexibleRate.Enabled = false;
                    textBoxFlexibleRate.Enabled = false;
                }
                // The stored mode and the dirty flag change only when the mode differs, so
                // reselecting the same entry does not count as an edit.
                if (m_btsmbusdbcModeTmp != btBusTypeTmp)
                {
                    m_bDBCFileEdit = true;
                    m_btsmbusdbcModeTmp = btBusTypeTmp;
                }
                // Column 3 holds the message name and is shown only in CAN mode, and the matching
                // width set is applied with it.
                if (m_btsmbusdbcModeTmp != TagBusType.eModeCanBus)
                {
                    dataGridView.Columns[3].Visible = false;
                    ShowNoMsgNameColumns();
                }
                else
                {
                    dataGridView.Columns[3].Visible = true;
                    ShowFullColumns();
                }
            }
        }
        /// <summary>
        /// Widths for every column with the message name shown; together they come to 1258 pixels.
        /// </summary>
        private void ShowFullColumns()
        {
            dataGridView.Columns[0].Width = 30;
            dataGridView.Columns[1].Width = 50;
            dataGridView.Columns[2].Width = 50;
            dataGridView.Columns[3].Width = 115;
            dataGridView.Columns[4].Width = 115;
            dataGridView.Columns[5].Width = 40;
            dataGridView.Columns[6].Width = 40;
            dataGridView.Columns[7].Width = 115;
            dataGridView.Columns[8].Width = 50;
            dataGridView.Columns[9].Width = 65;
            dataGridView.Columns[NEW_COL_ENDIAN].Width = 60;//Endian
            dataGridView.Columns[NEW_COL_DATA_TYPE].Width = 58;//data type
            dataGridView.Columns[NEW_COL_SHOW_TYPE].Width = 50;
            dataGridView.Columns[NEW_COL_START_BIT].Width = 50;
            dataGridView.Columns[NEW_COL_VALID_BIT].Width = 50;
            dataGridView.Columns[NEW_COL_UNIT].Width = 45;
            dataGridView.Columns[16].Width = 65;
            dataGridView.Columns[NEW_COL_OFFSET].Width = 65;
            dataGridView.Columns[NEW_COL_WRITE].Width = 35;
            dataGridView.Columns[NEW_COL_WRITE_MSG].Width = 75;
            dataGridView.Columns[NEW_COL_Move].Width = 35;
        }
        /// <summary>
        /// Widths while column 3 is hidden, so it gets none. The freed room goes mostly to the
        /// signal name (130) and write-value (155) columns, which brings the total to 1255 pixels,
        /// close to the 1258 of the full layout.
        /// </summary>
        private void ShowNoMsgNameColumns()
        {
            dataGridView.Columns[0].Width = 25;
            dataGridView.Columns[1].Width = 50;
            dataGridView.Columns[2].Width = 50;
            dataGridView.Columns[4].Width = 130;
            dataGridView.Columns[5].Width = 40;
            dataGridView.Columns[6].Width = 40;
            dataGridView.Columns[7].Width = 120;
            dataGridView.Columns[8].Width = 60;
            dataGridView.Columns[9].Width = 60;
            dataGridView.Columns[NEW_COL_ENDIAN].Width = 60;//Endian
            dataGridView.Columns[NEW_COL_DATA_TYPE].Width = 60;//data type
            dataGridView.Columns[NEW_COL_SHOW_TYPE].Width = 50;
            dataGridView.Columns[NEW_COL_START_BIT].Width = 60;
            dataGridView.Columns[NEW_COL_VALID_BIT].Width = 60;//第14列为有效位数
            dataGridView.Columns[NEW_COL_UNIT].Width = 50;
            dataGridView.Columns[16].Width = 60;
            dataGridView.Columns[NEW_COL_OFFSET].Width = 60;
            dataGridView.Columns[NEW_COL_WRITE].Width = 35;
            dataGridView.Columns[NEW_COL_WRITE_MSG].Width = 155;
            dataGridView.Columns[NEW_COL_Move].Width = 30;
        }
        /// <summary>
        /// Runs after a cell leaves edit mode and routes it by hard-coded column number. The row
        /// and column are first stored in the fields m_nRow and m_nCol, and edits with a negative
        /// index are ignored.
        /// </summary>
        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            m_nRow = e.RowIndex;
            m_nCol = e.ColumnIndex;
            if (m_nRow < 0 || m_nCol < 0)
            {
                return;
            }
            switch (m_nCol)
            {
                case 1:  // 物理报文ID
                case 2:  // 报文ID
                case 5:  // 报文字节个数
                case 8:  // Switch值
                case 13: // 起始bit
                case 14: // validbit
                case 16: // 因子值
                case 17: // 偏移值
                case 19: // 写报文的值
                    // Numeric and hex cells are passed on only when they hold a value, so an
                    // emptied cell is not forwarded. The cast expects the cell value to be a
                    // string.
                    if (dataGridView.Rows[m_nRow].Cells[m_nCol].Value != null)
                    {
                        String str = (String)dataGridView.Rows[m_nRow].Cells[m_nCol].Value;
                        if (str != null)
                        {
                            strCtrl_Leave(m_nCol, m_nRow, str);
                        }
                    }
                    break;
                case 3:  // 报文名
                case 4:  // 信号名称
                case 15: // 单位
                    // Text cells forward an emptied cell as "", so clearing a name or unit still
                    // reaches strCtrl_Leave.
                    if (dataGridView.Rows[m_nRow].Cells[m_nCol].Value != null)
                    {
                        String str = (String)dataGridView.Rows[m_nRow].Cells[m_nCol].Value;
                        if (str != null)
                        {
                            strCtrl_Leave(m_nCol, m_nRow, str);
                        }
                    }
                    else
                    {
                        String strTmp = "";
                        strCtrl_Leave(m_nCol, m_nRow, strTmp);
                    }
                    break;
                // Checkbox cells are cast to bool and handed to their handler; a null value is
                // ignored.
                case 6:  // 监测
                    bool bChecked = false;
                    if (dataGridView.Rows[m_nRow].Cells[m_nCol].Value != null)
                    {
                        bChecked = (bool)dataGridView.Rows[m_nRow].Cells[m_nCol].Value;
                        ShowDBCCtrl_CheckedChanged(m_nCol, m_nRow, bChecked);
                    }
                    break;
                // Column 18 must equal NEW_COL_WRITE, because that is the only column
                // CheckBoxCtrl_CheckedChange acts on.
                case 18:  // 写使能 NEW_COL_WRITE
                    bool bChecked1 = false;
                    if (dataGridView.Rows[m_nRow].Cells[m_nCol].Value != null)
                    {
                        bChecked1 = (bool)dataGridView.Rows[m_nRow].Cells[m_nCol].Value;
                        CheckBoxCtrl_CheckedChange(m_nCol, m_nRow, bChecked1);
                    }
                    break;
            }
        }
        /// <summary>
        /// Clears m_bCtrl when Ctrl is released; it is set in cmbBox_KeyDown.
        /// </summary>
        private void dataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = false;
            }
        }
        /// <summary>
        /// Records modifier keys while a row is current and does nothing while m_currRow is
        /// negative. m_bCtrl is only ever turned on here, while m_bShift follows the last key
        /// pressed. For example, pressing Shift sets it, and the A of Shift+A clears it again.
        /// </summary>
        private void cmbBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = true;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShift = true;
            }
            else
            {
                m_bShift = false;
            }
        }
        #endregion
    }
}
