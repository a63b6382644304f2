using System.Text;

namespace PridaLix
{
    /// <summary>
    /// Names for the parts of one step-code word, used by ucDefaultStepStyleWindow.DecodeInstructions
    /// when it writes the readable form of the generated code to log\DecodeInstructions.txt.
    /// </summary>
    public class DecodeInstructions
    {
        /// <summary>
        /// The operation: its top six bits, as "op" and two hex digits.
        /// </summary>
        public string getInstType(uint dwInst)
        {
            return "op" + ((dwInst >> 26) & 0x3F).ToString("x2") + " ";
        }

        public string getReg(uint nReg)
        {
            return "r" + nReg.ToString();
        }

        /// <summary>
        /// The registers of a multiple load or store: one bit per register in the 26-bit mask.
        /// </summary>
        public string ParseSTMLLDML(uint dwRegMask)
        {
            StringBuilder sb = new StringBuilder(" {");
            for (uint i = 0; i < 26; i++)
            {
                if (0 != (dwRegMask & (1u << (int)i)))
                {
                    if (sb.Length > 2)
                    {
                        sb.Append(",");
                    }
                    sb.Append(getReg(i));
                }
            }
            sb.Append("}");
            return sb.ToString();
        }
    }
}
