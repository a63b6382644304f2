using System.ComponentModel;
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// Composite in-place editor of the step list: one label and one text box (the control parameter of a step row).
    /// ucDefaultStepStyleWindow places the parts over a row of listDftStyleStepCfg itself.
    /// </summary>
    public class CtrlParamEditor : Component
    {
        public Label label1 = new Label();
        public TextBox textBox1 = new TextBox();
    }
}
