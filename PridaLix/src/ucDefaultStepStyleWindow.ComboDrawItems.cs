/*
 * Paints the items of six owner-drawn combo boxes and maps a step type to a small row count. Each
 * DrawItem handler fills the item's bounds with white, then draws the item's text in the item
 * font. Only the step-name list varies the text colour, by item index. The remaining helper
 * returns 1, 2 or 3 depending on the step type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region [ *** DRAW ITEM part *** ]
    /// <summary>
    /// Colours step-name entries by their position in the list, so the colours follow index order
    /// and not the entry text.
    /// </summary>
    private void cmboxStepName_DrawItem(object sender,    DrawItemEventArgs e)
        {
            if (cbxStepName.Items.Count > 0)
            {
                Color BackColor = Color.White;
                Color ForeColor = Color.Black;
                // NEW_COL_OPTION and NEW_COL_REC_PARAM are members of this class and join the
                // fixed indexes in the same colour sets.
                List<int> idxBlue = new List<int> { 0, 2, 3, 5, 7, NEW_COL_OPTION };
                List<int> idxRed = new List<int> { 1, 4, 6, 8, NEW_COL_REC_PARAM };
                // Red is tested first, so an index found in both lists is drawn red. An index in
                // neither list, including -1, stays black.
                if (idxRed.IndexOf(e.Index) >= 0)
                    ForeColor = Color.Red;
                else if (idxBlue.IndexOf(e.Index) >= 0)
                    ForeColor = Color.RoyalBlue;

                // The background is painted even when e.Index is -1, which blanks the area while
                // no item is selected.
                using (SolidBrush backBrush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                // Items[-1] would throw, so text is drawn only for a real item index.
                if (e.Index >= 0)
                    using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(cbxStepName.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
            }
        }

        /// <summary>
        /// Same white-background, black-text drawing as the step-name list, without per-index
        /// colours.
        /// </summary>
        private void cmboxStepParam_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxStepParam.Items.Count > 0)
            {
                Color BackColor = Color.White;
                Color ForeColor = Color.Black;

                using (SolidBrush backBrush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                if (e.Index >= 0)
                    using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(cbxStepParam.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
            }
        }

        /// <summary>
        /// Unlike most of these handlers, this one draws nothing at all, not even the background,
        /// when e.Index is negative.
        /// </summary>
        private void cbxStopCond_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxStopCond.Items.Count > 0 && e.Index >= 0)
            {
                Color BackColor = Color.White;
                Color ForeColor = Color.Black;

                using (SolidBrush backBrush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                if (e.Index >= 0)
                    using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(cbxStopCond.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
            }
        }

        /// <summary>
        /// Paints stop-operator items white with black text and clears the background at index -1.
        /// </summary>
        private void cbxStopOpr_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxStopOpr.Items.Count > 0)
            {
                Color BackColor = Color.White;
                Color ForeColor = Color.Black;

                using (SolidBrush backBrush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                if (e.Index >= 0)
                    using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(cbxStopOpr.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
            }
        }

        /// <summary>
        /// Paints jump-target items the same way, with black text on white.
        /// </summary>
        private void cmboxJumpTo_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxJumpTo.Items.Count > 0)
            {
                Color BackColor = Color.White;
                Color ForeColor = Color.Black;

                using (SolidBrush backBrush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                if (e.Index >= 0)
                    using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(cbxJumpTo.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
            }
        }

        private void cmboxUpdateVar_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxUpdateVar.Items.Count > 0)
            {
                Color BackColor = Color.White;
                Color ForeColor = Color.Black;
                // Returning here skips the background fill, so a negative index leaves the area
                // unpainted, as in the stop-condition handler.
                if (e.Index < 0)
                    return;

                using (SolidBrush backBrush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                if (e.Index >= 0)
                    using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(cbxUpdateVar.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
            }
        }
        #endregion

        /// <summary>
        /// The result is addIdx + 1. Stop gives 0 + 1 = 1. The four current/power-with-voltage
        /// types give 2 + 1 = 3. Every other value, listed or not, keeps the default addIdx of 1
        /// and gives 2.
        /// </summary>
        private int GetStepMinRowCnt(EnumStepType nStepType)
        {
            int addIdx = 1;
            // The empty cases for current, voltage, rest and cycle fall through to the default
            // addIdx, so they behave like any unlisted step type.
            switch (nStepType)
            {
                case EnumStepType.stStop:
                    addIdx = 0;
                    break;
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    addIdx = 2;
                    break;
                case EnumStepType.stChgCurr:
                    break;
                case EnumStepType.stDChgCurr:
                    break;
                case EnumStepType.stChgVolt:
                    break;
                case EnumStepType.stRest:
                    break;
                case EnumStepType.stCycle:
                    break;
            }
            return addIdx + 1;
        }
    }
}
