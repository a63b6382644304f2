using System.ComponentModel;
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// Composite in-place editor of the step list: two labels and two text boxes (the difference limits of a step row).
    /// ucDefaultStepStyleWindow places the parts over a row of listDftStyleStepCfg itself.
    /// </summary>
    public class DiffParamEditor : Component
    {
        public Label label1 = new Label();
        public TextBox textBox1 = new TextBox();
        public Label label2 = new Label();
        public TextBox textBox2 = new TextBox();
    }
}
