using System.IO;

namespace PridaLix
{
    /// <summary>
    /// The working parameters of a step plan (工作参数), written after the bus sub-packs:
    /// whether the plan was updated, the CRC of its recorded variable IDs, the charge ceiling, the
    /// material quality and the rated capacity.
    /// </summary>
    public class DBTestInfoExpand
    {
        public byte btStepInfoUpdate;   //工步信息是否更新
        public uint dwDFCRC;            //记录变量ID的CRC
        public float fChgMaxValue;      //充电上限
        public float fMaterialQuality;  //物料质量 单位：g
        public float fSpecCap;          //额定容量

        public DBTestInfoExpand()
        {
            btStepInfoUpdate = 0;
            dwDFCRC = 0;
            fChgMaxValue = 0;
            fMaterialQuality = 0;
            fSpecCap = 0;
        }

        public int Encode(BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            long lStartPos = binStream.BaseStream.Position;
            binStream.Write(btStepInfoUpdate);
            binStream.Write(dwDFCRC);
            binStream.Write(fChgMaxValue);
            binStream.Write(fMaterialQuality);
            binStream.Write(fSpecCap);
            return (int)(binStream.BaseStream.Position - lStartPos);
        }

        public int Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            long lStartPos = binStream.BaseStream.Position;
            btStepInfoUpdate = binStream.ReadByte();
            dwDFCRC = binStream.ReadUInt32();
            fChgMaxValue = binStream.ReadSingle();
            fMaterialQuality = binStream.ReadSingle();
            fSpecCap = binStream.ReadSingle();
            return (int)(binStream.BaseStream.Position - lStartPos);
        }
    }
}
