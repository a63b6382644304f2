/*
 * The form shows hover tooltips over its grid and reloads stored entries to drop unsaved edits.
 * When the mouse moves over a cell, the cell text is looked up by column group. Columns 0 to 3
 * hold built-in variables or the auxiliary voltage and temperature placeholders. Columns 4 and 5
 * hold custom variables or functions, and columns 6 and 7 hold message sub-packs. The strCurrTip
 * field keeps the last text shown, so the tooltip is re-shown only when its text changes. The two
 * abandon handlers find the stored entry named in a text box, repopulate the editor from it and
 * reset both save buttons' colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winConstomVar : Form
    {
        #region "UI处理"
        /// <summary>
        /// Runs on every mouse move inside the grid, so each branch does one name lookup and
        /// returns quietly when nothing matches.
        /// </summary>
        private void dataGridView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells report an index of -1, so row and column headers never get a tooltip.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            int iRow = 0;
            int iCol = 0;
            iCol = e.ColumnIndex;
            iRow = e.RowIndex;

            // After the guard above this condition always holds.
            if (iCol >= 0 && iRow >= 0)
            {
                string modestr = "";
                // Converts the screen cursor position to the grid's client coordinates and shifts
                // it 12 pixels right.
                System.Drawing.Point point = this.dataGridView.PointToClient(System.Windows.Forms.Control.MousePosition);
                point.X += 12;
                // Convert.ToString turns a null cell value into an empty string, so empty cells
                // fall through the check below.
                string values = Convert.ToString(this.dataGridView[iCol, iRow].Value);
                
                if (values != "")
                {
                    if (iCol <= 3)
                    {
                        ConstomVar ctx = new ConstomVar();
                        // The lookup takes the current language, and its result replaces the
                        // object created on the line above.
                        ctx = m_AddConstomVarS.gGetCertainVarByName(values, multLangMng.GetLangType());
                        if (ctx != null)
                        {
                            // For language type 0 the tooltip puts the m_vcchName characters in
                            // parentheses after the cell text. Every other language shows only the
                            // cell text and the comment.
                            if ((byte)multLangMng.GetLangType() == 0)
                            {
                                modestr = values + "(" + (new string(ctx.m_vcchName)) + ") : " + Misc.CertainVarCommentToEStr((TagID_Certain)ctx.m_dwVarID);
                            }
                            else
                            {
                                modestr = values + " : " + Misc.CertainVarCommentToEStr((TagID_Certain)ctx.m_dwVarID);
                            }

                            // The tooltip lasts 5000 ms and is shown again only when the text
                            // differs from the last one, so small moves inside one cell cause no
                            // flicker.
                            if (modestr != strCurrTip)
                            {
                                strCurrTip = modestr;
                                this.toolTip1.Show(modestr, this.dataGridView, point, 5000);
                            }
                        }
                        else if (values == "AuxVolt_?")
                        {
                            modestr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxVoltComment);
                           
                            if (modestr != strCurrTip)
                            {
                                strCurrTip = modestr;
                                this.toolTip1.Show(modestr, this.dataGridView, point, 5000);
                            }
                        }
                        else if (values == "AuxTemp_?")
                        {
                            modestr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxTempComment);
                            
                            if (modestr != strCurrTip)
                            {
                                strCurrTip = modestr;
                                this.toolTip1.Show(modestr, this.dataGridView, point, 5000);
                            }
                        }else if (values == "辅助电压_?")
                        {
                             // The localized placeholder is prefixed with its AuxVolt_n form, so
                             // both spellings lead to the same description.
                             modestr = "(AuxVolt_n) : "+multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxVoltComment);
                           
                            if (modestr != strCurrTip)
                            {
                                strCurrTip = modestr;
                                this.toolTip1.Show(modestr, this.dataGridView, point, 5000);
                            }
                        }
                        else if (values == "辅助温度_?")
                        {
                            modestr = "(AuxTemp_n) : " + multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfAuxTempComment);
                            
                            if (modestr != strCurrTip)
                            {
                                strCurrTip = modestr;
                                this.toolTip1.Show(modestr, this.dataGridView, point, 5000);
                            }
                        }
                        
                    }
                    else if (iCol == 4 || iCol == 5)//自定义变量或者自定义功能
                    {
                        ConstomVar ctxg = new ConstomVar();
                        // The tooltip for a custom variable or function is its name followed by
                        // its stored expression text.
                        ctxg = m_AddConstomVarS.gGetConstomVarByName(values);
                        if (ctxg != null)
                        {
                            modestr = values + " : " + (new string(ctxg.m_vcchExpStr));

                            if (modestr != strCurrTip)
                            {
                                strCurrTip = modestr;
                                this.toolTip1.Show(modestr, this.dataGridView, point, 5000);
                            }
                        }
                    }
                    else if ( iCol == 6 || iCol == 7)
                    {
                        MsgSubPackT gmsp = new MsgSubPackT();
                        gmsp = m_MsgPackAddS.gGetMsgSubPackTByName(values);
                       
                        if (gmsp != null)
                        {
                            MsgSubPack ms = new MsgSubPack();
                            // The sub-pack is converted to a MsgSubPack under m_btsmbusdbcMode to
                            // get its message ID. That ID is written as lowercase hex padded to at
                            // least two digits. For example, ID 10 gives "(0x0a)" and ID 300 gives
                            // "(0x12c)".
                            ms.ResverSubPackTToPack(gmsp, m_btsmbusdbcMode);
                            string strmsgId = "(0x" + (Convert.ToString((Int64)ms.m_dwMsgID, 16)).PadLeft(2, '0') + ")";
                            modestr = values + strmsgId;

                            if (modestr != strCurrTip)
                            {
                                strCurrTip = modestr;
                                this.toolTip1.Show(modestr, this.dataGridView, point, 5000);
                            }
                        }
                    }
                }//end if (values != "")
            }//end if (iCol >= 0 && iRow >= 0)

        }
        /// <summary>
        /// Drops unsaved variable edits by reloading the stored entry named in textBox_SetVarName.
        /// An empty or unknown name leaves everything unchanged.
        /// </summary>
        private void btnAbandon_Click(object sender, EventArgs e)
        {
            string str = this.textBox_SetVarName.Text;
            if (str != "")
            {
                ConstomVar ctx = new ConstomVar();
                ctx = m_AddConstomVarS.gGetConstomVarByName(str);
                if (ctx != null)
                {
                    UpdateConstomVarInfo(ctx);
                    // Both save buttons go back to the default colour, because the reloaded entry
                    // matches what is stored.
                    btn_Save.BackColor = SystemColors.Control;
                    btn_SaveConstomFun.BackColor = SystemColors.Control;
                }
            }
        }
        /// <summary>
        /// Mirrors the variable handler for functions: it reads itxtConstomFunName, searches the
        /// same collection and refills the fields with UpdateConstomFunInfo.
        /// </summary>
        private void btnFunAbandon_Click(object sender, EventArgs e)
        {
            string str = this.itxtConstomFunName.Text;
            if (str != "")
            {
                ConstomVar ctx = new ConstomVar();
                ctx = m_AddConstomVarS.gGetConstomVarByName(str);
                if (ctx != null)
                {
                    UpdateConstomFunInfo(ctx);
                    btn_Save.BackColor = SystemColors.Control;
                    btn_SaveConstomFun.BackColor = SystemColors.Control;
                }
            }

        }


        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
