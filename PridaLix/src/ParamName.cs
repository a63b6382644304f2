using System;
using System.IO;

namespace PridaLix
{
    /// <summary>
    /// One entry of the custom-parameter list (mainWindow.m_vcParamNameS, StepInfoT.m_ParamNameIDS):
    /// a variable a step refers to by its index in the list. nType 1 names a custom variable,
    /// nType 2 a bus sub-pack.
    /// </summary>
    public class ParamName
    {
        public int nType;       //1:自定义变量 2:报文数据
        public string strName;  //变量名

        public ParamName()
        {
            nType = 0;
            strName = "";
        }

        /// <summary>
        /// Type (4 bytes), then the name in a slot of eCnst_BusMsgName_Max_Len chars padded with
        /// '\0'. A longer name is refused with 0.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            uint dwStartPos = (uint)binStream.BaseStream.Position;
            char[] vcchName = strName.ToCharArray();
            if (vcchName.Length > (int)BTSCnst.eCnst_BusMsgName_Max_Len)
            {
                strError = "ParamName: " + strName;
                return 0;
            }

            binStream.Write(nType);
            binStream.Write(vcchName, 0, vcchName.Length);
            binStream.Write(new char[(int)BTSCnst.eCnst_BusMsgName_Max_Len - vcchName.Length]);

            return (uint)binStream.BaseStream.Position - dwStartPos;
        }

        public int Decode(BinaryReader binStream, ref string strError)
        {
            uint dwStartPos = (uint)binStream.BaseStream.Position;

            nType = binStream.ReadInt32();
            strName = new string(binStream.ReadChars((int)BTSCnst.eCnst_BusMsgName_Max_Len)).Trim('\0');

            return (int)((uint)binStream.BaseStream.Position - dwStartPos);
        }
    }
}
