/*
 * Holds binary record layouts for test metadata and decodes or encodes them with BinaryReader and
 * BinaryWriter in a fixed field order. TestAssitData.Decode reads a chamber binding, then two
 * count-prefixed lists: slave mappings first, then auxiliary bindings. Each list entry becomes one
 * of the small record classes. TestInfo.Encode writes fixed-size byte fields and numeric values,
 * then patches its own length back into its header. TestInfo.Decode reads the same layout but
 * branches on the version word to accept older, shorter forms. Each Encode and Decode returns how
 * many bytes it moved the stream forward from its starting position.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PridaLix
{
    //------------------------------------------------------------------------------

    public class AuxBindSt
    {
        /// <summary>
        /// Each record takes twelve bytes in TestAssitData.Decode: the two 4-byte node values, then
        /// the two single bytes, then the 2-byte word, read in declared order.
        /// </summary>
        public uint m_dwAux_MidNuid;
        public uint m_dwAux_UnitNuid;
        public byte m_btAux_UnitID;
        public byte m_btAux_PhyChlID;

        public ushort m_wRes;

        public AuxBindSt()
        {
            m_dwAux_MidNuid = 0;
            m_dwAux_UnitNuid = 0;
            m_btAux_UnitID = 0;
            m_btAux_PhyChlID = 0;
            m_wRes = 0;
        }
    }

    /// <summary>
    /// 温箱
    /// </summary>
    public class INCBindInfo
    {
        /// <summary>
        /// TestAssitData.Decode reads this as eight bytes: the 4-byte node value, then the four
        /// single bytes in declared order.
        /// </summary>
        public uint m_dwINCNuid;      //温箱绑定信息
        public byte m_btChamber_Index;//温箱绑定信息
        public byte m_btChamber_AreaId;//温箱绑定信息
        public byte m_btRes1;
        public byte m_btRes2;

        public INCBindInfo()
        {
            m_dwINCNuid = 0;
            m_btChamber_Index = 0;
            m_btChamber_AreaId = 0;
            m_btRes1 = 0;
            m_btRes2 = 0;
        }
    }

    //------------------------------------------------------------------------------
    // derived from tsSlaveMap in BTSCompCalib_Defines.h
    //------------------------------------------------------------------------------
    /* 从属关系描述 */
    public class tsSlaveMap
    {
        /// <summary>
        /// Each mapping takes eight bytes in TestAssitData.Decode: the 4-byte node value, then the
        /// four bytes in declared order.
        /// </summary>
        public uint nNUID;			/* 通道节点 */
        public byte btUnitID;		/* 通道UnitId */
        public byte btPhyChl;		/* 通道物理号 */
        public byte btRunFlag;		/* 辅助通道状态 */
        public byte btSlaveNo;		/* 辅助量编号0~3 */

        public tsSlaveMap()
        {
            nNUID = 0;
            btUnitID = 0;
            btPhyChl = 0;
            btRunFlag = 0;
            btSlaveNo = 0;
        }
    }

    /// <summary>
    /// Derived from TestAssitData in BTSCompCalib_Defines.h
    /// -----------------------------
    /// -- TestInfo
    /// --   Master-Slave mapping
    /// --------------
    /// </summary>
    public class TestAssitData
    {
        public ushort wVerSWJ;                  //(2byte) - 标识所描述的数据结构的解码版本
        public ushort wLen;                     //(2byte) - 自身记录的描述长度
        public INCBindInfo m_INCBind;                  //(6byte) -INC ID
        /* 从属关系 */
        public List<tsSlaveMap> m_vcAsstlist;
        /* 辅助量串口 */
        public List<AuxBindSt> m_vcAuxBindlist;

        public TestAssitData()
        {
            // This is only a default; Decode reads the version word into a local and never stores
            // it here.
            wVerSWJ = 19;
            wLen = 0;
            m_INCBind = new INCBindInfo();
            m_vcAsstlist = new List<tsSlaveMap>();
            m_vcAuxBindlist = new List<AuxBindSt>();
        }

        /// <summary>
        /// Reads from the reader's current position: a version word that is discarded, the length
        /// word, the 8-byte chamber binding, a 16-bit slave count with that many 8-byte mappings,
        /// and a 32-bit auxiliary count with that many 12-byte bindings. It returns the bytes
        /// consumed; with 2 mappings and 1 binding that is 2+2+8+2+16+4+12 = 46. Reading Position
        /// needs a seekable stream.
        /// </summary>
        public int Decode(BinaryReader binStream, ref string strError)
        {
            uint dwOffset = (uint)binStream.BaseStream.Position;

            UInt16 wLen1 = binStream.ReadUInt16();
            // wLen keeps the value from the stream as is; the count Decode returns comes from
            // stream positions, not from this word.
            wLen = binStream.ReadUInt16();

            long nTestInfoSt = binStream.BaseStream.Position;

            m_INCBind.m_dwINCNuid = binStream.ReadUInt32();
            m_INCBind.m_btChamber_Index = binStream.ReadByte();
            m_INCBind.m_btChamber_AreaId = binStream.ReadByte();
            m_INCBind.m_btRes1 = binStream.ReadByte();
            m_INCBind.m_btRes2 = binStream.ReadByte();

            ushort wSlaveSize = binStream.ReadUInt16();

            // Entries are appended to the existing list, so decoding into an object that already
            // holds mappings keeps the old ones ahead of the new ones.
            for (int i = 0; i < wSlaveSize; ++i)
            {
                tsSlaveMap map = new tsSlaveMap();
                map.nNUID = binStream.ReadUInt32();
                map.btUnitID = binStream.ReadByte();
                map.btPhyChl = binStream.ReadByte();
                map.btRunFlag = binStream.ReadByte();
                map.btSlaveNo = binStream.ReadByte();
                m_vcAsstlist.Add(map);
            }

            // The auxiliary count is 32 bits wide, unlike the 16-bit slave count read above.
            UInt32 ucAuxUnitSize = binStream.ReadUInt32();
            for (int i = 0; i < ucAuxUnitSize; i++)
            {
                AuxBindSt xAux = new AuxBindSt();
                xAux.m_dwAux_MidNuid = binStream.ReadUInt32();
                xAux.m_dwAux_UnitNuid = binStream.ReadUInt32();
                xAux.m_btAux_UnitID = binStream.ReadByte();
                xAux.m_btAux_PhyChlID = binStream.ReadByte();
                xAux.m_wRes = binStream.ReadUInt16();
                m_vcAuxBindlist.Add(xAux);
            }

            // The difference between the end and start positions is the record size that Decode
            // returns.
            dwOffset = (uint)binStream.BaseStream.Position - dwOffset;
            return (int)dwOffset;
        }

    }

    /// <summary>
    /// derived from TestInfo in BTSCompCalib_Defines.h
    /// </summary>
    class TestInfo
    {
        public ushort wVerSWJ;                  //(2byte) - 标识所描述的数据结构的解码版本
        public ushort wLen;                     //(2byte) - 自身记录的描述长度
        //----------------------
        /* BTSJ */
        public UInt32 dwStartFirstStepID; /* 起始步ID */

        /// <summary>
        /// Encode writes exactly the sizes set in the constructor from each buffer, so each array
        /// must be at least that long or BinaryWriter.Write throws.
        /// </summary>
        public Byte[] szCreator;				/* 创建者 */
        public Byte[] szBatch;					/* 批编号 */
        public Byte[] szDesc;					/* 描述 */
        public Byte[] szFileName;				/* 所属文件名 */
        public Byte[] szStepName;				/* 所属步文件名 */
        public Byte[] szBatteryModel;			/* 电池型号 */
        public Byte[] szSrvcAddr;				/* 服务器地址-----服务器ip发布时才会有 */

        /* 测试标识信息 */
        public UInt32 dwTestID;			/* 测试标识 */
        public UInt32 dwTestDataSN;    /* 测试数据序列号 */

        public UInt64 u64TestBgnTime;			/* 测试开始时间 */
        public UInt64 u64TestEndTime;			/* 测试结束时间 */

        /* 关键测试参数 */
        public float fMaterialQuality;		/* 料重 单位：g */
        public float fSpecCap;				/* 测试工步的额定容量在 */

        public UInt32 m_dwDevId;        /* 仪器绑定客户信息ID*/
        public UInt32 m_dwMidNuid;		  /* 中位机节点编号 */
        public UInt32 m_dwUnitNuid;		/* 物理通道编号 */
        public Byte m_btDevType;		/*测试设备型号（按BDS约定）0~255*/
        public Byte m_btUnitID;		/* 物理通道编号所属 UnitID */
        public Byte m_btPhyChlID;		/* 物理通道编号 */
        public Byte m_btChlIDRow;		/* 物理通道编号行号 */
        public Byte m_btChlIDCol;		/* 物理通道编号列号 */

        //新测试数据
        public Byte m_btUploadServer;	/* 测试数据上发的服务器 */
        public Byte m_btReserved;		/* 保留字 */
        public Byte m_btTestResult;		/*测试结果:0-OK;1-NG;2:放弃 ---要上传*/
        public UInt32 m_dwNGCode;		/*测试NGCode*/

        /* 描述是否保存 */
        public Boolean m_bSaveToDB;			/* true 表示工步需要保存 */

        /// <summary>
        /// These buffer sizes fix the byte layout: 32, 32, 128, 64, 64, 32 and 64 bytes for the
        /// seven text fields, 416 bytes in all.
        /// </summary>
        public TestInfo()
        {
            this.wVerSWJ = 19;
            this.wLen = 0;
            dwStartFirstStepID = 0;
            szCreator = new byte[32];
            szBatch = new byte[32];//满 32 位
            szDesc = new byte[128]; //满127位，一位为\0
            szFileName = new byte[64];	//满 63 位
            szStepName = new byte[64];  //满 63 位
            szBatteryModel = new byte[32];    //满 31 位
            szSrvcAddr = new byte[64]; //满 63 位

            /* 测试标识信息 */
            dwTestID = 0;
            u64TestBgnTime = 0;
            u64TestEndTime = 0;
            dwTestDataSN = 0;

            /* 关键测试参数 */
            fMaterialQuality = 0;
            fSpecCap = 0;


            //新测试数据
            m_dwDevId = 0;
            m_dwMidNuid = 0;
            m_dwUnitNuid = 0;
            m_btUnitID = 0;
            m_btPhyChlID = 0;
            m_btChlIDRow = 0;
            m_btChlIDCol = 0;
            m_btDevType = 0;
            //新测试数据
            m_btUploadServer = 0;
            m_btReserved = 0;
            m_btTestResult = 0;
            m_dwNGCode = 0;


            m_bSaveToDB = false;
        }

        //--------------------------------
        public Boolean IsValid(ref string strError)
        {
            // Returns false if either node value, the unit ID, the physical channel ID or the
            // start step ID is zero; these fields are unsigned, so a <= 0 test holds only for
            // zero.
            if (m_dwMidNuid <= 0) //错了
                return false;

            if (m_dwUnitNuid <= 0) //错了
                return false;

            if (m_btUnitID <= 0) //错了
                return false;

            if (m_btPhyChlID <= 0)
                return false;

            if ((u64TestBgnTime < 0))
                return false;

            if ((u64TestEndTime < 0))
                return false;

            /* 起始步ID */
            if (dwStartFirstStepID <= 0) //错了
                return false;

            /*测试设备型号（按BDS约定）0~255*/
            if (m_btDevType < 0) //错了
                return false;

            return true;
        }

        //--------------------------------------------
        public String ToStr()
        {
            // Reports only the length word, with a label looked up through multLangMng.
            String strInfo = "TestInfo: " + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Len) + String.Format(" {0}, ", this.wLen);
            return strInfo;
        }
        //--------------------------------
        public int Encode(BinaryWriter binStream, ref string strError)
        {
            // The start position is kept so the length can be computed and patched two bytes
            // further on.
            uint dwOffset = (uint)binStream.BaseStream.Position;

            //---------------
            binStream.Write((ushort)(19)); //一个固定值写死,为了以后兼容老版本
            // This is a placeholder; the real length overwrites it after all fields are written.
            binStream.Write(wLen);

            //BTSJ--将工步的相应信息编码进去
            binStream.Write(dwStartFirstStepID);

            /* 测试标识与测试者信息 */
            binStream.Write(szCreator, 0, 32);

            binStream.Write(szBatch, 0, 32);

            binStream.Write(szDesc, 0, 128);

            binStream.Write(szFileName, 0, 64);

            binStream.Write(szStepName, 0, 64);

            binStream.Write(szBatteryModel, 0, 32);

            binStream.Write(szSrvcAddr, 0, 64);

            /* 测试标识信息 */
            binStream.Write(dwTestID);
            binStream.Write(dwTestDataSN);
            binStream.Write(u64TestBgnTime);
            binStream.Write(u64TestEndTime);

            /* 关键测试参数 */
            binStream.Write((float)fMaterialQuality);
            binStream.Write((float)fSpecCap);

            //INC
            binStream.Write(m_dwDevId);
            binStream.Write(m_dwMidNuid);
            binStream.Write(m_dwUnitNuid);
            binStream.Write(m_btDevType);        //新测试数据
            binStream.Write(m_btUnitID);
            binStream.Write(m_btPhyChlID);
            binStream.Write(m_btChlIDRow);
            binStream.Write(m_btChlIDCol);
            //
            binStream.Write(m_btUploadServer);
            binStream.Write(m_btReserved);
            binStream.Write(m_btTestResult);
            binStream.Write(m_dwNGCode);

            /* bSaveData flag */
            binStream.Write(m_bSaveToDB);

            // With the constructor's buffer sizes a record is 481 bytes: 8 for header and step ID,
            // 416 of text fields, 24 of IDs and times, 8 of floats, 12 of node values, 5 of device
            // and channel bytes, 7 of result fields and 1 for the flag.
            long xCurPos = binStream.BaseStream.Position;
            Int32 dwLen = (int)(binStream.BaseStream.Position - (long)dwOffset);

            //设置数据长度
            binStream.Seek(((int)dwOffset + 2), SeekOrigin.Begin);
            // Seeks back to the word after the version, writes the length as 16 bits, then returns
            // to the end so later writes follow this record; this needs a seekable stream.
            binStream.Write((UInt16)dwLen);
            //
            binStream.Seek((int)xCurPos, SeekOrigin.Begin);
            return dwLen;
        }

        //-------------------------------------
        public int Decode(BinaryReader binStream, ref string strError)
        {
            // The start position lets Decode report how many bytes this call consumed.
            uint dwOffset = (uint)binStream.BaseStream.Position;

            // The version word picks the layout. Versions above eVerSWJ_9_1_5_7 and the exact
            // versions eVerSWJ_9_0_1 and eVerSWJ_9_0_2 are rejected with a localized message and a
            // return of 0, after the two version bytes have already been read.
            EnumVerSWJ ntagVerSWJ = (EnumVerSWJ)binStream.ReadUInt16();
            if (ntagVerSWJ > EnumVerSWJ.eVerSWJ_9_1_5_7)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_DwndDefine_VerLow) + String.Format(" {0}, ",Misc.EnumVerSWJToStr(EnumVerSWJ.eVerSWJ_9_1_5_7)) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_PleaUse) + String.Format(" {0} ", Misc.EnumVerSWJToStr(ntagVerSWJ)) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_VerHigher);
                return 0;
            }
            else if (ntagVerSWJ == EnumVerSWJ.eVerSWJ_9_0_1)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_LightenAct_VerHis) + String.Format(" {0}, ", Misc.EnumVerSWJToStr(ntagVerSWJ)) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_ComCode);
                return 0;
            }
            else if (ntagVerSWJ == EnumVerSWJ.eVerSWJ_9_0_2)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_LightenAct_VerHis) + String.Format(" {0}, ", Misc.EnumVerSWJToStr(ntagVerSWJ)) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_ComCode);
                return 0;
            }
            wLen = binStream.ReadUInt16();

            dwStartFirstStepID = binStream.ReadUInt32();

            long xCurPos = binStream.BaseStream.Position;

            /* 测试标识与测试者信息 */
            szCreator = binStream.ReadBytes(32);

            szBatch = binStream.ReadBytes(32);

            // From eVerSWJ_9_0_1 on, the description is 128 bytes. Earlier layouts carry 32 bytes,
            // copied into the start of the existing szDesc, so the rest of that buffer keeps its
            // previous contents.
            if (ntagVerSWJ >= EnumVerSWJ.eVerSWJ_9_0_1) //BTSJ
            {
                szDesc = binStream.ReadBytes(128); //老的128
            }
            else
            {
                //老的版本兼容
                byte[] oldDesc = new byte[32]; //老的
                oldDesc = binStream.ReadBytes(32);
                oldDesc.CopyTo(szDesc, 0);
            }

            szFileName = binStream.ReadBytes(64);

            szStepName = binStream.ReadBytes(64);

            szBatteryModel = binStream.ReadBytes(32);

            szSrvcAddr = binStream.ReadBytes(64);

            xCurPos = binStream.BaseStream.Position;

            /* 测试标识信息 */
            dwTestID = binStream.ReadUInt32();
            dwTestDataSN = binStream.ReadUInt32();


            u64TestBgnTime = binStream.ReadUInt64();
            u64TestEndTime = binStream.ReadUInt64();

            /* 关键测试参数 */
            fMaterialQuality = binStream.ReadSingle();
            fSpecCap = binStream.ReadSingle();

            //
            m_dwDevId = binStream.ReadUInt32();
            m_dwMidNuid = binStream.ReadUInt32();
            m_dwUnitNuid = binStream.ReadUInt32();
            m_btDevType = binStream.ReadByte();
            m_btUnitID = binStream.ReadByte();
            m_btPhyChlID = binStream.ReadByte();
            m_btChlIDRow = binStream.ReadByte();
            m_btChlIDCol = binStream.ReadByte();

            //新测试数据
            m_btUploadServer = binStream.ReadByte();
            // From eVerSWJ_9_1_0_7 on, six bytes follow: reserved, result and a 4-byte NG code.
            // Earlier layouts have two bytes, both stored into m_btReserved so the second wins,
            // and m_btTestResult and m_dwNGCode keep their prior values.
            if (ntagVerSWJ >= EnumVerSWJ.eVerSWJ_9_1_0_7)
            {
                m_btReserved = binStream.ReadByte();
                m_btTestResult = binStream.ReadByte();
                m_dwNGCode = binStream.ReadUInt32();
            }
            else
            {
                m_btReserved = binStream.ReadByte();
                m_btReserved = binStream.ReadByte();
            }

            /* bSaveData flag */
            m_bSaveToDB = binStream.ReadBoolean();

            // For the newest layout this returns 481, matching Encode; a layout before
            // eVerSWJ_9_1_0_7 with the 128-byte description gives 477.
            dwOffset = (uint)binStream.BaseStream.Position - dwOffset;
            return (int)dwOffset;
        }
    }
}
