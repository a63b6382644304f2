/*
 * Converts channel step-test configurations to and from a binary stream, and copies them between
 * two holder classes with largely the same content. Encode writes a fixed header, the step list,
 * then a series of sections. Each list section starts with a uint element count that is first
 * written as 0 and then patched by seeking back, so the writer's stream must be seekable. Decode
 * reads the same sections in the same order and feeds the header's version into the sub-decoders.
 * The DBC properties section is read before the message sub-packs because its transmission mode
 * selects how those sub-packs are decoded. StepInfoTS and UnStepInfoTS share the layout only up to
 * the work-parameter section, and Chl holds channel identity fields that it formats and compares.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
namespace PridaLix
{
    /// <summary>
    /// Its layout matches StepInfoTS up to the work parameters. After that it writes a
    /// parameter-name list and the DBC path as 256 chars, with no NG, auto-capacity or LED
    /// sections, so a buffer from one class cannot be decoded by the other.
    /// </summary>
    class UnStepInfoTS
    {
        public byte m_btDevType;//设备种类
        /// <summary>
        /// Encode writes this byte, but Decode reads and discards it, so after a decode it keeps
        /// the value set by the constructor.
        /// </summary>
        private byte m_btVerBranch;
        private ushort m_wVerSWJ;
        /// <summary>
        /// Round-tripped as a single byte placed directly after the version field.
        /// </summary>
        private byte m_btResetStepCount;
        #region 测试工艺
        public List<StepInfoT> m_vcStep = new List<StepInfoT>();//工步测试工艺参数
        public List<byte> m_vcStepBgLine = new List<byte>();
        #endregion

        #region 唯一标识
        /// <summary>
        /// Declared as ulong, but Encode casts it to uint and Decode reads a UInt32, so only the
        /// low 32 bits survive a round trip; the same holds for m_dwUnitNuid.
        /// </summary>
        public ulong m_dwMidNuid;//指定一台计算机中的所有通道唯一ID
        public ulong m_dwUnitNuid;//本台设备的唯一ID
        public byte m_btUnitID;//本台设备在主机列表的位置序列0-255
        public byte m_btPhyChlID;//设备内部部的通道编号，从0开始
        public uint m_dwBarcodeID;//产品条码，如果导入设备系统则该ID等于设备编号 
        #endregion

        public RecordDataStS m_RecordDataStS;//保存规划内容
        public RTDataStS m_RTDataStS;//保存Runtime规划内容
        public ConstomVarS m_ConstomVarS;//保存自定义变量集合的规划内容

        #region 电池参数
        public DBCFilePros m_StDBCFilePros;//电池参数
        public MsgSubPackTS m_MsgPackTS;//电池参数对应变量
        public List<st_ErrorRcr> m_ErrorRcr = new List<st_ErrorRcr>();

        #region 控制模式
        public DBTestInfoExpand m_DBTestInfoExpand;//工作参数
        /// <summary>
        /// Starts as 256 NUL chars. Decode replaces it with a trimmed, usually shorter array, and
        /// Encode pads it back to 256 chars.
        /// </summary>
        public char[] chDBCFileFullPath;//电池参数所在的位置
        #endregion
        #endregion
        /// <summary>
        /// Serialized after the work parameters. Neither Trans method copies it, so it keeps its
        /// own contents when data moves between the two classes.
        /// </summary>
        public List<ParamName> m_ParamNameIDS = new List<ParamName>();

        /// <summary>
        /// The parameter is ignored. Every section holder is created here, so Encode, Decode and
        /// the Trans methods can dereference them without null checks.
        /// </summary>
        public UnStepInfoTS(int param = 0)
        {
            m_btVerBranch = 0;
            m_dwBarcodeID = 0;
            m_RTDataStS = new RTDataStS();
            m_ConstomVarS = new ConstomVarS();
            m_MsgPackTS = new MsgSubPackTS();
            m_StDBCFilePros = new DBCFilePros();
            m_DBTestInfoExpand = new DBTestInfoExpand();
            m_RecordDataStS = new RecordDataStS();
            chDBCFileFullPath = new char[256];
        }

        /// <summary>
        /// Copies the identity fields and every section list from a StepInfoTS. The elements are
        /// added as they are, without any clone call, and m_StDBCFilePros, m_DBTestInfoExpand and
        /// the path array are assigned directly, so the path array is then shared by both objects.
        /// m_btDevType and m_ParamNameIDS are left unchanged, and the source's NG, auto-capacity
        /// and LED data have no counterpart here.
        /// </summary>
        public void TransToUnStepInfoTS(StepInfoTS stepInfoT)
        {
            //设备唯一ID
            m_dwMidNuid = stepInfoT.m_dwMidNuid;//指定一台计算机中的所有通道ID
            m_dwUnitNuid = stepInfoT.m_dwUnitNuid;//本台设备的唯一ID
            m_btUnitID = stepInfoT.m_btUnitID;//本台设备在主机列表的位置序列0-255
            m_btPhyChlID = stepInfoT.m_btPhyChlID;//本台设备内部部的通道编号，从1开始
            m_dwBarcodeID = stepInfoT.m_dwBarcodeID;//产品条码，如果导入设备系统则该ID等于设备编号

            // Clearing first lets repeated calls replace the contents instead of appending
            // duplicates; the same pattern is used for each list below.
            m_vcStep.Clear();
            for (int i = 0; i < stepInfoT.m_vcStep.Count; ++i)
            {
                m_vcStep.Add(stepInfoT.m_vcStep[i]);
            }

            m_RecordDataStS.m_vcRecordDataSt.Clear();
            for (int i = 0; i < stepInfoT.m_RecordDataStS.m_vcRecordDataSt.Count; i++)
            {
                m_RecordDataStS.m_vcRecordDataSt.Add(stepInfoT.m_RecordDataStS.m_vcRecordDataSt[i]);
            }

            m_RTDataStS.m_vcRTDataSt.Clear();
            for (int i = 0; i < stepInfoT.m_RTDataStS.m_vcRTDataSt.Count; i++)
            {
                m_RTDataStS.m_vcRTDataSt.Add(stepInfoT.m_RTDataStS.m_vcRTDataSt[i]);
            }


            m_ConstomVarS.m_vcConstomVar.Clear();
            for (int i = 0; i < stepInfoT.m_ConstomVarS.m_vcConstomVar.Count; i++)
            {
                m_ConstomVarS.m_vcConstomVar.Add(stepInfoT.m_ConstomVarS.m_vcConstomVar[i]);
            }

            //工步电池对接
            m_StDBCFilePros = stepInfoT.m_StDBCFilePros;
            m_MsgPackTS.m_vcMsgSubPackT.Clear();
            for (int i = 0; i < stepInfoT.m_MsgPackTS.m_vcMsgSubPackT.Count; ++i)
            {
                m_MsgPackTS.m_vcMsgSubPackT.Add(stepInfoT.m_MsgPackTS.m_vcMsgSubPackT[i]);
            }

            m_DBTestInfoExpand = stepInfoT.m_DBTestInfoExpand;
            // After this assignment both objects refer to the same char array, so an edit through
            // one is visible through the other.
            chDBCFileFullPath = stepInfoT.chDBCFileFullPath;
        }

        /// <summary>
        /// Mirrors TransToUnStepInfoTS in the other direction. It fills the identity fields and
        /// section lists of stepInfoT and leaves its device type, version, NG, auto-capacity and
        /// LED fields as they were. stepInfoT and its section holders must not be null.
        /// </summary>
        public void TransUnToStepInfoTS(ref StepInfoTS stepInfoT)
        {
            //设备唯一ID
            stepInfoT.m_dwMidNuid = m_dwMidNuid;//指定一台计算机中的所有通道ID
            stepInfoT.m_dwUnitNuid = m_dwUnitNuid;//本台设备的唯一ID
            stepInfoT.m_btUnitID = m_btUnitID;//本台设备在主机列表的位置序列0-255
            stepInfoT.m_btPhyChlID = m_btPhyChlID;//本台设备内部部的通道编号，从1开始
            stepInfoT.m_dwBarcodeID = m_dwBarcodeID;//产品条码，如果导入设备系统则该ID等于设备编号

            stepInfoT.m_vcStep.Clear();
            for (int i = 0; i < m_vcStep.Count; ++i)
            {
                stepInfoT.m_vcStep.Add(m_vcStep[i]);
            }

            stepInfoT.m_RecordDataStS.m_vcRecordDataSt.Clear();
            for (int i = 0; i < m_RecordDataStS.m_vcRecordDataSt.Count; i++)
            {
                stepInfoT.m_RecordDataStS.m_vcRecordDataSt.Add(m_RecordDataStS.m_vcRecordDataSt[i]);
            }

            stepInfoT.m_RTDataStS.m_vcRTDataSt.Clear();
            for (int i = 0; i < m_RTDataStS.m_vcRTDataSt.Count; ++i)
            {
                stepInfoT.m_RTDataStS.m_vcRTDataSt.Add(m_RTDataStS.m_vcRTDataSt[i]);
            }


            stepInfoT.m_ConstomVarS.m_vcConstomVar.Clear();
            for (int i = 0; i < m_ConstomVarS.m_vcConstomVar.Count; ++i)
            {
                stepInfoT.m_ConstomVarS.m_vcConstomVar.Add(m_ConstomVarS.m_vcConstomVar[i]);
            }

            //工步电池对接
            stepInfoT.m_StDBCFilePros = m_StDBCFilePros;
            stepInfoT.m_MsgPackTS.m_vcMsgSubPackT.Clear();
            for (int i = 0; i < m_MsgPackTS.m_vcMsgSubPackT.Count; ++i)
            {
                stepInfoT.m_MsgPackTS.m_vcMsgSubPackT.Add(m_MsgPackTS.m_vcMsgSubPackT[i]);
            }

            stepInfoT.m_DBTestInfoExpand = m_DBTestInfoExpand;
            stepInfoT.chDBCFileFullPath = chDBCFileFullPath;
        }

        //Total Len:与测试程序渠道的长度（m_ControlBufDestLen:保存在主机中的长度，工步个数是255
        public int Encode(BinaryWriter binStream, ref string strError)//2048  , MAX_STEP_TIME_TOTAL
        {
            // Start offset used to compute the returned length. The header takes 19 bytes: device
            // type 1, branch 1, version 2, reset count 1, MidNuid 4, UnitNuid 4, unit 1, physical
            // channel 1, barcode 4.
            long lEncodeBegin = binStream.BaseStream.Position;
            binStream.Write(m_btDevType);
            binStream.Write(m_btVerBranch);
            // The version is always this constant, whatever m_wVerSWJ holds. The same constant is
            // passed to every sub-encoder, and it is the highest version Decode accepts.
            binStream.Write((ushort)(EnumVerSWJ.eVerSWJ_9_1_5_7));
            binStream.Write(m_btResetStepCount);
            binStream.Write((uint)(m_dwMidNuid));
            binStream.Write((uint)(m_dwUnitNuid));
            binStream.Write(m_btUnitID);
            binStream.Write(m_btPhyChlID);
            binStream.Write(m_dwBarcodeID);

            // Steps have no length prefix of their own, so the count written here is what tells
            // Decode how many to read. Decode rejects any count above 255.
            binStream.Write((uint)m_vcStep.Count);
            int iRa = 0;
            for (int i = 0; i < m_vcStep.Count; i++)
            {
                iRa = m_vcStep[i].Encode(binStream, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError);
                // A failing step ends the encode with 0. Bytes already written stay in the stream,
                // so the caller has to discard it.
                if (0 == iRa)
                {
                    return 0;//EM_FUNRET_PARAMERR
                }
            }

            //Begein 5.记录数据格式相关
            //Begein-RecordDataSt
            uint uiParamRa = 0;
            // Back-patch pattern: note the offset, write a placeholder 0, encode the elements
            // while counting them, seek back to write the count, then return to the end. For
            // example, with 3 records, placeholder 0 at offset P and the loop ending at E, 3 is
            // written at P and writing resumes at E.
            long lEncodeHeaderPos = binStream.BaseStream.Position;
            long lEncodeEnd = 0;
            long lSaveCurPos = 0;

            binStream.Write((uint)0);
            uint uiRa = 0;
            for (int i = 0; i < m_RecordDataStS.m_vcRecordDataSt.Count; i++)
            {
                uiRa++;
                lSaveCurPos = binStream.BaseStream.Position;
                m_RecordDataStS.m_vcRecordDataSt[i].Encode(binStream, ref strError);
                lEncodeEnd = binStream.BaseStream.Position;
            }

            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            //End-RecordDataSt

            //Begein-RTDataSt
            lEncodeHeaderPos = binStream.BaseStream.Position;
            binStream.Write((uint)0);
            uiRa = 0;
            for (int i = 0; i < m_RTDataStS.m_vcRTDataSt.Count; i++)
            {
                uiRa++;
                // The trailing true must match the true Decode passes to RTDataSt.Decode, or the
                // element layouts will disagree.
                m_RTDataStS.m_vcRTDataSt[i].Encode(binStream, ref strError, true);
            }
            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);

            //End-RTDataSt

            //Begin-ConstomVarS
            //RecordDataSt.m_vcRecordDataSt之外的自定义变量长度
            lEncodeHeaderPos = binStream.BaseStream.Position;
            binStream.Write((uint)0);
            uiRa = 0;
            for (int i = 0; i < m_ConstomVarS.m_vcConstomVar.Count; i++)
            {
                // Only the two customer types listed are written; any other source type is skipped
                // and not counted. For example, 5 variables of which 2 have another type produce a
                // count of 3. Decode then rebuilds the list holding only those 3.
                if (m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar
                    || m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)//工步没有ResetDel
                {
                    uiRa++;
                    m_ConstomVarS.m_vcConstomVar[i].Encode(binStream, ref strError);
                }
            }
            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            //End-ConstomVarS

            //电池参数相关
            m_StDBCFilePros.Encode(binStream, ref strError);

            //电池对应变量管理结构体
            lEncodeHeaderPos = binStream.BaseStream.Position;
            // Each sub-pack is encoded with the transmission mode taken from the DBC properties
            // written just before it. Decode reads that section first to recover the mode, so the
            // two sections cannot swap places.
            binStream.Write((uint)0);
            uiRa = 0;

            for (int i = 0; i < m_MsgPackTS.m_vcMsgSubPackT.Count; i++)
            {
                uiRa++;

                m_MsgPackTS.m_vcMsgSubPackT[i].Encode(binStream, m_StDBCFilePros.m_StDBCPros.m_btTrafMode, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, true);
            }

            lEncodeEnd = binStream.BaseStream.Position;

            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);

            //工作参数
            m_DBTestInfoExpand.Encode(binStream, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError);
            lEncodeEnd = binStream.BaseStream.Position;

            //自定义参数
            lEncodeHeaderPos = binStream.BaseStream.Position;
            binStream.Write((uint)0);
            uiRa = 0;

            for (int i = 0; i < m_ParamNameIDS.Count; i++)
            {
                uiRa++;
                uiParamRa = m_ParamNameIDS[i].Encode(binStream, ref strError);
                // A parameter name reporting 0 ends the encode, sets strError and returns 0.
                if (uiParamRa == 0)
                {
                    strError = "stepInfo打包失败!";
                    return 0;
                }
            }

            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);

            //电池参数路径
            int iDbcFileLen = 256 - chDBCFileFullPath.Length;
            // BinaryWriter writes these chars in its own encoding, so the field takes 256 bytes
            // only with a single-byte encoding. Decode reads the field back as 256 chars with the
            // reader's encoding.
            binStream.Write(chDBCFileFullPath, 0, chDBCFileFullPath.Length);

            if (iDbcFileLen > 0)
            {
                char[] chNull = new char[iDbcFileLen];
                for (int i = 0; i < chNull.Length; ++i)
                {
                    chNull[i] = '\0';
                }
                binStream.Write(chNull, 0, chNull.Length);
            }

            // lEncodeEnd was last set after the parameter-name section, so this figure does not
            // include the path chars written afterwards.
            return (int)(lEncodeEnd - lEncodeBegin);
        }

        //Total Len:与测试程序渠道的长度（m_ControlBufDestLen:保存在主机中的长度，工步个数最大
        public int Decode(BinaryReader binStream, ref string strError)//2048  , MAX_STEP_TIME_TOTAL
        {
            // Reads the sections in the order Encode writes them. On failure it returns 0 with
            // strError set and leaves the sections filled so far in place; on success it returns
            // the number of bytes consumed.
            long lDecodeBegin = binStream.BaseStream.Position;
            m_btDevType = binStream.ReadByte();
            // The version branch byte is skipped; m_btVerBranch is not updated.
            binStream.ReadByte();
            EnumVerSWJ eVerSWJ = EnumVerSWJ.eVerSWJ_9_0_1;
            eVerSWJ = (EnumVerSWJ)binStream.ReadUInt16();
            // A stream version numerically above 9_1_5_7 is reported through Trace.Assert and
            // rejected with 0. Lower versions are accepted and passed to the sub-decoders so they
            // can read older layouts.
            if ((int)eVerSWJ > (int)EnumVerSWJ.eVerSWJ_9_1_5_7)
            {
                Trace.Assert(false, "软件版本过低");
                return 0;
            }
            m_btResetStepCount = binStream.ReadByte();
            //设备唯一ID
            m_dwMidNuid = binStream.ReadUInt32();//指定一台计算机中的所有通道ID
            m_dwUnitNuid = binStream.ReadUInt32();//本台设备的唯一ID
            m_btUnitID = binStream.ReadByte();//本台设备在主机列表的位置序列0-255
            m_btPhyChlID = binStream.ReadByte();//本台设备内部部的通道编号，从1开始
            m_dwBarcodeID = binStream.ReadUInt32();//产品条码，如果导入设备系统则该ID等于设备编号

            uint uiStepCnt = binStream.ReadUInt32();
            // The count is checked before any step is built. A count of 300, for example, returns
            // 0 with an error message and reads nothing more.
            if (uiStepCnt > 255)
            {
                strError = "工步数过多";
                return 0;
            }
            int iRa = 0;
            m_vcStep.Clear();
            for (int i = 0; i < uiStepCnt; ++i)
            {
                StepInfoT stepInfoT = new StepInfoT();
                iRa = stepInfoT.Decode(binStream, eVerSWJ, ref strError);
                if (0 == iRa)
                {
                    strError = "stepInfo解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_vcStep.Add(stepInfoT);
            }

            //Begein 5.记录数据格式相关
            //Begein-RecordDataSt
            uint uiTotalLen = 0;
            // This value is an element count, not a byte length; it is the count Encode patched in
            // at the start of the section.
            uiTotalLen = binStream.ReadUInt32();

            m_RecordDataStS.m_vcRecordDataSt.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                RecordDataSt recordDataSt = new RecordDataSt();
                iRa = (int)recordDataSt.Decode(binStream, eVerSWJ, ref strError);
                if (0 == iRa)
                {
                    strError = "记录数据格式解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_RecordDataStS.m_vcRecordDataSt.Add(recordDataSt);
            }
            //End-RecordDataSt

            //Begein-RTDataSt
            uiTotalLen = binStream.ReadUInt32();
            m_RTDataStS.m_vcRTDataSt.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                RTDataSt rtDataSt = new RTDataSt();
                iRa = (int)rtDataSt.Decode(binStream, ref strError, true);
                if (0 == iRa)
                {
                    strError = "RT解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_RTDataStS.m_vcRTDataSt.Add(rtDataSt);
            }
            //End-RTDataSt

            //Begin-ConstomVarS
            //RecordDataSt.m_vcRecordDataSt之外的自定义变量长度
            uiTotalLen = binStream.ReadUInt32();
            m_ConstomVarS.m_vcConstomVar.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                ConstomVar constomVar = new ConstomVar();
                iRa = constomVar.Decode(binStream, ref strError);
                if (0 == iRa)
                {
                    strError = "ConstomVar解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_ConstomVarS.m_vcConstomVar.Add(constomVar);
            }
            //End-ConstomVarS

            //电池参数相关
            TagBusType eModeType = TagBusType.eModeInvalid;
            // Must come before the sub-pack loop, because m_btTrafMode, read here, selects the
            // decoding protocol for every sub-pack.
            m_StDBCFilePros.Decode(binStream, ref strError);
            eModeType = m_StDBCFilePros.m_StDBCPros.m_btTrafMode;//指定解码协议

            //电池对应变量管理结构体
            uiTotalLen = binStream.ReadUInt32();
            m_MsgPackTS.m_vcMsgSubPackT.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                MsgSubPackT msgSubPackT = new MsgSubPackT();
                iRa = (int)msgSubPackT.Decode(binStream, eModeType, eVerSWJ, ref strError, true);
                if (0 == iRa)
                {
                    strError = "MsgSubPackT解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_MsgPackTS.m_vcMsgSubPackT.Add(msgSubPackT);
            }

            // Work parameters are decoded with the version found in the stream, matching the
            // position Encode gives them.
            m_DBTestInfoExpand.Decode(binStream, eVerSWJ, ref strError);

            //自定义参数
            uiTotalLen = binStream.ReadUInt32();
            m_ParamNameIDS.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                ParamName param = new ParamName();
                iRa = param.Decode(binStream, ref strError);
                if (0 == iRa)
                {
                    strError = "ParamName解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_ParamNameIDS.Add(param);
            }
            string strTmp = "";
            // Exactly 256 chars are read, and NULs are trimmed from both ends. For example, an
            // 8-char path followed by 248 NULs becomes an 8-element array, which Encode pads back
            // to 256.
            chDBCFileFullPath = binStream.ReadChars(256);
            strTmp = new string(chDBCFileFullPath);
            strTmp = strTmp.Trim("\0".ToCharArray());
            chDBCFileFullPath = strTmp.ToArray();

            // Unlike Encode, this length covers everything read, including the 256-char path
            // field.
            return (int)(binStream.BaseStream.Position - lDecodeBegin);
        }
    }

    /// <summary>
    /// Fuller form of the configuration. On top of the shared sections it carries NG parameters,
    /// auto-capacity settings and LED parameters, and it stores the DBC path as 256 bytes instead
    /// of chars.
    /// </summary>
    public class StepInfoTS
    {
        public byte m_btDevType;//设备种类
        private byte m_btVerBranch;
        /// <summary>
        /// Set by Decode to the version found in the stream. Encode does not read it and always
        /// writes 9_1_5_7.
        /// </summary>
        public ushort m_wVerSWJ;

        private byte m_btResetStepCount;
        #region 电池参数

        #region 测试工艺
        public List<StepInfoT> m_vcStep = new List<StepInfoT>();//工步测试工艺参数
        public List<byte> m_vcStepBgLine = new List<byte>();
        #endregion
        #region 安全保护
        public List<st_ErrorRcr> m_ErrorRcr = new List<st_ErrorRcr>();
        #endregion
        #region 唯一标识
        public ulong m_dwMidNuid;//指定一台计算机中的所有通道唯一ID
        public ulong m_dwUnitNuid;//本台设备的唯一ID
        public byte m_btUnitID;//本台设备在主机列表的位置序列0-255
        public byte m_btPhyChlID;//设备内部部的通道编号，从0开始
        public uint m_dwBarcodeID;//产品条码，如果导入设备系统则该ID等于设备编号 
        #endregion

        #region 控制模式
        public DBTestInfoExpand m_DBTestInfoExpand;//工作参数
        public char[] chDBCFileFullPath;//电池参数所在的位置
        #endregion
        #endregion

        public RecordDataStS m_RecordDataStS;//保存规划内容
        public RTDataStS m_RTDataStS;//保存Runtime规划内容
        public ConstomVarS m_ConstomVarS;//保存自定义变量集合的规划内容

        #region 电池参数
        public DBCFilePros m_StDBCFilePros;//电池参数
        public MsgSubPackTS m_MsgPackTS;

        #region 控制模式
        public NGParameterStS m_NgParameters;//异常参数
        public SetSMBStS m_SetSMBsts;//自动计容
        public LEDPrm m_LEDPrm;
        #endregion
        #endregion

        /// <summary>
        /// The parameter is ignored. All section holders, including the NG, auto-capacity and LED
        /// holders, are created here so the codec methods can use them directly.
        /// </summary>
        public StepInfoTS(int param = 0)
        {
            m_btVerBranch = 0;
            m_dwBarcodeID = 0;
            m_RTDataStS = new RTDataStS();
            m_ConstomVarS = new ConstomVarS();
            m_MsgPackTS = new MsgSubPackTS();
            m_StDBCFilePros = new DBCFilePros();
            m_DBTestInfoExpand = new DBTestInfoExpand();
            m_RecordDataStS = new RecordDataStS();
            m_NgParameters = new NGParameterStS();
            m_SetSMBsts = new SetSMBStS();
            m_LEDPrm = new LEDPrm();
            chDBCFileFullPath = new char[256];
        }

        private string ToStr()
        {
            string strRet = "";
            return strRet;
        }

        /// <summary>
        /// MemberwiseClone copies every field by reference, and only m_vcStep is then rebuilt from
        /// per-step clones. Every other list, section object and the path array stay shared with
        /// the original, so changing them through the clone also changes the source. ref lets the
        /// method replace the caller's variable.
        /// </summary>
        public void DeepCloneBySelf(ref StepInfoTS stepTDst)
        {
            stepTDst = (StepInfoTS)MemberwiseClone();
            stepTDst.m_vcStep = new List<StepInfoT>();
            for (int i = 0; i < m_vcStep.Count(); i++)
            {
                StepInfoT step = new StepInfoT();
                m_vcStep[i].DeepCloneBySelf(ref step);
                stepTDst.m_vcStep.Add(step);
            }
        }

        //Total Len:与测试程序渠道的长度（m_ControlBufDestLen:保存在主机中的长度，工步个数是255
        public int Encode(BinaryWriter binStream, bool bResetStep, ref string strError)//2048  , MAX_STEP_TIME_TOTAL
        {
            // Shares its layout with UnStepInfoTS up to the work parameters, then writes NG
            // parameters, auto-capacity, a fixed 256-byte path and the LED parameters. bResetStep
            // only changes which custom variables are written.
            long lEncodeBegin = binStream.BaseStream.Position;
            binStream.Write(m_btDevType);
            binStream.Write(m_btVerBranch);
            binStream.Write((ushort)(EnumVerSWJ.eVerSWJ_9_1_5_7));
            binStream.Write(m_btResetStepCount);
            binStream.Write((uint)(m_dwMidNuid));
            binStream.Write((uint)(m_dwUnitNuid));
            binStream.Write(m_btUnitID);
            binStream.Write(m_btPhyChlID);
            binStream.Write(m_dwBarcodeID);

            binStream.Write((uint)m_vcStep.Count);
            int iRa = 0;
            for (int i = 0; i < m_vcStep.Count; i++)
            {
                iRa = m_vcStep[i].Encode(binStream, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError);
                if (0 == iRa)
                {
                    return 0;//EM_FUNRET_PARAMERR
                }
            }

            //Begein 5.记录数据格式相关
            //Begein-RecordDataSt
            long lEncodeHeaderPos = binStream.BaseStream.Position;
            long lEncodeEnd = 0;
            long lSaveCurPos = 0;

            binStream.Write((uint)0);
            uint uiRa = 0;
            for (int i = 0; i < m_RecordDataStS.m_vcRecordDataSt.Count; i++)
            {
                uiRa++;
                lSaveCurPos = binStream.BaseStream.Position;
                m_RecordDataStS.m_vcRecordDataSt[i].Encode(binStream, ref strError);
                lEncodeEnd = binStream.BaseStream.Position;
            }

            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            //End-RecordDataSt

            //Begein-RTDataSt
            lEncodeHeaderPos = binStream.BaseStream.Position;
            binStream.Write((uint)0);
            uiRa = 0;
            for (int i = 0; i < m_RTDataStS.m_vcRTDataSt.Count; i++)
            {
                uiRa++;
                m_RTDataStS.m_vcRTDataSt[i].Encode(binStream, ref strError, true);
            }

            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            //End-RTDataSt

            //Begin-ConstomVarS 
            //RecordDataSt.m_vcRecordDataSt之外的自定义变量长度
            lEncodeHeaderPos = binStream.BaseStream.Position;
            binStream.Write((uint)0);
            uiRa = 0;
            for (int i = 0; i < m_ConstomVarS.m_vcConstomVar.Count; i++)
            {
                // Variables of the ResetDel type are written only when bResetStep is true. The
                // stream does not record which flag was used; Decode simply reads back whatever
                // count was written.
                if (m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar
                    || m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun
                    || (m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel && bResetStep)
                    )
                {
                    uiRa++;
                    m_ConstomVarS.m_vcConstomVar[i].Encode(binStream, ref strError);
                }
            }
            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            //End-ConstomVarS

            //电池参数相关
            m_StDBCFilePros.Encode(binStream, ref strError);

            //电池对应变量管理结构体
            lEncodeHeaderPos = binStream.BaseStream.Position;
            binStream.Write((uint)0);
            uiRa = 0;
            for (int i = 0; i < m_MsgPackTS.m_vcMsgSubPackT.Count; i++)
            {
                uiRa++;
                // As in UnStepInfoTS, the sub-packs use the transmission mode from the DBC section
                // written just before them.
                m_MsgPackTS.m_vcMsgSubPackT[i].Encode(binStream, m_StDBCFilePros.m_StDBCPros.m_btTrafMode, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, true);
            }

            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeHeaderPos, SeekOrigin.Begin);
            binStream.Write((uint)(uiRa));
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);

            m_DBTestInfoExpand.Encode(binStream, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError);

            //异常保护参数（电压异常、温度异常）
            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            m_NgParameters.Encode(binStream, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError);
            lEncodeEnd = binStream.BaseStream.Position;

            //自动计容
            lEncodeEnd = binStream.BaseStream.Position;
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            m_SetSMBsts.Encode(binStream, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError);
            lEncodeEnd = binStream.BaseStream.Position;

            //电池参数路径
            string dbcFileFullPath;
            // The path is converted with the system default code page into a fixed 256-byte field;
            // encoded bytes beyond 256 are dropped.
            dbcFileFullPath = new string(chDBCFileFullPath);
            byte[] dbcFilePathByte;
            byte[] tmpFilePathByte = new byte[256];

            // Encoding.Default is the ANSI code page on .NET Framework and UTF-8 on .NET Core and
            // later. Decode uses the same property, so a round trip on one runtime and machine
            // gives back the same text.
            dbcFilePathByte = System.Text.Encoding.Default.GetBytes(dbcFileFullPath);
            Array.Clear(tmpFilePathByte, 0, tmpFilePathByte.Length);
            Array.Copy(dbcFilePathByte, tmpFilePathByte, Math.Min(dbcFilePathByte.Length, tmpFilePathByte.Length));

            // The field is always exactly 256 bytes. A path whose encoded form fills all 256 bytes
            // has no terminating zero, which Decode handles because it reads a fixed width.
            binStream.Write(tmpFilePathByte, 0, 256);
            lEncodeEnd = binStream.BaseStream.Position;

            //LED闪烁参数
            binStream.BaseStream.Seek(lEncodeEnd, SeekOrigin.Begin);
            m_LEDPrm.Encode(binStream, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError);
            lEncodeEnd = binStream.BaseStream.Position;
            // Unlike UnStepInfoTS, this length covers the path and the LED section, since
            // lEncodeEnd is updated after each of them.
            return (int)(lEncodeEnd - lEncodeBegin);
        }

        //Total Len:与测试程序渠道的长度（m_ControlBufDestLen:保存在主机中的长度，工步个数最大
        public int Decode(BinaryReader binStream, ref string strError)//2048  , MAX_STEP_TIME_TOTAL
        {
            // Mirror of Encode. It returns 0 with strError set on failure, and otherwise returns
            // the number of bytes consumed.
            long lDecodeBegin = binStream.BaseStream.Position;
            m_btDevType = binStream.ReadByte();
            binStream.ReadByte();
            EnumVerSWJ eVerSWJ = EnumVerSWJ.eVerSWJ_9_0_1;
            eVerSWJ = (EnumVerSWJ)binStream.ReadUInt16();
            if ((int)eVerSWJ > (int)EnumVerSWJ.eVerSWJ_9_1_5_7)
            {
                Trace.Assert(false, "软件版本过低");
                return 0;
            }
            // Stored only after the version check passes, so this field holds only versions at or
            // below 9_1_5_7.
            m_wVerSWJ = (ushort)eVerSWJ;
            m_btResetStepCount = binStream.ReadByte();
            //设备唯一ID
            m_dwMidNuid = binStream.ReadUInt32();//指定一台计算机中的所有通道ID
            m_dwUnitNuid = binStream.ReadUInt32();//本台设备的唯一ID
            m_btUnitID = binStream.ReadByte();//本台设备在主机列表的位置序列0-255
            m_btPhyChlID = binStream.ReadByte();//本台设备内部部的通道编号，从0开始
            m_dwBarcodeID = binStream.ReadUInt32();//产品条码，如果导入设备系统则该ID等于设备编号

            uint uiStepCnt = binStream.ReadUInt32();
            if (uiStepCnt > 255)
            {
                strError = "工步数过多";
                return 0;
            }
            int iRa = 0;
            m_vcStep.Clear();
            for (int i = 0; i < uiStepCnt; ++i)
            {
                StepInfoT stepInfoT = new StepInfoT();
                iRa = stepInfoT.Decode(binStream, eVerSWJ, ref strError);
                if (0 == iRa)
                {
                    strError = "stepInfo解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_vcStep.Add(stepInfoT);
            }

            //Begein 5.记录数据格式相关
            //Begein-RecordDataSt
            uint uiTotalLen = 0;

            uiTotalLen = binStream.ReadUInt32();
            m_RecordDataStS.m_vcRecordDataSt.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                RecordDataSt recordDataSt = new RecordDataSt();
                iRa = (int)recordDataSt.Decode(binStream, eVerSWJ, ref strError);
                if (0 == iRa)
                {
                    strError = "记录数据格式解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_RecordDataStS.m_vcRecordDataSt.Add(recordDataSt);
            }
            //End-RecordDataSt

            //Begein-RTDataSt
            uiTotalLen = binStream.ReadUInt32();
            m_RTDataStS.m_vcRTDataSt.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                RTDataSt rtDataSt = new RTDataSt();
                iRa = (int)rtDataSt.Decode(binStream, ref strError, true);
                if (0 == iRa)
                {
                    strError = "RT解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_RTDataStS.m_vcRTDataSt.Add(rtDataSt);
            }
            //End-RTDataSt

            //Begin-ConstomVarS 
            //RecordDataSt.m_vcRecordDataSt之外的自定义变量长度
            uiTotalLen = binStream.ReadUInt32();

            m_ConstomVarS.m_vcConstomVar.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                ConstomVar constomVar = new ConstomVar();
                iRa = constomVar.Decode(binStream, ref strError);
                if (0 == iRa)
                {
                    strError = "ConstomVar解包失败";
                    return 0;//EM_FUNRET_PARAMERR
                }

                m_ConstomVarS.m_vcConstomVar.Add(constomVar);
            }
            //End-ConstomVarS

            //电池参数相关
            TagBusType eModeType = TagBusType.eModeInvalid;
            m_StDBCFilePros.Decode(binStream, ref strError);
            eModeType = m_StDBCFilePros.m_StDBCPros.m_btTrafMode;//指定解码协议

            //电池对应变量管理结构体
            uiTotalLen = binStream.ReadUInt32();
            m_MsgPackTS.m_vcMsgSubPackT.Clear();
            for (int i = 0; i < uiTotalLen; ++i)
            {
                MsgSubPackT msgSubPackT = new MsgSubPackT();
                iRa = ((msgSubPackT.Decode(binStream, eModeType, eVerSWJ, ref strError, true)));
                if (0 == iRa)
                {
                    strError = "MsgSubPackT Decode Error";
                    return 0;//EM_FUNRET_PARAMERR
                }
                m_MsgPackTS.m_vcMsgSubPackT.Add(msgSubPackT);
            }
            // With no sub-packs in the stream, the record formats are checked instead. A record
            // whose variable ID has 0x03 or 0x02 in its top byte makes the decode fail. For
            // example, 0x0300001A masked with 0xFF000000 gives 0x03000000 and matches, while
            // 0x0100001A does not.
            if (uiTotalLen <= 0)
            {
                uint uiTmpVarID = 0;
                bool bDbcVarExist = false;
                for (int i = 0; i < m_RecordDataStS.m_vcRecordDataSt.Count; i++)
                {
                    uiTmpVarID = m_RecordDataStS.m_vcRecordDataSt[i].dwVarID;
                    uiTmpVarID &= 0xFF000000u;
                    if (0x03000000u == uiTmpVarID
                        || 0x02000000u == uiTmpVarID)
                    {
                        bDbcVarExist = true;
                        break;
                    }
                }

                if (bDbcVarExist)
                {
                    strError = "DBC File MsgSubPack Decode Error!";
                    return 0;
                }
            }

            // These sections must be read in the order Encode writes them: work parameters, NG
            // parameters, auto-capacity, path, then LED.
            m_DBTestInfoExpand.Decode(binStream, eVerSWJ, ref strError);
            m_NgParameters.Decode(binStream, eVerSWJ, ref strError);
            m_SetSMBsts.Decode(binStream, eVerSWJ, ref strError);
            string strTmp = "";
            byte[] chTmp = new byte[256];
            // ReadBytes can return fewer than 256 bytes at the end of the stream; the shorter
            // array is then decoded as it is.
            chTmp = binStream.ReadBytes(256);
            strTmp = System.Text.Encoding.Default.GetString(chTmp);
            // Trimming NULs from both ends removes the zero padding, so the array holds only the
            // path characters.
            strTmp = strTmp.Trim("\0".ToCharArray());
            chDBCFileFullPath = strTmp.ToArray();

            m_LEDPrm.Decode(binStream, eVerSWJ, ref strError);
            return (int)(binStream.BaseStream.Position - lDecodeBegin);
        }
    }

    /// <summary>
    /// Identifies one channel through device, host-list, physical and auxiliary indices, and can
    /// format and compare those fields.
    /// </summary>
    public class Chl
    {
        public byte m_btDevType;//设备种类

        public uint m_dwMidNuid;//指定一台计算机中的所有通道ID；最低字节：0

        public ushort m_wDevId;

        public byte m_btVerBranch;

        public ushort m_wVerSWJ;
        public uint m_dwUnitNuid;//本台设备的唯一ID
        public byte m_btUnitID;//本台设备在监控系统中的位置序列0-255
        public byte m_btPhyChlID;//本台设备内部部的通道编号，从0开始
        public byte m_btChlIDRow;
        public byte m_btChlIDCol;
        public byte m_btChlIDAuxChlIndex;//0号通道，主匝；1号通道  副匝

        /// <summary>
        /// The argument is ignored, and every identity field starts at zero.
        /// </summary>
        public Chl(int flg = 0)
        {
            m_wDevId = 0;
            m_btDevType = 0;
            m_btVerBranch = 0;
            m_dwMidNuid = 0;
            m_dwUnitNuid = 0;
            m_btUnitID = 0;
            m_btPhyChlID = 0;
            m_btChlIDRow = 0;
            m_btChlIDCol = 0;
            m_btChlIDAuxChlIndex = 0;
        }

        /// <summary>
        /// Private constructor that sets every identity field; both version fields keep their
        /// default value of 0.
        /// </summary>
        Chl(byte btDevType, ushort wDevId, uint dwMidNuid, uint dwUnitNuid, byte btUnitID, byte btPhyChlID,
            byte btChlIDRow, byte btChlIDCol, byte btAuxChlIndex)
        {
            m_btDevType = btDevType;
            m_wDevId = wDevId;
            m_dwMidNuid = dwMidNuid;
            m_dwUnitNuid = dwUnitNuid;
            m_btUnitID = btUnitID;
            m_btPhyChlID = btPhyChlID;
            m_btChlIDRow = btChlIDRow;
            m_btChlIDCol = btChlIDCol;
            m_btChlIDAuxChlIndex = btAuxChlIndex;
        }
        /// <summary>
        /// For example, MidNuid 0x1A2B with unit 3, physical channel 4, row 1, column 2 and aux
        /// index 0 gives "&lt;type&gt;-00001A2B-3-4, ChlID: 1-2-0", where &lt;type&gt; is the text
        /// returned by Misc.EnumDevTypeToStr.
        /// </summary>
        string ToStr()
        {
            string strRet = string.Format("{0}-{1:X8}-{2}-{3}, ChlID: {4}-{5}-{6}",
                Misc.EnumDevTypeToStr(m_btDevType), m_dwMidNuid, m_btUnitID, m_btPhyChlID,
                m_btChlIDRow, m_btChlIDCol, m_btChlIDAuxChlIndex);
            return strRet;
        }
        #region encode
        unsafe int Encode(byte* pData, int nMaxBufLen, ref string strError, bool bIsCali = false)
        {
            int nLenNeed = 0;
            return nLenNeed;
        }
        #endregion
        #region decode----------------
        unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError, bool bIsCali = false)
        {
            return 0;
        }
        #endregion
        /// <summary>
        /// Compares only device type, MidNuid, unit ID, physical channel and auxiliary index.
        /// m_wDevId, m_dwUnitNuid, row, column and the version fields are ignored, so two channels
        /// that differ only in row count as equal. A null argument throws NullReferenceException.
        /// </summary>
        public bool IsEqual(Chl chl)
        {
            if (chl.m_btDevType == this.m_btDevType)
            {
                if (chl.m_dwMidNuid == this.m_dwMidNuid)
                {
                    if (chl.m_btUnitID == this.m_btUnitID)
                    {
                        if (chl.m_btPhyChlID == this.m_btPhyChlID)
                        {
                            if (chl.m_btChlIDAuxChlIndex == this.m_btChlIDAuxChlIndex)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private bool FromXML(XmlNode pCommonPrm, ref string strError)
        {
            return true;
        }

        private bool ToXML(XmlNode pPrnt, ref string strError)
        {
            return true;
        }
        string XMLNodeName() { return "Chl"; }
    }
    /// <summary>
    /// Holds a private list of Chl entries.
    /// </summary>
    class ChlS
    {
        #region encode
        unsafe public int Encode(byte* pData, int nMaxBufLen, ref string strError, bool bIsCali = false)
        {
            int nLenOfCom = 0;
            return nLenOfCom;
        }
        unsafe public int Decode(byte* pData, int nMaxBufLen, ref string strError, bool bIsCali = false)
        {
            int nLenOfCom = 0;
            return nLenOfCom;
        }
        #endregion
        List<Chl> m_vcChl = new List<Chl>();
    }
}
