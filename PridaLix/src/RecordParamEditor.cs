using System.ComponentModel;
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// Composite in-place editor of the step list: three labels and three text boxes (the record parameters of a step row).
    /// ucDefaultStepStyleWindow places the parts over a row of listDftStyleStepCfg itself.
    /// </summary>
    public class RecordParamEditor : Component
    {
        public Label label1 = new Label();
        public TextBox textBox1 = new TextBox();
        public Label label2 = new Label();
        public TextBox textBox2 = new TextBox();
        public Label label3 = new Label();
        public TextBox textBox3 = new TextBox();
    }
}
