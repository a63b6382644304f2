/*
 * Blanks the position-parameter text boxes and group box caption, or sets that caption to describe
 * a given step. The caption written by setgpbPosParamName is among the fields that
 * ClearComPosParam empties.
 */
namespace PridaLix
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// One shared empty string is assigned to each protection, recovery, timing and environment
        /// text box, so no value from the previous step remains displayed.
        /// </summary>
        private void ClearComPosParam()
        {
            string value = "";
            this.itxtBoxPrtVoltUpper.Text = value;
            this.itxtBoxPrtVoltLower.Text = value;
            this.itxtBoxPrtCurrUpper.Text = value;
            this.itxtBoxPrtCurrLower.Text = value;
            this.itxtBoxPrtCapUpper.Text = value;
            this.itxtBoxPrtEngUpper.Text = value;
            this.itxtBoxPrtTempUpper.Text = value;
            this.itxtBoxPrtTempLower.Text = value;
            this.itxtBoxPrtVoltDiff.Text = value;
            this.itxtBoxPrtCurrDiff.Text = value;
            this.itxtBoxRcrTime.Text = value;
            this.itxtBoxRcrVolt.Text = value;
            this.itxtBoxRcrCurr.Text = value;
            this.itxtBoxPrtSingleVoltUpper.Text = value;
            this.itxtBoxPrtSingleVoltLower.Text = value;
            this.itxtBoxPrtOpenVoltUpper.Text = value;
            this.itxtBoxPrtOpenVoltLower.Text = value;
            this.itxtBoxPrtVoltInspect.Text = value;
            this.itxtBoxWorkTemp.Text = value;
            this.itxtBoxTimeOut.Text = value;
            this.itxtBoxTempUpper.Text = value;
            this.itxtBoxRH.Text = value;
            // Clearing the caption leaves the group box without a step label until
            // setgpbPosParamName runs again.
            this.gpbParam.Text = value;
        }

        private void setgpbPosParamName(StepInfoT stepInfo)
        {
            string text = "";
            // For dwStepID 3 the caption starts as the localized label, a colon, five spaces, then
            // "3 ", and the step type text is appended next.
            text = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbCurrStep) + ":     " + stepInfo.dwStepID.ToString() + " ";
            text += Misc.EnumStepTypeToStr(stepInfo.btStepType);
            this.gpbParam.Text = text;
        }
    }
}
