/*
 * Holds one channel's identity, status, counters, chamber data and master/slave bindings, and
 * turns them into a byte packet and back. Encode writes a fixed header, then a slave map and an
 * aux binding list, each preceded by a 16-bit count, then a one-byte mask, then only the optional
 * blocks whose mask bits are set, in ascending bit order. Decode reads the same layout and returns
 * the bytes consumed, or 0 with strError set. Callers pick the optional blocks with SetEncodeMask
 * before Encode, while Decode takes the mask from the data. Both sides must pass the same bIsDev
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace PridaLix
{
    /// <summary>
    /// One channel record. Its public fields are the data that Encode writes and Decode fills.
    /// Multi-byte values go through BitConverter or raw pointer writes, so the packet uses the
    /// machine's native byte order.
    /// </summary>
    class ChlInfo
    {
        /// <summary>
        /// The constructor sets this to 19 (0x13). Encode writes the literal 19 whatever this
        /// holds, and Decode checks the incoming version in a local without storing it here.
        /// </summary>
        public ushort m_wVerSWJ;	//HWø¯÷Ã
        public ushort m_wDevId;		//ÿòÔŞòö [130]
        public Byte m_btDevType;		//ÿòÔŞòö [133]
        public UInt32 m_dwMidNuid;	//±òĞ¼MID NUID
        public UInt32 m_dwUnitNuid;	//¯Ù½ÌUNIT NUID
        public Byte m_btChlType;		//±òĞ¼ì÷Ã
        public Byte m_btUnitID;		//¯ÙôŞID(0~11)
        public Byte m_btPhyChlID;		//±òĞ¼ÿòÔŞôŞID(0~8)
        public Byte m_btChlIDRow;		//ºúñà(Column)ID(0~255),ñà(Column)±í¿øÈÕw
        public Byte m_btChlIDCol;		//üêÇÿ(Line)ID(0~255);A~Z, 26~255²¿üêÇş
        public Byte m_btChlIDAuxChlIndex;	//AÊ×±òĞ¼ÏîÇ±ÁĞ±í(Index)
        public RANGE_INFO m_ChlRng;		//±òĞ¼ôı¨ìôÀÖ¬´±òôı¨ìß¬­Ú±¿÷
        /// <summary>
        /// Sent as the 4-byte value from ToCode and rebuilt with FromCode on decode.
        /// </summary>
        public TagChlStatus m_stChlStatus;	//±òĞ¼ô¯ıÉ(0ÇõËäw, 1:õıÄÙ, 2:°óôÍ, 4:¯ÅÚÎôÖÈÕw)
        public RTDATAS m_RTDATAS;		//±òĞ¼µıÙ·÷Ã
        public ChlBarcode m_barcode;		//±òĞ¼ÌõÏ¬¥ú±â
        public Boolean m_bSaveToDB;	//Êü»¨öÆı¨¯É(ÊüÇë¯Ù±¾ÇË)
        public StepInfoTS m_StepTS;		//±òĞ¼°óÊ±ã÷Ã
        public TestInfo m_TestInfo;		//±òĞ¼°óô¸ôÍ
        public UInt32 m_dwTestID_DFTrans;	//Ì«µıÙ·ô¸ôÍptestTableID
        public UInt32 m_dwTestDataSN_DFTrans;//Ì«µıÙ·ô¸ôÍ¤õñÁß(µıÙ·SN)
        public UInt64 m_u64TestEndTime_DFTrans;//Ì«µıÙ·ô¸ôÍp×°±øS¦ÒÙ½ü¤õñÁß
        /// <summary>
        /// Read by Decode only when the packet version is 0x08 or higher; otherwise it keeps its
        /// previous value.
        /// </summary>
        public UInt32 m_dwNGCounts;		//ËÂVÖñÁØòö¤õ(ÌîÊ±ô¸ôÍ)
        public UInt32 m_dwUseCounts;		//²ÅÖóÒÙÖñÁØò¤õ(ÌîÊ±ô¸ôÍ)
        /// <summary>
        /// This field and those down to m_bSlaveChl form the extended block, which Decode reads
        /// only for version 0x0D or higher.
        /// </summary>
        public UInt32 m_dwINCNuid;		//Ê«ÌfÏ¬¥ÎòÔ÷í«±Ç(of°óSTEP)
        public Byte m_btChamber_Index;	//°óÏØ±øU¯Ù(0~7,255:Ëâó÷°óÏØ±ø), -Ó£Ïöv5.1.7.122°æø(v2.3W)ïé
        public Byte m_btChamber_AreaId;	//°óÏØ±øU¯Ù, -Ó£Ïöv5.1.7.122°æø(v2.3W)ïé
        public Byte m_btRes1;		    //õŞÄÜ(PXI_ÇıÄı»ìÆôÖôí«±Ç)
        public Byte m_btRes2;			//õŞÄÜ
        public UInt32 m_dwMasterMidNuid; //¸ôÍÑÕò¯Ù
        public Byte m_btMasterUnitID; //¸ôÍÑôí«±Ç
        public Byte m_btMasterPhyChlID;	//ÖìÑÕÎùòö±òĞ¼±¢ID
        public Byte m_btSlaveRunFlag;	//¸óÑÕÎùòö±í¿øÈÕwÁÖºØAù¯Ù°óÖÈÎʽ±ÆäÎÚÖì±òĞ¼üêıÉµıÙ·
        public Boolean m_bMasterChl;	//ÔÙbMaster=True Ö»üêñáòÔ±òĞ¼Ê§°Ü, ÍÄô¿±òĞ¼İ¨ÏÚğóØß
        public Boolean m_bSlaveChl;		//ÓÉbSlave=True Ö»üêñáòÔ±òĞ¼Ê§°Ü, °óÑÕÎùÍÑÇõËäw
        /// <summary>
        /// Each entry takes 8 bytes on the wire: a 4-byte NUID, then unit ID, physical channel, run
        /// flag and slave number, one byte each.
        /// </summary>
        public List<tsSlaveMap> m_vcSlaveMap;	//ÖìÑÕÎùòö±òĞ¼°óÎùò»±ÆÑÕı¦
        /// <summary>
        /// Each entry takes 12 bytes on the wire: two 4-byte NUIDs, two ID bytes and a 2-byte
        /// reserved word.
        /// </summary>
        public List<AuxBindSt> m_vcAuxBindList;	//°óô¸ôÍ(m_btChlType=CT_AuxÊ±üê)
        /// <summary>
        /// Selects which optional blocks follow the header. It is set by SetEncodeMask before
        /// encoding and overwritten by Decode from the packet, so a decoded object re-encodes with
        /// the same block selection.
        /// </summary>
        Byte m_btEncodeMask;

        //±øô¿°¼ÑÕ±ø°¼=0, éóğ¯°üô¿, ¯ÅùÅÑÕ·÷Ã¶¼éö
        private enum EnumEncodeMask
        {
            /// <summary>
            /// Each value is one bit of m_btEncodeMask. The blocks sit in the stream in this bit
            /// order, so Encode and Decode must test them in the same sequence.
            /// </summary>
            eEncode_ChlRngS = 0x01,             //StepTable/Schedule±øôÍ
            eEncode_RTDATAS = 0x02,
            eEncode_Barcode = 0x04,
            eEncode_StepS = 0x08,
            eEncode_TestInfo = 0x10,
            eEncode_DFTrans = 0x20
        }

        /// <summary>
        /// param is not read. m_StepTS and m_TestInfo are left null here. Decode creates them when
        /// their bits are set, but Encode calls them directly, so a caller must assign them before
        /// setting those bits.
        /// </summary>
        public ChlInfo(int param = 0) //ºúñà»ìÆ¼ôŞ
        {
            m_wVerSWJ = 19;
            m_wDevId = 0;		//ÿòÔŞòö [130]
            m_btDevType = 0;		//ÿòÔŞòö [133]
            m_dwMidNuid = 0;	//±òĞ¼MID NUID
            m_dwUnitNuid = 0;	//¯Ù½ÌUNIT NUID
            m_btChlType = 0;		//CT_None=0
            m_btPhyChlID = 0;
            m_btChlIDRow = 0;
            m_btChlIDCol = 0;
            m_btChlIDAuxChlIndex = 0;

            // Starts from status code 0.
            m_stChlStatus = new TagChlStatus(0);
            // With a zero mask, Encode writes only the header and the mask byte.
            m_btEncodeMask = 0;		//Û°

            m_ChlRng = new RANGE_INFO();
            m_RTDATAS = new RTDATAS();
            m_barcode = new ChlBarcode(0);
            m_bSaveToDB = false;
            m_dwTestID_DFTrans = 0;
            m_dwTestDataSN_DFTrans = 0;
            m_u64TestEndTime_DFTrans = 0;
            m_dwNGCounts = 0;
            m_dwUseCounts = 0;
            m_dwINCNuid = 0;
            m_btChamber_Index = 0;
            m_btChamber_AreaId = 0;
            m_btRes1 = 0;
            m_btRes2 = 0;
            m_dwMasterMidNuid = 0;
            m_btMasterUnitID = 0;
            m_btMasterPhyChlID = 0;
            m_btSlaveRunFlag = 0;
            m_bMasterChl = false;
            m_bSlaveChl = false;
            m_vcSlaveMap = new List<tsSlaveMap>();	//ÖìÑÕÎùòö±òĞ¼°óÎùò»±ÆÑÕı¦
            m_vcAuxBindList = new List<AuxBindSt>();
        }

        //-------------------°¼/úá¼ôí-------------------------
        //Éşü°üÖÌõÑÕğóú¯Å¾°¼¾¿°¼¾¿ìÂú±â
        //1.StepTable, ¯Å¾Å¤òÔµÀ¾¿°¼/Schedule
        //2.RunStatusq°¼/úá¼ôí-----------é÷Ñªô¿
        //3.°óô¸ôÁ¤ôİôí«ôğôÍô¿±ø-------------é÷Ñªô¿
        //(ÌîÊ±ØÑÄÏ°¼/üÁØòö¤õ°¼ØÑ°¼),RTDATAS,AUX
        private String ToStr()
        {
            // Returns an empty string; no fields are formatted.
            string strStr = "";
            return strStr;
        }
        /// <summary>
        /// Builds a Chl holding only the identity and address fields; status, counters and bindings
        /// are not carried over.
        /// </summary>
        private Chl ToChl()
        {
            Chl ch = new Chl(0);
            ch.m_wDevId = this.m_wDevId;
            ch.m_btDevType = this.m_btDevType;
            ch.m_dwMidNuid = this.m_dwMidNuid;
            ch.m_dwUnitNuid = this.m_dwUnitNuid;
            ch.m_btUnitID = this.m_btUnitID;
            ch.m_btPhyChlID = this.m_btPhyChlID;
            ch.m_btChlIDRow = this.m_btChlIDRow;
            ch.m_btChlIDCol = this.m_btChlIDCol;
            ch.m_btChlIDAuxChlIndex = m_btChlIDAuxChlIndex;//ÝóØôİó¹àÑÕíëğ¦
            return ch;
        }
        /// <summary>
        /// A lighter copy than ToChl: only the device ID and the row and column IDs reach the new
        /// Chl.
        /// </summary>
        private Chl ToVTChl()
        {
            Chl ch = new Chl(0);
            ch.m_wDevId = this.m_wDevId;
            ch.m_btChlIDRow = this.m_btChlIDRow;
            ch.m_btChlIDCol = this.m_btChlIDCol;
            return ch;
        }
        //-------------------°¼/úá¼ôí-------------------------
        //Éşü°üÖÌõÑÕğóúı¨C¼±¢ìôú±â¯ÅÖ¬Ùù
        public int Encode(ref Byte[] pData, int nMaxBufLen, ref string strError, bool bIsDev = false)
        {
            // The only up-front size check compares against 24 bytes. Later writes go into pData
            // at growing offsets, with the optional blocks checked against nMaxBufLen - nOffset.
            int iMinSize = 24;//¿«24
            if (iMinSize > nMaxBufLen)
            {
                // The error text joins two localized strings with the given length and the 24-byte
                // minimum. The method then returns 0, the failure value that callers test for.
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen + ","
                    + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + iMinSize;//½Á¤õİóôğôİô¿±øÕ¼ ÷ùñºÀÖ
                return 0;
            }
            int nOffset = 0;
            //--±øôñÑı¨²¨
            Array.Copy(BitConverter.GetBytes((ushort)19), 0, pData, nOffset, 2);//é÷Ñªôİìßò½
            nOffset += 2;
            Array.Copy(BitConverter.GetBytes(m_wDevId), 0, pData, nOffset, 2);
            nOffset += 2;
            pData[nOffset++] = m_btDevType;

            Array.Copy(BitConverter.GetBytes(m_dwMidNuid), 0, pData, nOffset, 4);
            nOffset += 4;
            Array.Copy(BitConverter.GetBytes(m_dwUnitNuid), 0, pData, nOffset, 4);
            nOffset += 4;

            // Offsets so far are 2 version, 2 device ID, 1 device type, 4 + 4 NUIDs, so the six
            // one-byte IDs start at offset 13.
            pData[nOffset++] = m_btChlType;				//0,CT_ChlNormal;=1, CT_Aux=2
            pData[nOffset++] = m_btUnitID;
            pData[nOffset++] = m_btPhyChlID;
            pData[nOffset++] = m_btChlIDRow;				//3.°óô¸ôÍ̈ÑÕğóú:ºúñà(Column)ID, ñà(Column)±÷¯Ù
            pData[nOffset++] = m_btChlIDCol;				//3.°óô¸ôÍ̈ÑÕğóú:üêĞ¼(Line)ID,üêĞ¼±÷¯Ù
            pData[nOffset++] = m_btChlIDAuxChlIndex;		//»¦úÅô¿±ÎÖÈÕwİó¹àÑÕ÷Ã

            // The status word takes offsets 19..22. The NG and use counters follow at 23 and 27,
            // matching the version-0x08 section of Decode.
            Array.Copy(BitConverter.GetBytes(m_stChlStatus.ToCode()), 0, pData, nOffset, 4);
            nOffset += 4;
            Array.Copy(BitConverter.GetBytes(m_dwNGCounts), 0, pData, nOffset, 4);
            nOffset += 4;
            Array.Copy(BitConverter.GetBytes(m_dwUseCounts), 0, pData, nOffset, 4);
            nOffset += 4;

            // v2.3W ¬ı¯Å
            Array.Copy(BitConverter.GetBytes(m_dwINCNuid), 0, pData, nOffset, 4); nOffset += 4;
            pData[nOffset++] = m_btChamber_Index;
            pData[nOffset++] = m_btChamber_AreaId;
            pData[nOffset++] = m_btRes1;
            pData[nOffset++] = m_btRes2;

            Array.Copy(BitConverter.GetBytes(m_dwMasterMidNuid), 0, pData, nOffset, 4); nOffset += 4;
            pData[nOffset++] = m_btMasterUnitID;
            pData[nOffset++] = m_btMasterPhyChlID;
            pData[nOffset++] = m_btSlaveRunFlag;
            // BitConverter.GetBytes on a bool yields a single byte, 1 or 0, so each flag takes one
            // byte.
            Array.Copy(BitConverter.GetBytes(m_bMasterChl), 0, pData, nOffset, 1); nOffset += 1;
            Array.Copy(BitConverter.GetBytes(m_bSlaveChl), 0, pData, nOffset, 1); nOffset += 1;

            // The count is written as a 16-bit value ahead of the entries. With both lists empty
            // the header plus mask byte comes to 53 bytes: 50 up to the slave count, 2 for the aux
            // count and 1 for the mask.
            ushort usCnt = (ushort)m_vcSlaveMap.Count();
            Array.Copy(BitConverter.GetBytes(usCnt), 0, pData, nOffset, 2); nOffset += 2;
            for (int i = 0; i < m_vcSlaveMap.Count(); i++)
            {
                // Each slave entry adds 8 bytes. For example, 3 slaves add 24 bytes after the
                // 2-byte count.
                Array.Copy(BitConverter.GetBytes(m_vcSlaveMap[i].nNUID), 0, pData, nOffset, 4); nOffset += 4;
                pData[nOffset++] = m_vcSlaveMap[i].btUnitID;
                pData[nOffset++] = m_vcSlaveMap[i].btPhyChl;
                pData[nOffset++] = m_vcSlaveMap[i].btRunFlag;
                pData[nOffset++] = m_vcSlaveMap[i].btSlaveNo;
            }

            // The aux count follows the last slave entry directly. Each aux entry below adds 12
            // bytes.
            usCnt = (ushort)m_vcAuxBindList.Count();
            Array.Copy(BitConverter.GetBytes(usCnt), 0, pData, nOffset, 2); nOffset += 2;
            for (int i = 0; i < m_vcAuxBindList.Count(); i++)
            {
                Array.Copy(BitConverter.GetBytes(m_vcAuxBindList[i].m_dwAux_MidNuid), 0, pData, nOffset, 4); nOffset += 4;
                Array.Copy(BitConverter.GetBytes(m_vcAuxBindList[i].m_dwAux_UnitNuid), 0, pData, nOffset, 4); nOffset += 4;
                pData[nOffset++] = m_vcAuxBindList[i].m_btAux_UnitID;
                pData[nOffset++] = m_vcAuxBindList[i].m_btAux_PhyChlID;
                Array.Copy(BitConverter.GetBytes(m_vcAuxBindList[i].m_wRes), 0, pData, nOffset, 2); nOffset += 2;
            }

            // The mask byte is written even when bIsDev is true and the later blocks are skipped.
            // The reader learns the bits from it but must also be told bIsDev.
            pData[nOffset++] = m_btEncodeMask; //ƯêÇÊı¨¯Éö¬ôíë

            int nSize = 0;
            // The channel range block is the only optional block written in device mode. It
            // encodes straight into pData through a pinned pointer, within the remaining budget.
            if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_ChlRngS)) > 0)
            {
                unsafe
                {
                    fixed (byte* pBuff = &pData[nOffset])//·÷Ã¶À¾ôíëğ¦
                    {
                        nSize = m_ChlRng.Encode(pBuff, nMaxBufLen - nOffset, ref strError);
                    }
                }
                // A size of 0 from a child encoder means failure. The field name is put in front
                // of the child's own message, and the whole encode returns 0.
                if (0 == nSize)
                {
                    strError = "m_ChlRng" + multLangMng.GetLangStr(EnumLangID.BuildTest_EncodeFaild) + strError;
                    return 0;
                }
                nOffset += nSize;
            }

            // Blocks from here on are written only when bIsDev is false. Decode must be called
            // with the same flag, or it would read these bytes as the wrong fields.
            if (!bIsDev) //v2.3W for MonAux
            {
                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_RTDATAS)) > 0)
                {
                    nSize = 0;
                    unsafe
                    {
                        fixed (byte* pBuff = &pData[nOffset])
                        {
                            // The child receives a pointer to the current position plus the
                            // remaining budget, and returns how many bytes it wrote.
                            nSize = m_RTDATAS.Encode(pBuff, nMaxBufLen - nOffset, ref strError);
                        }
                    }
                    if (0 == nSize)
                    {
                        strError = "m_RTDATAS" + multLangMng.GetLangStr(EnumLangID.BuildTest_EncodeFaild) + strError;
                        return 0;
                    }
                    nOffset += nSize;
                }

                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_Barcode)) > 0)
                {
                    nSize = 0;
                    unsafe
                    {
                        fixed (byte* pBuff = &pData[nOffset])
                        {
                            nSize = m_barcode.Encode(pBuff, nMaxBufLen - nOffset, ref strError);
                        }
                    }
                    if (0 == nSize)
                    {
                        strError = "m_barcode" + multLangMng.GetLangStr(EnumLangID.BuildTest_EncodeFaild) + strError;
                        return 0;
                    }
                    nOffset += nSize;
                }

                //v1.1
                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_StepS)) > 0)
                {
                    nSize = 0;
                    // This block is written through a BinaryWriter into a scratch array sized to
                    // the remaining budget, then nSize bytes are copied into pData. A MemoryStream
                    // over a fixed array cannot grow, so writing past the budget throws rather
                    // than overrunning.
                    Byte[] bytebuff = new byte[nMaxBufLen - nOffset];
                    BinaryWriter bw = new BinaryWriter(new MemoryStream(bytebuff));
                    // The false argument is passed through to StepInfoTS.Encode unchanged.
                    nSize = m_StepTS.Encode(bw, false, ref strError);
                    if (0 == nSize)
                    {
                        bw.Close();
                        strError = "m_StepS" + multLangMng.GetLangStr(EnumLangID.BuildTest_EncodeFaild) + strError;
                        return 0;
                    }
                    Buffer.BlockCopy(bytebuff, 0, pData, nOffset, nSize);
                    nOffset += nSize;
                }

                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_TestInfo)) > 0)
                {
                    nSize = 0;
                    // Same scratch-buffer scheme as the step block, using the remaining budget at
                    // this offset.
                    Byte[] bytebuff = new byte[nMaxBufLen - nOffset];
                    BinaryWriter bw = new BinaryWriter(new MemoryStream(bytebuff));
                    nSize = m_TestInfo.Encode(bw, ref strError);
                    if (0 == nSize)
                    {
                        bw.Close();
                        strError = "m_TestInfo" + multLangMng.GetLangStr(EnumLangID.BuildTest_EncodeFaild) + strError;
                        return 0;
                    }
                    Buffer.BlockCopy(bytebuff, 0, pData, nOffset, nSize);
                    nOffset += nSize;
                }

                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_DFTrans)) > 0)
                {
                    // The trailing block is a fixed 16 bytes: a 4-byte test ID, a 4-byte data
                    // serial number and an 8-byte end time.
                    if (nMaxBufLen - nOffset < 16)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.BuildTest_EncodeFaild) + "Buffer Too Small!!";
                        return 0;
                    }
                    unsafe
                    {
                        fixed (byte* pBuffer = &pData[nOffset])
                        {
                            *(UInt32*)pBuffer = m_dwTestID_DFTrans;
                            nOffset += 4;
                            *(UInt32*)(pBuffer + 4) = m_dwTestDataSN_DFTrans;
                            nOffset += 4;
                            *(UInt64*)(pBuffer + 8) = m_u64TestEndTime_DFTrans;
                            nOffset += 8;
                        }
                    }
                }
            }

            // Returns the total bytes written. For example, empty lists with mask 0x20 and bIsDev
            // false give 53 + 16 = 69.
            return nOffset;
        }
        //-------------------°¼/úá¼ôí-------------------------
        //Éşü°üÖÌõÑÕğóúe±â¯ÅÖ¬Ùù
        public int Decode(byte[] pData, int nMaxBufLen, ref string strError, bool bIsDev = false)
        {
            // Clamping to the real array length lets every HasRemain check below also guard
            // against reading past the end of pData.
            if (nMaxBufLen > pData.Length)
            {
                nMaxBufLen = pData.Length;
            }
            int iMinSize = 24; //¿«24
            // 24 bytes covers everything read before the first HasRemain check: fields up to the
            // status word, which ends at offset 22.
            if (iMinSize > nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen + ","
                    + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + iMinSize;//½Á¤õİóôğôİô¿±øÕ¼ ÷ùñºÀÖ
                return 0;
            }

            int nOffset = 0;
            //--±øôñÑı¨²¨
            ushort wVerSWJ = BitConverter.ToUInt16(pData, nOffset);//0
            nOffset += 2;
            //gq18W°æ¯Í·íÙ¥ÎYées-Ï®óøÀŞgqÍ¨ËÂ´°üÌĞ
            if (wVerSWJ != 0x13 && wVerSWJ != 0x02)//º¯°æ¤õñÁßé÷°£¤õñÁß
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Dev_FieldInvld)
                    + string.Format(" 0x{0:X4}, ", (short)wVerSWJ)
                    + multLangMng.GetLangStr(EnumLangID.Include_Dev_Not)
                    + string.Format(" 0x{0:X4}", 0x13);
                return 0;
            }
            m_wDevId = BitConverter.ToUInt16(pData, nOffset);//2
            nOffset += 2;
            m_btDevType = pData[nOffset];//4
            nOffset += sizeof(Byte);

            m_dwMidNuid = BitConverter.ToUInt32(pData, nOffset);//5
            nOffset += 4;
            m_dwUnitNuid = BitConverter.ToUInt32(pData, nOffset); //9
            nOffset += 4;

            m_btChlType = pData[nOffset];//13
            nOffset++;
            m_btUnitID = pData[nOffset];//14
            nOffset += sizeof(Byte);
            m_btPhyChlID = pData[nOffset];//15
            nOffset += sizeof(Byte);
            m_btChlIDRow = pData[nOffset];
            nOffset += sizeof(Byte);//3.°óô¸ôÍ̈ÑÕğóú:ºúñà(Column)ID, ñà(Column)±÷¯Ù
            m_btChlIDCol = pData[nOffset];
            nOffset += sizeof(Byte);//3.°óô¸ôÍ̈ÑÕğóú:üêĞ¼(Line)ID,üêĞ¼±÷¯Ù
            m_btChlIDAuxChlIndex = pData[nOffset];
            nOffset += sizeof(Byte);//»¦úÅô¿±ÎÖÈÕwİó¹àÑÕ÷Ã

            UInt32 uiStatus = BitConverter.ToUInt32(pData, nOffset);
            m_stChlStatus.FromCode(uiStatus);
            nOffset += 4;

            // Version 0x13 passes this gate and the 0x0D one below. Version 0x02 passes neither,
            // so for it the mask byte follows the status word directly at offset 23.
            if (wVerSWJ >= 0x08)
            {
                if (!HasRemain(nOffset, 8, nMaxBufLen, ref strError))
                {
                    return 0;
                }
                m_dwNGCounts = BitConverter.ToUInt32(pData, nOffset);
                nOffset += 4;
                m_dwUseCounts = BitConverter.ToUInt32(pData, nOffset);
                nOffset += 4;
            }

            //óÑ¯Ùù°óÊ±¤ôİ¿«24
            //--u8±øô±øU¯Ù±øËøò±--v2.9 A 
            //--óÓ1B±øôò»±øU¯Ù(hbuyGTAºúñàY+üêY+ÓçÖ§É¨É¨ÔÙ)µ¢
            //--n32°óÖÈÎʽ±ÆPRCÖìÑÕÎùîõ
            //--²¨ÄŞ¯Û°ìUNIT
            //--u1B(0ÇõËäw, 1:õıÄÙ, 2:°óôÍ)µ¢
            if (wVerSWJ >= 0x0D)
            {
                // 19 bytes is the fixed extended block: NUID 4, four single bytes, master NUID 4,
                // three single bytes, two flags and the 2-byte slave count.
                if (!HasRemain(nOffset, 19, nMaxBufLen, ref strError))
                {
                    return 0;
                }
                m_dwINCNuid = BitConverter.ToUInt32(pData, nOffset); nOffset += 4;
                m_btChamber_Index = pData[nOffset]; nOffset += 1;
                m_btChamber_AreaId = pData[nOffset]; nOffset += 1;
                m_btRes1 = pData[nOffset]; nOffset += 1;
                m_btRes2 = pData[nOffset]; nOffset += 1;
                m_dwMasterMidNuid = BitConverter.ToUInt32(pData, nOffset); nOffset += 4;
                m_btMasterUnitID = pData[nOffset]; nOffset += 1;
                m_btMasterPhyChlID = pData[nOffset]; nOffset += 1;
                m_btSlaveRunFlag = pData[nOffset]; nOffset += 1;
                m_bMasterChl = BitConverter.ToBoolean(pData, nOffset);//°óÖÈÎʽ¸ôÍ±ø¡Ù±øøÉÉü°æÖìÑÕÎùê¥°æ
                nOffset += 1;
                m_bSlaveChl = BitConverter.ToBoolean(pData, nOffset);//°óÑÕÎù¡Ù±øøÉÉü°æÖìÑÕÎùê¥°æ
                nOffset += 1;

                ushort usCnt = 0;
                usCnt = BitConverter.ToUInt16(pData, nOffset);
                nOffset += 2;
                // The check covers all slave entries plus the 2-byte aux count after them. For
                // example, usCnt = 3 needs 3 * 8 + 2 = 26 bytes.
                if (!HasRemain(nOffset, usCnt * 8 + 2, nMaxBufLen, ref strError))
                {
                    return 0;
                }
                // The lists are cleared before refilling, so decoding twice into one object does
                // not pile up entries. With versions below 0x0D both lists keep whatever they held
                // before.
                m_vcSlaveMap.Clear();
                for (int i = 0; i < usCnt; i++)
                {
                    tsSlaveMap st = new tsSlaveMap();
                    UInt32 uiNUID = 0;
                    uiNUID = BitConverter.ToUInt32(pData, nOffset);
                    nOffset += 4;
                    st.nNUID = uiNUID;
                    st.btUnitID = pData[nOffset]; nOffset += 1;
                    st.btPhyChl = pData[nOffset]; nOffset += 1;
                    st.btRunFlag = pData[nOffset]; nOffset += 1;
                    st.btSlaveNo = pData[nOffset]; nOffset += 1;
                    m_vcSlaveMap.Add(st);
                }

                ushort usCntAux = 0;
                usCntAux = BitConverter.ToUInt16(pData, nOffset);
                nOffset += 2;
                // Each aux entry needs 12 bytes. A count of 0 needs none, and the loop below is
                // skipped.
                if (!HasRemain(nOffset, usCntAux * 12, nMaxBufLen, ref strError))
                {
                    return 0;
                }
                m_vcAuxBindList.Clear();
                for (int i = 0; i < usCntAux; i++)
                {
                    AuxBindSt st = new AuxBindSt();
                    st.m_dwAux_MidNuid = BitConverter.ToUInt32(pData, nOffset);
                    nOffset += 4;
                    st.m_dwAux_UnitNuid = BitConverter.ToUInt32(pData, nOffset);
                    nOffset += 4;
                    st.m_btAux_UnitID = pData[nOffset]; nOffset += 1;
                    st.m_btAux_PhyChlID = pData[nOffset]; nOffset += 1;
                    st.m_wRes = BitConverter.ToUInt16(pData, nOffset);
                    nOffset += 2;
                    m_vcAuxBindList.Add(st);
                }
            }

            //--°¼/úá¼ôí±øô -MASK --v2.9 A
            if (!HasRemain(nOffset, 1, nMaxBufLen, ref strError))
            {
                return 0;
            }
            m_btEncodeMask = pData[nOffset];
            nOffset += 1;

            int nSize = 0;

            // The mask comes from the data, not from the caller. Blocks are read in the same bit
            // order Encode wrote them.
            if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_ChlRngS)) > 0)
            {
                // At least one byte must remain so that pData[nOffset] is a valid index for the
                // pinned pointer. The child decoder enforces its own length within nMaxBufLen -
                // nOffset.
                if (!HasRemain(nOffset, 1, nMaxBufLen, ref strError))
                {
                    return 0;
                }
                unsafe
                {
                    fixed (byte* pBuff = &pData[nOffset])//·÷Ã¶À¾³¯ôıëğ¦
                    {
                        nSize = m_ChlRng.Decode(pBuff, nMaxBufLen - nOffset, ref strError);
                    }
                }
                if (0 == nSize)
                {
                    strError = "m_ChlRng" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                    return 0;
                }
                nOffset += nSize;
            }
            //---Å¥±ø°¼
            if (!bIsDev) //v2.3W for MonAux
            {
                // The field can be null if a caller cleared it, so a fresh RTDATAS is made before
                // decoding into it.
                if (m_RTDATAS == null)
                {
                    m_RTDATAS = new RTDATAS();
                }

                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_RTDATAS)) > 0)
                {
                    nSize = 0;
                    if (!HasRemain(nOffset, 1, nMaxBufLen, ref strError))
                    {
                        return 0;
                    }
                    unsafe
                    {
                        fixed (byte* pBuff = &pData[nOffset])//·÷Ã¶À¾³¯ôıëğ¦
                        {
                            nSize = m_RTDATAS.Decode(pBuff, nMaxBufLen - nOffset, ref strError);
                        }
                    }
                    if (0 == nSize)
                    {
                        strError = "m_RTDATAS" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                        return 0;
                    }
                    nOffset += nSize;
                }

                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_Barcode)) > 0)
                {
                    nSize = 0;
                    if (!HasRemain(nOffset, 1, nMaxBufLen, ref strError))
                    {
                        return 0;
                    }
                    unsafe
                    {
                        fixed (byte* pBuff = &pData[nOffset])//·÷Ã¶À¾³¯ôıëğ¦
                        {
                            // Same null guard for the barcode, placed inside the pinned section
                            // just before its Decode call.
                            if (m_barcode == null)
                            {
                                m_barcode = new ChlBarcode(0);
                            }
                            nSize = m_barcode.Decode(pBuff, nMaxBufLen - nOffset, ref strError);
                        }
                    }
                    if (0 == nSize)
                    {
                        strError = "m_barcode" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                        return 0;
                    }
                    nOffset += nSize;
                }

                //v1.1
                //Ñªì°ßş°ô¿°¼¯ÅÆ¬ÔÅìôİ·øüØÌv2.9
                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_StepS)) > 0)
                {
                    nSize = 0;
                    // m_StepTS starts null after construction, so the first decode of a step block
                    // creates it here.
                    if (m_StepTS == null)
                    {
                        m_StepTS = new StepInfoTS(0);
                    }
                    // A need of 0 only confirms that nOffset has not passed the end, so the
                    // scratch array length below is never negative.
                    if (!HasRemain(nOffset, 0, nMaxBufLen, ref strError))
                    {
                        return 0;
                    }
                    // The rest of the buffer is copied into a scratch array for a BinaryReader.
                    // The child returns how many bytes it consumed, and only that many are added
                    // to nOffset.
                    Byte[] buff = new Byte[nMaxBufLen - nOffset];
                    Buffer.BlockCopy(pData, nOffset, buff, 0, nMaxBufLen - nOffset);
                    BinaryReader br = new BinaryReader(new MemoryStream(buff));
                    nSize = m_StepTS.Decode(br, ref strError);
                    if (0 == nSize)
                    {
                        strError = "m_StepS" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                        return 0;
                    }
                    nOffset += nSize;
                }

                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_TestInfo)) > 0)
                {
                    nSize = 0;
                    // m_TestInfo also starts null, so it is created here on first use.
                    if (m_TestInfo == null)
                    {
                        m_TestInfo = new TestInfo();
                    }
                    if (!HasRemain(nOffset, 0, nMaxBufLen, ref strError))
                    {
                        return 0;
                    }
                    Byte[] buff = new Byte[nMaxBufLen - nOffset];
                    Buffer.BlockCopy(pData, nOffset, buff, 0, nMaxBufLen - nOffset);
                    BinaryReader br = new BinaryReader(new MemoryStream(buff));
                    nSize = m_TestInfo.Decode(br, ref strError);
                    if (0 == nSize)
                    {
                        strError = "m_TestInfo" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                        return 0;
                    }
                    nOffset += nSize;
                }

                if ((m_btEncodeMask & ((int)EnumEncodeMask.eEncode_DFTrans)) > 0)
                {
                    // The same fixed 16-byte trailer as in Encode. Fewer bytes left means failure,
                    // with a message starting with "DFTrans".
                    if (nMaxBufLen - nOffset < 16)
                    {
                        strError = "DFTrans" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + "Buffer Too Small!!";
                        return 0;
                    }
                    m_dwTestID_DFTrans = BitConverter.ToUInt32(pData, nOffset);
                    nOffset += 4;
                    m_dwTestDataSN_DFTrans = BitConverter.ToUInt32(pData, nOffset);
                    nOffset += 4;
                    m_u64TestEndTime_DFTrans = BitConverter.ToUInt64(pData, nOffset);
                    nOffset += 8;
                }
            }
            // Returns the bytes consumed, which can be less than nMaxBufLen when trailing data
            // follows. Callers can use the result to step to the next record.
            return nOffset;
        }
        /// <summary>
        /// Returns true when nOffset is not negative and nNeed bytes fit before nMaxBufLen.
        /// Otherwise it sets a generic decode-failed message and returns false, and each caller
        /// then returns 0.
        /// </summary>
        private bool HasRemain(int nOffset, int nNeed, int nMaxBufLen, ref string strError)
        {
            if (nOffset >= 0 && nNeed <= nMaxBufLen - nOffset)
            {
                return true;
            }
            strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + "Buffer Too Small!!";
            return false;
        }
        /// <summary>
        /// Rebuilds the mask from scratch, one bit per flag. For example, (true, false, false,
        /// false, false, true) gives 0x01 | 0x20 = 0x21, so Encode writes the range block and then
        /// the 16-byte trailer.
        /// </summary>
        public void SetEncodeMask(bool bChlRngS, bool bRTDATAS, bool bBarcode, bool bStepS, bool bTestInfo, bool bDFTrans)
        {
            m_btEncodeMask = 0;
            if (bChlRngS) { m_btEncodeMask |= (byte)EnumEncodeMask.eEncode_ChlRngS; }
            if (bRTDATAS) { m_btEncodeMask |= (byte)EnumEncodeMask.eEncode_RTDATAS; }
            if (bBarcode) { m_btEncodeMask |= (byte)EnumEncodeMask.eEncode_Barcode; }
            if (bStepS) { m_btEncodeMask |= (byte)EnumEncodeMask.eEncode_StepS; }
            if (bTestInfo) { m_btEncodeMask |= (byte)EnumEncodeMask.eEncode_TestInfo; }
            if (bDFTrans) { m_btEncodeMask |= (byte)EnumEncodeMask.eEncode_DFTrans; }
        }
    }
}
