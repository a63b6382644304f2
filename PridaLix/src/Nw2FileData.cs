/*
 * Defines the binary records of a step-program file: a header with its section index, a timestamp,
 * assist data, step entries, stop conditions, NG limits and record-detail settings, plus the
 * auxiliary-channel variable maps. Most types pair an Encode with a Decode that use a BinaryWriter
 * or BinaryReader in one fixed field order, so both methods must change together. Those methods
 * usually return the bytes moved, taken from the stream position before and after. Composite
 * records call their nested records' methods in sequence, and an EnumVerSWJ argument decides which
 * trailing field groups a reader expects. The channel-map types instead decode from a raw byte
 * pointer with an explicit remaining length and return 0 on failure.
 */
namespace PridaLix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    /// <summary>
    /// File header record. Encode and Decode cover only the ten scalar fields and the six reserved
    /// words, 16 uints or 64 bytes. The sectionIndex array is not read or written by these methods.
    /// </summary>
    public class FileProsAndIndex
    {
        public uint dwVersion;        //文件版本
        public uint dwFileLen;        //文件整个长度
        public uint dwSectionCnt;     //段索引里的段数
        public uint dwCRC32;          //本结构的CRC32校验码【本结构最后一个dwreserve之前的所有字节】
        public uint nCustomOffset;    //nw8.0新加【@20141213】nw8.0记录了自定义变量值
        public uint nDBCValueOffset;  //nw8.0新加【@20141213】nw8.0记录了dbc数据库变量值
        public uint nInMediateOffset; //nw8.0新加【@20150116】nw8.0工步切换时桥接变量数据
        public uint nRunStackOffset;  //【nw8.0新加@20150526】nw8.0自定义工步搁置的栈数据
        public uint nImageOffset;     //【nw8.8新加@20150526】nw8.8添加最大图像，以实现图定义和自动出具检查报告。
        public uint nLoadSize;        //【nw8.8新加@20150527】nw.8.8新加最大图大小
        public uint[] nReserved;      //保留
        /// <summary>
        /// Always allocated with 11 entries by the constructor, each a fresh SectionIndexData, so
        /// callers can fill slots without null checks.
        /// </summary>
        public SectionIndexData[] sectionIndex; //每个段的索引

        public FileProsAndIndex()
        {
            dwVersion = 0;
            dwFileLen = 0;
            dwSectionCnt = 0;
            dwCRC32 = 0;
            nImageOffset = 0;
            nLoadSize = 0;
            nCustomOffset = 0;
            nDBCValueOffset = 0;
            nInMediateOffset = 0;
            nRunStackOffset = 0;
            // Six words, matching the fixed loops in Encode and Decode; replacing this array with
            // a shorter one makes both loops throw IndexOutOfRangeException.
            nReserved = new uint[6];
            sectionIndex = new SectionIndexData[11];

            // The bound 11 must stay equal to the sectionIndex allocation above, or the loop
            // throws or leaves slots null.
            for (int i = 0; i < 11; ++i)//eSecID_MaxSection
            {
                sectionIndex[i] = new SectionIndexData();
            }
        }
        /// <summary>
        /// Writes the fields in declaration order, reserved words last, and returns the byte count,
        /// normally 64. strError is never set here.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            // The start position is cast to uint before the subtraction, so the result is only
            // exact while the stream stays below 4 GiB.
            long sp = (uint)binStream.BaseStream.Position; //得到起始位置

            binStream.Write(dwVersion);
            binStream.Write(dwFileLen);
            binStream.Write(dwSectionCnt);
            binStream.Write(dwCRC32);
            binStream.Write(nCustomOffset);
            binStream.Write(nDBCValueOffset);
            binStream.Write(nInMediateOffset);
            binStream.Write(nRunStackOffset);
            binStream.Write(nImageOffset);
            binStream.Write(nLoadSize);
            for (int i = 0; i < 6; ++i)
            {
                binStream.Write(nReserved[i]);
            }
            return ((uint)binStream.BaseStream.Position - (uint)sp);
        }
        /// <summary>
        /// Reads the same 64 bytes in the same order as Encode. A stream that ends early makes
        /// BinaryReader throw EndOfStreamException rather than return a short count.
        /// </summary>
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long sp = binStream.BaseStream.Position;

            dwVersion = binStream.ReadUInt32();
            dwFileLen = binStream.ReadUInt32();
            dwSectionCnt = binStream.ReadUInt32();
            dwCRC32 = binStream.ReadUInt32();
            nCustomOffset = binStream.ReadUInt32();
            nDBCValueOffset = binStream.ReadUInt32();
            nInMediateOffset = binStream.ReadUInt32();
            nRunStackOffset = binStream.ReadUInt32();
            nImageOffset = binStream.ReadUInt32();
            nLoadSize = binStream.ReadUInt32();
            for (int i = 0; i < 6; ++i)
            {
                nReserved[i] = binStream.ReadUInt32();
            }
            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    //临时更新文件信息（单独一个结构体）
    public class t_sRtcData
    {
        /// <summary>
        /// Timestamp record: a 2-byte year, then five chars that BinaryWriter.Write(char) encodes
        /// with the writer's encoding. With UTF-8, values 0 to 127 take one byte each, so a normal
        /// date and time is 2 + 5 = 7 bytes.
        /// </summary>
        public short year;
        public char month; //1-12
        public char day; //1-31
        public char hour; // 0-23
        public char minute; //0-59
        public char second; //0-59
        public t_sRtcData()
        {
        }
        /// <summary>
        /// Returns the bytes written, which depends on the encoding and char values as described on
        /// the year field. The Decode side must use the same encoding to stay aligned.
        /// </summary>
        public uint Encode(BinaryWriter binStream,ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position; //得到起始位置

            binStream.Write(year);
            binStream.Write(month);
            binStream.Write(day);
            binStream.Write(hour);
            binStream.Write(minute);
            binStream.Write(second);

            return ((uint)binStream.BaseStream.Position - (uint)sp);
        }
        /// <summary>
        /// ReadChar decodes one character with the reader's encoding, so it consumes as many bytes
        /// as that character took when written.
        /// </summary>
        public uint Decode(BinaryReader binStream,ref string strError)
        {
            long sp = binStream.BaseStream.Position;

            year = binStream.ReadInt16();
            month = binStream.ReadChar();
            day = binStream.ReadChar();
            hour = binStream.ReadChar();
            minute = binStream.ReadChar();
            second = binStream.ReadChar();

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    /// <summary>
    /// Assist data for a step program. Encode writes two floats, the nested timestamp, one reserved
    /// byte, four reserved uints and three fixed-width byte fields (32, 32 and 64 bytes). With a
    /// 7-byte timestamp that totals 4+4+7+1+16+128 = 160 bytes.
    /// </summary>
    public class StepComAssistData
    {
        public float fMaterialQuality;  //物料质量
        public float fSpecCap;          //额定容量单位：mAh或0.1A·h
        /// <summary>
        /// Despite the comment and the name, this holds a t_sRtcData calendar record, encoded as
        /// described on that class.
        /// </summary>
        public t_sRtcData i64Time;      //UTC格式
        public byte btReserved;         //保留
        public uint[] dwReserved;       //保留
        public byte[] szBatteryModel;   //电池型号
        public byte[] szBatch;          //批号
        public byte[] szTestName;       //文件导出名

        public StepComAssistData()
        {
            fMaterialQuality = 0;
            fSpecCap = 0;
            i64Time = new t_sRtcData();
            dwReserved = new uint[4];
            szBatch = new byte[32];
            szBatteryModel = new byte[32];
            szTestName = new byte[64];
        }
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long sp = (uint)binStream.BaseStream.Position; //得到起始位置

            binStream.Write(fMaterialQuality);
            binStream.Write(fSpecCap);
            // The nested timestamp is written in place, so its variable size shifts the offsets of
            // every later field.
            i64Time.Encode(binStream, ref strError);
            binStream.Write(btReserved);
            for (int i = 0; i < 4; i++)
            {
                binStream.Write(dwReserved[i]);
            }
            // Write(byte[], 0, 32) throws ArgumentException if the array is shorter than 32, so
            // the three text fields must keep at least their constructor sizes. Extra bytes beyond
            // the width are ignored.
            binStream.Write(szBatteryModel, 0, 32);
            binStream.Write(szBatch, 0, 32);
            binStream.Write(szTestName, 0, 64);

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
        /// <summary>
        /// Mirrors Encode field for field and returns the bytes consumed.
        /// </summary>
        public uint Decode(BinaryReader binStream,ref string strError)
        {
            long sp = binStream.BaseStream.Position;

            fMaterialQuality = binStream.ReadSingle();
            fSpecCap = binStream.ReadSingle();
            i64Time.Decode(binStream, ref strError);
            btReserved = binStream.ReadByte();
            for (int i = 0; i < 4; i++)
            {
                dwReserved[i] = binStream.ReadUInt32();
            }
            // ReadBytes replaces each array with a new one and returns fewer bytes only at end of
            // stream. A later Encode of such a short array would then throw.
            szBatteryModel = binStream.ReadBytes(32);
            szBatch = binStream.ReadBytes(32);
            szTestName = binStream.ReadBytes(64);

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    //段数据每个索引
    public class SectionIndexData
    {
        /// <summary>
        /// One 16-byte section-index entry: a type byte, three reserved bytes, then start offset,
        /// size and a reserved word, as 4-byte uints.
        /// </summary>
        public byte btSectionType;      //ESectionIndex
        public byte[] btReserved;       //保留
        public uint dwSectionStartPos;  //该段起始于文件头的偏移
        public uint dwSectionSize;      //该段的大小
        public uint dwReserved;         //保留

        public SectionIndexData()
        {
            btSectionType = 0;
            btReserved = new byte[3];
            dwSectionStartPos = 0;
            dwSectionSize = 0;
            dwReserved = 0;
        }
        /// <summary>
        /// Writes the 16 bytes in declaration order and returns the count. btReserved must hold at
        /// least three bytes.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long sp = (uint)binStream.BaseStream.Position; //得到起始位置

            binStream.Write(btSectionType);
            for (int i = 0; i < 3; ++i)
            {
                binStream.Write(btReserved[i]);
            }
            binStream.Write(dwSectionStartPos);
            binStream.Write(dwSectionSize);
            binStream.Write(dwReserved);

            return ((uint)binStream.BaseStream.Position - (uint)sp);
        }
        /// <summary>
        /// Reads the same 16 bytes back into the existing btReserved array rather than allocating a
        /// new one.
        /// </summary>
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long sp = binStream.BaseStream.Position;

            btSectionType = binStream.ReadByte();
            for (int i = 0; i < 3; ++i)
            {
                btReserved[i] = binStream.ReadByte();
            }
            dwSectionStartPos = binStream.ReadUInt32();
            dwSectionSize = binStream.ReadUInt32();
            dwReserved = binStream.ReadUInt32();

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    /// <summary>
    /// Step table entry of 32 bytes: ID byte, type byte, two reserved bytes, then seven uints
    /// covering offset, size, three entry addresses, a reserved word and dwCRC.
    /// </summary>
    public class StepLineTips
    {
        public byte btStepID;       //工步对应的用户设置的步次数 1-255
        public EnumStepType btStepType; //步次类别
        public byte[] btReserved;   //保留
        public uint dwStepStartPos; //其起始位于文件头的偏移
        public uint dwStepSize;     //该步的字节数大小
        public uint dwInitEntry;    //起始入口地址
        public uint dwRunningEntry; //运行入口地址
        public uint dwEndingEntry;  //终止地址
        public uint dwReserved;     //保留
        public uint dwCRC;

        public StepLineTips()
        {
            btStepID = 0;
            btStepType = EnumStepType.stUndefined;
            btReserved = new byte[2];
            dwStepStartPos = 0;
            dwStepSize = 0;
            dwCRC = 0;
        }
        /// <summary>
        /// Unlike the other Encode methods it returns nothing, so callers that need the size must
        /// use the fixed 32 bytes.
        /// </summary>
        public void Encode(BinaryWriter binStream, ref string strError)
        {
            binStream.Write(btStepID);
            // The step type is stored as a single byte, so only enum values 0 to 255 survive a
            // round trip.
            binStream.Write((byte)btStepType);
            binStream.Write(btReserved[0]);
            binStream.Write(btReserved[1]);
            binStream.Write(dwStepStartPos);
            binStream.Write(dwStepSize);
            binStream.Write(dwInitEntry);
            binStream.Write(dwRunningEntry);
            binStream.Write(dwEndingEntry);
            binStream.Write(dwReserved);
            binStream.Write(dwCRC);
        }
        /// <summary>
        /// Reads the 32 bytes in Encode order. The type byte is cast to EnumStepType without
        /// checking that it names a defined member.
        /// </summary>
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long sp = binStream.BaseStream.Position;

            btStepID = binStream.ReadByte();
            btStepType = (EnumStepType)binStream.ReadByte();
            btReserved[0] = binStream.ReadByte();
            btReserved[1] = binStream.ReadByte();
            dwStepStartPos = binStream.ReadUInt32();
            dwStepSize = binStream.ReadUInt32();
            dwInitEntry = binStream.ReadUInt32();
            dwRunningEntry = binStream.ReadUInt32();
            dwEndingEntry = binStream.ReadUInt32();
            dwReserved = binStream.ReadUInt32();
            dwCRC = binStream.ReadUInt32();

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    /// <summary>
    /// Pair of 4-byte IDs, 8 bytes on the wire, written and read in declaration order.
    /// </summary>
    public class IDRefValueID
    {
        public uint dwValID;
        public uint dwValueID;

        public IDRefValueID()
        {
            dwValID = 0;
            dwValueID = 0;
        }

        /// <summary>
        /// Has no error argument and no return value, unlike most Encode methods here.
        /// </summary>
        public void Encode(BinaryWriter binStream)
        {
            binStream.Write(dwValID);
            binStream.Write(dwValueID);
        }
        public uint Decode(BinaryReader binStream)
        {
            long sp = binStream.BaseStream.Position;

            dwValID = binStream.ReadUInt32();
            dwValueID = binStream.ReadUInt32();
            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    public class IDRefValueIDS
    {
        /// <summary>
        /// List of ID pairs; created empty, and nothing here serializes it.
        /// </summary>
        public List<IDRefValueID> m_vcIDRefValueID; 

        public IDRefValueIDS()
        {
            m_vcIDRefValueID = new List<IDRefValueID>();
        }
    }

    /// <summary>
    /// Per-step execution container, built with every reference member non-null.
    /// </summary>
    public class StepInfoExcute
    {
        public int dwStepID;
        public EnumStepType btStepType;
        public IDRefValueIDS m_hIDRefValueIDs;
        public ExcuteCodeS m_hExcuteSInitStep;
        public ExcuteCodeSList m_hExcuteCodesSList; 
        public ExcuteCodeSDemo m_hExcuteCodesStopCondDemo;
        public StopCondParamSDemo m_hStopCondParamsDemo;

        public StepInfoExcute()
        {
            dwStepID = 0;
            btStepType = EnumStepType.stRest;
            m_hIDRefValueIDs = new IDRefValueIDS();
            m_hExcuteSInitStep = new ExcuteCodeS();
            m_hExcuteCodesSList = new ExcuteCodeSList();

            // Each Demo container itself holds a 32-slot array whose slots start null.
            m_hStopCondParamsDemo = new StopCondParamSDemo();
            m_hExcuteCodesStopCondDemo = new ExcuteCodeSDemo();
        }
    }

    public class StepInfoExcuteS
    {
        public List<StepInfoExcute> m_vcStep;

        public StepInfoExcuteS()
        {
            m_vcStep = new List<StepInfoExcute>();
        }
    }

    //nw8.0新加
    public class UnitChl
    {
        /// <summary>
        /// Channel identity record, decoded from 19 bytes: two uints, three bytes, then two more
        /// uints.
        /// </summary>
        public uint dwMid;
        public uint dwUnitNuid;
        public byte btUnitID;
        public byte btPhyChlID;
        public byte btChlType;
        public uint dwRow;
        public uint dwCol;

        public UnitChl()
        {
            dwMid = 0;
            dwUnitNuid = 0;
            btUnitID = 0;
            btPhyChlID = 0;
            btChlType = 0;
            dwRow = 0;
            dwCol = 0;
        }
        /// <summary>
        /// Pointer-based decode that returns 19 on success and 0 on failure, with strError set. The
        /// length check covers exactly the 4*4 + 3 = 19 bytes read.
        /// </summary>
        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError)
        {
            byte* pS = pData;
            // Callers rely on a 0 return, not an exception, for a null buffer or a buffer under 19
            // bytes.
            if (pData == null || nMaxBufLen < sizeof(uint) * 4 + 3)
            {
                strError = "数据长度不足";
                return 0;
            }
            // Each uint is read by casting the pointer, so it uses the machine's byte order. After
            // the three single bytes these reads fall on unaligned addresses.
            dwMid = *(uint*)pData;
            pData += sizeof(uint);
            dwUnitNuid = *(uint*)pData;
            pData += sizeof(uint);
            btUnitID = (*pData);
            pData++;
            btPhyChlID = (*pData);
            pData++;
            btChlType = (*pData);
            pData++;

            dwRow = *(uint*)pData;
            pData += sizeof(uint);
            dwCol = *(uint*)pData;
            pData += sizeof(uint);
            return (int)(pData - pS);
        }
    }

    //nw8.0新加
    public class AuxChlVarInfo
    {
        /// <summary>
        /// Channel identity plus a list of variable names that Decode fills from a buffer.
        /// </summary>
        public UnitChl unit_chl_info; //本辅助通道的信息，拓扑信息/ID映射表，
        public int _var_count;
        public List<string> _all_var_name;

        public AuxChlVarInfo()
        {
            _var_count = 0;
            unit_chl_info = new UnitChl();
            _all_var_name = new List<string>();
        }

        /// <summary>
        /// Layout: a 19-byte UnitChl, a 4-byte count, then count names of 32 bytes each. For
        /// example, a count of 2 consumes 19 + 4 + 64 = 87 bytes, and that is the value returned.
        /// Failure returns 0 with strError prefixed.
        /// </summary>
        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError)
        {
            byte* pS = pData;
            int nDataLen = 0;

            // The nested decode gets the whole remaining length, and its byte count advances the
            // pointer and shrinks what is left.
            nDataLen = unit_chl_info.Decode(pData, nMaxBufLen, ref strError);
            if (nDataLen <= 0)
            {
                strError = "通道信息解包失败: " + strError;
                return 0;
            }
            pData = pData + nDataLen;

            // At least four bytes must remain after the channel record before the count can be
            // read.
            int nRemain = nMaxBufLen - nDataLen;
            if (nRemain < sizeof(int))
            {
                strError = "数据长度不足";
                return 0;
            }
            _var_count = *(int*)pData;
            pData += sizeof(int);
            nRemain -= sizeof(int);
            // The product is taken in long so a huge count cannot overflow int and slip past the
            // check. A negative count is also rejected.
            if (_var_count < 0 || (long)_var_count * 32 > nRemain)
            {
                strError = "数据长度不足";
                return 0;
            }

            int iStrLen = 0; // 限制字符串的最大长度;
            for (int i = 0; i < _var_count; ++i)
            {
                // Reset for each name, since the inner loop runs until this counter reaches 32.
                iStrLen = 0;     // 必须置0;
                string strData = "";
                char[] detail = new char[32];
                while (iStrLen < 32)
                {
                    // Each raw byte is widened straight to a char with no text decoding, so bytes
                    // above 127 become the matching U+0080 to U+00FF code points.
                    detail[iStrLen++] = (char)(*pData++);
                }
                strData = new string(detail);
                // Trim removes NUL characters from both ends only. A NUL inside a name stays part
                // of the string.
                strData = strData.Trim("\0".ToCharArray());
                // Names are appended to the existing list, so decoding into the same instance
                // twice accumulates entries.
                _all_var_name.Add(strData);
            }

            // Equals 23 + 32 * _var_count when the decode succeeds.
            return (int)(pData - pS);
        }
    }
     
    //nw8.0新加
    public class AuxChlMapInfo
    {
        /// <summary>
        /// Channel identity followed by a counted list of AuxChlVarInfo records.
        /// </summary>
        public UnitChl unit_chl_info; //自己通道的信息，拓扑信息/ID映射表，
        public int nVarChlCount;
        public List<AuxChlVarInfo> m_vcAuxChlVarInfo; //辅助通道公共变量ID技术实现映射表

        public AuxChlMapInfo()
        {
            nVarChlCount = 0;
            unit_chl_info = new UnitChl();
            m_vcAuxChlVarInfo = new List<AuxChlVarInfo>();
        }

        /// <summary>
        /// Decodes a UnitChl, a 4-byte count, then that many AuxChlVarInfo records back to back.
        /// iRet tracks bytes consumed, so each nested call is bounded by nMaxBufLen - iRet.
        /// Example: one variable channel with one name consumes 19 + 4 + (19 + 4 + 32) = 78 bytes.
        /// </summary>
        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError)
        {
            int iRet = 0;
            int nDataLen = 0;
            byte* pS = pData;

            byte* ptmp = pData;
            nDataLen = unit_chl_info.Decode(ptmp, nMaxBufLen - iRet, ref strError);
            // UnitChl.Decode returns either 0 or 19, so testing for 0 is enough here.
            if (nDataLen == 0)
            {
                strError = "通道信息解包失败: " + strError;
                return 0;
            }

            pData += nDataLen;
            iRet += nDataLen;

            if (nMaxBufLen - iRet < sizeof(int))
            {
                strError = "数据长度不足";
                return 0;
            }
            // The count is not range-checked; a zero or negative value runs the loop no times and
            // returns 23.
            nVarChlCount = *(int*)pData;
            pData += sizeof(int);
            iRet += sizeof(int);

            for (int i = 0; i < nVarChlCount; i++)
            {
                AuxChlVarInfo stCurrVarInfo = new AuxChlVarInfo();
                // Each nested decode checks its own bounds against the remaining length, so an
                // oversized count fails once the buffer runs out.
                nDataLen = stCurrVarInfo.Decode(pData, nMaxBufLen - iRet, ref strError);
                if (nDataLen == 0)
                {
                    // On failure the method returns 0, but records already added to
                    // m_vcAuxChlVarInfo stay in the list.
                    strError = "解包失败: " + strError;
                    return 0;
                }
                m_vcAuxChlVarInfo.Add(stCurrVarInfo);
                pData = pData + nDataLen;
                iRet += nDataLen;
            }
            
            return (int)(pData - pS);
        }
    }

    /// <summary>
    /// Compact stop-condition record. Encode always writes 24 bytes: two bytes, one ushort and five
    /// uints.
    /// </summary>
    public class StopCondParamDemo
    {
        public byte eOperator; //操作符
        public byte eActType;
        public ushort eActPara;
        public uint nSrcID;
        public uint nDstID;
        public uint nActPrm; //实际上可理解为参数类别
        public uint nDelayTime; //【nw8.0新加】保护延时时间，单位:mS；
        public uint nReg;       //【nw8.8新加】    此处 R0-255,R48-R95全局工步累加寄存器——供全局使用.----同时也作为AB工步的缓冲计数；【保留@nw8.8】 AB工步内AB计数器，第一计数器1-32---（忽略记范围，忽略进行实验），
                                //                  跳转判断依据 (S11.N1<= R0 <= S11.N2) 更改寄存器的值 R0++;  R0=0;

        public StopCondParamDemo()
        {
            eOperator = 0;
            eActType = 0;
            eActPara = 0;
            nSrcID = 0;
            nDstID = 0;
            nActPrm = 0;
            nDelayTime = 0;
            nReg = 0;
        }

        /// <summary>
        /// Must stay equal to what Encode writes: 2 + 2 + 20 = 24.
        /// </summary>
        public uint getEncodeSize()
        {
            return sizeof(byte) * 2 + sizeof(ushort) + sizeof(uint) * 5;
        }
        public void Encode(BinaryWriter binStream, ref string strError)
        {
            binStream.Write(eOperator);
            binStream.Write(eActType);
            binStream.Write(eActPara);
            binStream.Write(nSrcID);
            binStream.Write(nDstID);
            binStream.Write(nActPrm);
            binStream.Write(nDelayTime);
            binStream.Write(nReg);
        }
        /// <summary>
        /// Reads 16 bytes for versions below msVerSWJ_VER_1_0_1_0_beta and 24 bytes otherwise. The
        /// two trailing fields then keep whatever values they already had.
        /// </summary>
        public uint Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            long sp = binStream.BaseStream.Position;

            eOperator = binStream.ReadByte();
            eActType = binStream.ReadByte();
            eActPara = binStream.ReadUInt16();
            nSrcID = binStream.ReadUInt32();
            nDstID = binStream.ReadUInt32();
            nActPrm = binStream.ReadUInt32();

            // The version gate only affects reading, since Encode always writes both trailing
            // uints.
            if (eVerSWJ >= EnumVerSWJ.msVerSWJ_VER_1_0_1_0_beta)
            {
                nDelayTime = binStream.ReadUInt32();
                nReg = binStream.ReadUInt32();
            }

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    /// <summary>
    /// Holds 32 ExcuteCodeS slots, all null until assigned.
    /// </summary>
    public class ExcuteCodeSDemo
    {
        public ExcuteCodeS[] m_vcExcuteCodeSDemo;

        public ExcuteCodeSDemo() 
        {
            m_vcExcuteCodeSDemo = new ExcuteCodeS[32];
        }
    }
    /// <summary>
    /// Holds 32 StopCondParamDemo slots, all null until assigned.
    /// </summary>
    public class StopCondParamSDemo
    {
        public StopCondParamDemo[] m_vcStopCondParamDemo; 

        public StopCondParamSDemo() 
        {
            m_vcStopCondParamDemo = new StopCondParamDemo[32];
        }
    }

    /// <summary>
    /// Full stop-condition record. Encode always writes the newest layout of 56 bytes: uints and
    /// enums cast to uint take 4 bytes, each bool 1 byte and endCondValue 8 bytes.
    /// </summary>
    public class StopCondParam
    {
        public uint    endCond;		    /**< O, 结束条件类型 */
        public uint    endCondOtherID;  //对象变量的ID
        public EnumCndStep_Operator    endCondOp;		/**< O, 比较方式 ,对象变量的比较符（大于等于）*/
        public bool     m_bEndCondValueType; //对象变量的类型，  值True时：为变量对象， 当为False时：使用变量的值
        public uint    endCondValID;	/**< I, 数值变量的ID */
        public double  endCondValue;//对象值变量的实际值;
        public TagCondActType dwJumpType;    //结束后操作的类型
        public uint dwJumpNo;   /**< N/A, 跳转步号 或者 暂停 类型*/
        public bool     m_bCallPrm;

        public uint    dwCallPrm;    /**< N/A, 常规参数限*/
        public bool     m_bSetSMB;      //【增加】SMB,实际意义是，设置变量的值；
        public uint    dwSetSMBID;	/**< N/A, 标志位ID*/
        public bool m_bSetBusEx;            //【增加】设置用户授权位
        public uint    dwSetBusExID;	    /**< N/A, 标志位ID*/

        public uint nDelayTime; /**< 保护延时时间，单位:mS；*/
        public uint nReg;       /**< R0-R255 用户宏寄存器*/

        public StopCondParam()
        {
            endCond = 0;		    /**< O, 结束条件类型 */
            endCondOtherID = 0;
            endCondValID = 0;
            endCondValue = 0;
            dwJumpNo = 0; /**< N/A, 跳转步号（用户使用时不要为0）*/
            dwCallPrm = 0; /**< N/A, 常规参数限*/
            dwSetSMBID = 0;	/**< N/A, 标志位ID,辅通道对应的变量ID*/
            dwSetBusExID = 0;	    /**< N/A, 用户扩展位ID,辅通道对应的变量ID*/

            m_bSetSMB = false;
            m_bCallPrm = false;
            m_bSetBusEx = false;
           
            m_bEndCondValueType = false; //值变量常数类型
            endCondOp = EnumCndStep_Operator.CMP_Invld; //比较方式
            dwJumpType = TagCondActType.ENUM_COND_ACT_NOP;
            nDelayTime = 0;
            nReg = 0;
        }

        /// <summary>
        /// MemberwiseClone copies every field, and all fields here are value types or enums, so the
        /// clone shares no state with the original.
        /// </summary>
        public StopCondParam CopyClone()
        {
            return (StopCondParam)this.MemberwiseClone();
        }
        /// <summary>
        /// Writes the newest layout whatever eVerSWJ says. The field order here is the order Decode
        /// reads in, and it is not declaration order: delay and register come before the
        /// bus-extension pair.
        /// </summary>
        public void Encode(BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            binStream.Write(endCond);
            binStream.Write(endCondOtherID);
            // Enums are written as 4-byte uints, and Decode casts them back without checking that
            // the value names a defined member.
            binStream.Write((uint)endCondOp);
            binStream.Write(m_bEndCondValueType);
            binStream.Write(endCondValID);
            binStream.Write(endCondValue);
            binStream.Write((uint)dwJumpType);
            binStream.Write(dwJumpNo);
            binStream.Write(m_bCallPrm);
            binStream.Write(dwCallPrm);
            binStream.Write(m_bSetSMB);
            binStream.Write(dwSetSMBID);
            binStream.Write(nDelayTime);
            binStream.Write(nReg);
            binStream.Write(m_bSetBusEx);
            binStream.Write(dwSetBusExID);
        }
        /// <summary>
        /// Reads a fixed 38-byte core, then three optional groups gated by version: SMB flag and ID
        /// (5 bytes), delay and register (8 bytes), and bus-extension flag and ID (5 bytes). A
        /// group that is not read keeps its current value, which is the constructor default for a
        /// new instance.
        /// </summary>
        public uint Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            long sp = binStream.BaseStream.Position;

            endCond = binStream.ReadUInt32();
            endCondOtherID = binStream.ReadUInt32();
            endCondOp = (EnumCndStep_Operator)binStream.ReadUInt32();
            m_bEndCondValueType = binStream.ReadBoolean();
            endCondValID = binStream.ReadUInt32();
            endCondValue = binStream.ReadDouble();
            dwJumpType = (TagCondActType)binStream.ReadUInt32();
            dwJumpNo = binStream.ReadUInt32();
            m_bCallPrm = binStream.ReadBoolean();
            dwCallPrm = binStream.ReadUInt32();

            // Each gate is tested separately and on its own threshold, so the bytes expected
            // depend on where eVerSWJ falls relative to all three.
            if (eVerSWJ >= EnumVerSWJ.msVerSWJ_3_0_0_8)
            {
                m_bSetSMB = binStream.ReadBoolean();
                dwSetSMBID = binStream.ReadUInt32();
            }
            if (eVerSWJ >= EnumVerSWJ.msVerSWJ_VER_1_0_1_0_beta)
            {
                nDelayTime = binStream.ReadUInt32();
                nReg = binStream.ReadUInt32();
            }
            if (eVerSWJ >= EnumVerSWJ.msVerSWJ_VER_1_0_1_4_beta)
            {
                m_bSetBusEx = binStream.ReadBoolean();
                dwSetBusExID = binStream.ReadUInt32();
            }

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

    //相当于结束条件 比较关系 数值
    public class StopCondParamS
    {
        /// <summary>
        /// Fixed table of 32 stop conditions, where a null slot means that condition is unused.
        /// </summary>
        public StopCondParam[] m_vcStopCondParam;     /**< O, 工步结束条件 */

        public StopCondParamS()
        {
            m_vcStopCondParam = new StopCondParam[32];
        }
        /// <summary>
        /// Stores the entry only when nIndex is within 0 to 31 and returns nIndex either way, so a
        /// caller cannot tell from the result that an out-of-range index was ignored.
        /// </summary>
        public int Add(StopCondParam constom, int nIndex)
        {
            if (nIndex < m_vcStopCondParam.Length && nIndex >= 0)
            {
                m_vcStopCondParam[nIndex] = constom;
            }
            return nIndex;
        }
        /// <summary>
        /// Every slot gets a 4-byte marker: all 0xFF bytes for an empty slot, otherwise 0xAAAAAAAA
        /// followed by the record. Example: two filled slots and 30 empty ones give 2 × (4 + 56) +
        /// 30 × 4 = 240 bytes. Always returns 1.
        /// </summary>
        public uint Encode(BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            for (int i = 0; i < m_vcStopCondParam.Length; i++)
            {
                if (m_vcStopCondParam[i] == null)
                {
                    binStream.Write(uint.MaxValue);
                }
                else
                {
                    binStream.Write(0xAAAAAAAAu);
                    m_vcStopCondParam[i].Encode(binStream,eVerSWJ,ref strError);
                }
            }
            return 1;
        }
        /// <summary>
        /// Reads 32 markers and, after each non-empty marker, one record. Returns 1 on success or 0
        /// with strError set.
        /// </summary>
        public uint Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            byte[] btFlag = new byte[4];

            for (int i = 0; i < m_vcStopCondParam.Length; i++)
            {
                btFlag = binStream.ReadBytes(4);
                // Only an all-0xFF marker means empty. Any other 4 bytes, not just 0xAAAAAAAA, are
                // taken as a present record.
                if (btFlag[0] == 0xFF && btFlag[1] == 0xFF && btFlag[2] == 0xFF && btFlag[3] == 0xFF)
                {
                    m_vcStopCondParam[i] = null;
                }               
                else
                {
                    StopCondParam stop = new StopCondParam();
                    // A record that reports zero bytes read aborts the whole table, leaving
                    // earlier slots filled and later slots unchanged.
                    if (0 >= stop.Decode(binStream, eVerSWJ, ref strError))
                    {
                        strError = "解包错误";
                        return 0;
                    }
                    m_vcStopCondParam[i] = stop;
                }
            }

            return 1;
        }
    }


    //单个NG条件
    public class NGParam
    {
        /// <summary>
        /// NG limit record of four uint IDs, 16 bytes.
        /// </summary>
        public uint dwVarID;        /**< N/A,对象变量ID*/
        public uint dwValueMaxID;   /**< N/A,上限对象变量ID*/
        public uint dwValueMinID;   /**< N/A,下限对象变量ID*/
        public uint dwResult;       /**< N/A,NG代码对象变量ID*/

        public NGParam()
        {
            dwVarID = 0;		/**< N/A,对象变量ID*/
            dwValueMinID = 0;  /**< N/A,下限对象变量ID*/
            dwValueMaxID = 0;  /**< N/A,上限对象变量ID*/
            dwResult = 0; /**< N/A,NG代码对象变量ID*/
        }
        /// <summary>
        /// Matches the four uints written by Encode.
        /// </summary>
        public uint getEncodeSize()
        {
            return (sizeof(uint) * 4);
        }
        /// <summary>
        /// The wire order puts the upper-limit ID before the lower-limit ID, which differs from the
        /// constructor order, and Decode reads in the same wire order.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;

            binStream.Write(dwVarID);
            binStream.Write(dwValueMaxID);
            binStream.Write(dwValueMinID);
            binStream.Write(dwResult);

            return (uint)binStream.BaseStream.Position - sp;
        }
        public uint Decode(BinaryReader binStream,ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;

            dwVarID = binStream.ReadUInt32();
            dwValueMaxID = binStream.ReadUInt32();
            dwValueMinID = binStream.ReadUInt32();
            dwResult = binStream.ReadUInt32();

            return (uint)binStream.BaseStream.Position - sp;
        }
    }

    /// <summary>
    /// NG parameter record. Encode writes 30 bytes of flags, limits and IDs, then the NG code
    /// padded to 32 bytes, for a 62-byte record. m_bSpaceRow, btDataSrc, btMinSrc, btMaxSrc and the
    /// three name arrays are not written.
    /// </summary>
    public class NGParameterSt
    {
        public bool m_bSpaceRow;
        public byte m_btEnable;          /**< N/A, 本参数是否启用，＝0，不启用；＝1，启用*/
        public byte[] btReserved;       /**< N/A, 预留用 */

        public uint dwVarID;            /**< N/A, NG参数名 对应的变量ID */
        public byte btDataSrc;          /**< N/A, 数值的来源, 0#从文件， 1#系统密码，2#SMB变量 */

        public bool         bValMinVar;    /**< N/A, 下限值是变量吗？ 是=TRUE;Mnn否=FALSE;Mnn*/
        public float        fValueMin;     /**< N/A, 数值的下限值 或 SMBx的标志值*/
        public byte         btMinSrc;      /**< N/A, 下限值的来源, 0#从文件， 1#系统密码，2#SMB变量 */

        public uint dwValueMinID;  /**< N/A,数值的变量ID*/

        public bool         bValMaxVar;    /**< N/A, 上限是变量吗？ 是=TRUE;Mnn否=FALSE;Mnn*/
        public float        fValueMax;     /**< N/A, 数值的上限值 或 SMBx的标志值*/
        public byte         btMaxSrc;      /**< N/A, 上限值的来源, 0#从文件， 1#系统密码，2#SMB变量 */

        public uint dwValueMaxID;  /**< N/A, 数值的变量ID*/

        public uint dwResult;         /**< N/A, 判定结果0：通过，1：未通过*/
        public char[] m_vcchName; /**< N/A,参数名*/
        public char[] m_vcchMinName; /**< N/A,参数最小值*/
        public char[] m_vcchMaxName; /**< N/A,参数名最大值*/

        public char[] m_vcNGCode;	//NG代码参数名称
        public NGParameterSt()
        {
            dwVarID = 0;		/**< N/A,NG参数名对应的变量ID*/
            btDataSrc = 0;  /**< N/A,数据源 0文件，1系统密码，2SMB*/
            m_btEnable = 0;         /**< N/A, 本参数是否启用，＝0，不启用；＝1，启用*/
            btReserved = new byte[3];         /**< N/A, 预留用 */
            bValMinVar = false;    /**< N/A, 下限值是变量吗？ 是=TRUE;Mnn否=FALSE;Mnn*/
            fValueMin = 0;     /**< N/A, 数值的下限值 或 SMBx的标志值*/
            btMinSrc = 0;  /**< N/A,数值的来源0文件，1系统密码，2SMB*/
            dwValueMinID = 0;  /**< N/A,数值的变量ID*/
            bValMaxVar = false;    /**< N/A, 上限是变量吗？ 是=TRUE;Mnn否=FALSE;Mnn*/
            fValueMax = 0;     /**< N/A, 数值的上限值 或 SMBx的标志值*/
            btMaxSrc = 0;  /**< N/A,数值的来源0文件，1系统密码，2SMB*/
            dwValueMaxID = 0;  /**< N/A,数值的变量ID*/
            dwResult = 0;   /**< N/A, 判定结果0：通过，1：未通过*/
            m_vcchName = new char[32];
            m_vcchMinName = new char[32];
            m_vcchMaxName = new char[32];

            m_vcNGCode = new char[32];
            m_bSpaceRow = false;
        }
        /// <summary>
        /// MemberwiseClone is shallow: btReserved, the three name arrays and m_vcNGCode are shared
        /// between the clone and the original, so editing one clone's array contents changes the
        /// other.
        /// </summary>
        public NGParameterSt CopyClone()
        {
            return (NGParameterSt)this.MemberwiseClone();
        }
        /// <summary>
        /// Returns the bytes written, 62 when the code fits. When the encoded code exceeds 32 bytes
        /// it shows a message box and returns 0 instead of a size.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            uint uiCodeEnd = 0;  //NG代码结束位置
            uint uiCurr = 0;
            int iPadLen = 0;
            binStream.Write(m_btEnable);
            for (int i = 0; i < 3; i++)
            {
                binStream.Write(btReserved[i]);
            }
            binStream.Write(dwVarID);
            //上限
            binStream.Write(bValMaxVar);
            binStream.Write((float)fValueMax);
            binStream.Write(dwValueMaxID);
            //下限
            binStream.Write(bValMinVar);
            binStream.Write((float)fValueMin);
            binStream.Write(dwValueMinID);
            binStream.Write(dwResult);

            // The position is taken just before the code is written so the code's encoded length
            // can be measured.
            uiCodeEnd =  (uint)binStream.BaseStream.Position; //NG代码name代码名称起始位置
            // Chars are written through the writer's encoding, so the field width is counted in
            // encoded bytes. The code must encode to at most 32 bytes. A 32-element array,
            // including the default all-NUL one, encodes to 32 bytes and needs no padding.
            binStream.Write(m_vcNGCode, 0, m_vcNGCode.Length);
            uiCurr = (uint)binStream.BaseStream.Position;//NG代码name代码名称终止位置

            // Example: a code "AB" encoded as UTF-8 takes 2 bytes, so 30 zero bytes follow to fill
            // the 32-byte field.
            iPadLen = 32 - (int)(uiCurr - uiCodeEnd);
            if (iPadLen < 0)
            {
                System.Windows.Forms.MessageBox.Show("NGCode Too Long!");
                return 0;
            }
            if (iPadLen >0)
            {
                byte[] bytPad = new byte[iPadLen];
                for (int i = 0; i < bytPad.Length;i++ )  //zero padding
                {
                    bytPad[i] = 0;
                }
                binStream.Write(bytPad, 0, bytPad.Length);
            }
                
            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
        /// <summary>
        /// Reads the 30-byte fixed part in Encode order, upper limit before lower, then the NG
        /// code.
        /// </summary>
        public uint Decode(BinaryReader binStream,ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;

            m_btEnable = binStream.ReadByte();
            for (int i = 0; i < 3; i++)
            {
                btReserved[i] = binStream.ReadByte();
            }
            String strNGCode;
            dwVarID = binStream.ReadUInt32();
            //上限
            bValMaxVar = binStream.ReadBoolean();
            fValueMax = binStream.ReadSingle();
            dwValueMaxID = binStream.ReadUInt32();
            //下限
            bValMinVar = binStream.ReadBoolean();
            fValueMin = binStream.ReadSingle();
            dwValueMinID = binStream.ReadUInt32();
            dwResult = binStream.ReadUInt32();

            strNGCode = "";
            // ReadChars takes 32 characters through the reader's encoding, and the array is
            // replaced with the decoded result.
            m_vcNGCode = binStream.ReadChars(32);
            strNGCode = new string(m_vcNGCode);
            strNGCode = strNGCode.Trim("\0".ToCharArray());
            // After trimming NULs from both ends the array can be shorter than 32, for example 2
            // for "AB". Encode then pads it back to 32 bytes.
            m_vcNGCode = strNGCode.ToArray();

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
        /// <summary>
        /// Compares only m_vcchName, as full strings that include any trailing NULs, so names of
        /// different array lengths never match.
        /// </summary>
        public bool bIsSame(NGParameterSt ngParam)
        {
            string strCurName = new string(this.m_vcchName);
            string strAllName = new string(ngParam.m_vcchName);
            if (strCurName.Equals(strAllName))
            {
                return true;
            }
            return false;
        }
    }

    //文件格式一样，但独立存储位置
    public class RecordDetailStSave
    {
        /// <summary>
        /// Record-detail settings: a type byte, three reserved bytes and five uint variable IDs, 24
        /// bytes in all.
        /// </summary>
        public byte btDFDataType;              /**  0--N/A, 离散量数据记录方式，0=基于时解记录，1=基于脉冲记录 */
        public byte[] btReserved;              /**  1-3, 保留用 */
        public uint dwSpeZoneVarID;        /** 特殊区域的类型变量    */
        public uint dwSpeZoneUpperVarID;   /** 特殊区域的上值变量    */
        public uint dwSpeZoneLowerVarID;   /** 特殊区域的下值变量    */
        public uint dwFrequentVarID;   /** 频繁记录控制的标志位，变量ID */
        public uint dwFrequentValueID; /** 频繁记录控制频繁度数值，变量ID */
        
        public RecordDetailStSave()
        {
             btDFDataType = 0;              /**  N/A, 离散量数据记录方式，0=基于时解记录，1=基于脉冲记录 */
             btReserved = new byte[3];              /**  N/A, 保留用 */
             dwSpeZoneVarID = 0;        /** 特殊区域的类型变量    */
             dwSpeZoneUpperVarID = 0;   /** 特殊区域的上值变量    */
             dwSpeZoneLowerVarID = 0;   /** 特殊区域的下值变量    */
             dwFrequentVarID = 0;   /** 频繁记录控制的标志位，变量ID */
             dwFrequentValueID = 0; /** 频繁记录控制频繁度数值，变量ID */
      }
        /// <summary>
        /// Matches Encode: 1 + 3 + 5 × 4 = 24 bytes, counted here as six uints.
        /// </summary>
        public uint getEncodeSize()
        {
            return (sizeof(uint) * 6);
        }
        /// <summary>
        /// Writes the 24 bytes in declaration order and returns the count, and Decode reads them
        /// back in the same order.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            binStream.Write(btDFDataType);
            for (int i = 0; i < 3; i++)
            {
                binStream.Write(btReserved[i]);
            }
            binStream.Write(dwSpeZoneVarID);
            binStream.Write(dwSpeZoneUpperVarID);
            binStream.Write(dwSpeZoneLowerVarID);
            binStream.Write(dwFrequentVarID);
            binStream.Write(dwFrequentValueID);

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;

            btDFDataType = binStream.ReadByte();
            for (int i = 0; i < 3; i++)
            {
                btReserved[i] = binStream.ReadByte();
            }
            dwSpeZoneVarID = binStream.ReadUInt32();
            dwSpeZoneUpperVarID = binStream.ReadUInt32();
            dwSpeZoneLowerVarID = binStream.ReadUInt32();
            dwFrequentVarID = binStream.ReadUInt32();
            dwFrequentValueID = binStream.ReadUInt32();

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }

}
