/*
 * Keeps user-defined variables, each with a value, type bytes and text buffers, writes them to and
 * reads them from a binary stream, and gives them packed 32-bit IDs. ConstomVarS holds the list;
 * its Encode and Decode handle a uint count followed by each ConstomVar record in list order.
 * SetVarID and WriteCustomVarInitValue walk the list with the same source filter and the same
 * per-type counter steps. Started from the same counter and flag, they therefore write initial
 * values in the same order and slots as the IDs were given out. Name and ID lookups scan the list
 * in order and stop at the first null entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PridaLix
{
    //--------
    //自定义变量
    //--------
    public class ConstomVar
    {
        /// <summary>
        /// Packed ID set by SetVarID: 0x04 in the top byte, the value type code in bits 20–23 and
        /// the running counter in the low bits.
        /// </summary>
        public uint m_dwVarID;
        /// <summary>
        /// Initial value; WriteCustomVarInitValue converts it to the width of m_btValueType when
        /// writing it out.
        /// </summary>
        public float m_dValue;
        /// <summary>
        /// Source kind. SetVarID and WriteCustomVarInitValue act only on the custom variable,
        /// function and TransVir kinds, and on ResetDel only when their flag is set.
        /// </summary>
        public EnumConstomType m_btVarSrc;
        public TagValueType m_btValueType;
        public EnumVarDefineType m_btDefineStatus;
        public EnumVarUpdateTime m_btUpdateTime;
        public uint m_dwUnit;
        /// <summary>
        /// The constructor sizes the text buffers at 8, 32, 32, 512 and 32 chars, but Decode
        /// replaces them with '\0'-trimmed arrays, so their lengths vary after a read.
        /// </summary>
        public char[] m_vcchUnit;
        public char[] m_vcchName;
        public char[] m_vcchComment;
        /// <summary>
        /// Expression text; WriteCustomVarInitValue also takes the initial value of RTC and
        /// fixed-length string types from it.
        /// </summary>
        public char[] m_vcchExpStr;
        /// <summary>
        /// Name compared by gGetCertainVarByName when the language value is 0; Encode and Decode do
        /// not carry this field.
        /// </summary>
        public char[] m_vcchNameCN;

        /// <summary>
        /// m_btValueType and m_btDefineStatus are not set here and keep the enum default of 0.
        /// </summary>
        public ConstomVar()
        {
            m_dwVarID = 0;
            m_dValue = 0.0f;
            m_dwUnit = 0;
            m_btVarSrc = EnumConstomType.eConstomType_Invilad;
            m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Auto;
            m_vcchUnit = new char[8];
            m_vcchName = new char[32];
            m_vcchComment = new char[32];
            m_vcchExpStr = new char[512];
            m_vcchNameCN = new char[32];
        }

        /// <summary>
        /// Writes one record in this order: uint ID, float value, the four type bytes, uint unit,
        /// then the unit, name, comment and expression text, each padded with '\0' chars. Returns
        /// the number of bytes written, taken from the change in stream position.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            uint dwStartPos = (uint)binStream.BaseStream.Position;
            uint dwUnitStart = 0;
            uint dwUnitEnd = 0;
            int nPadLen = 0;

            binStream.Write(m_dwVarID);
            binStream.Write(m_dValue);
            binStream.Write((byte)m_btVarSrc);
            binStream.Write((byte)m_btValueType);
            binStream.Write((byte)m_btDefineStatus);
            binStream.Write((byte)m_btUpdateTime);
            binStream.Write(m_dwUnit);

            // The unit area is padded by the bytes actually written, up to 16. After Decode trims
            // a unit to "kg", 2 bytes are written and 14 pad chars follow, which keeps the area at
            // 16 bytes so Decode's skip lines up.
            dwUnitStart = (uint)binStream.BaseStream.Position;
            binStream.Write(m_vcchUnit, 0, m_vcchUnit.Length);
            dwUnitEnd = (uint)binStream.BaseStream.Position;
            nPadLen = 16 - (int)(dwUnitEnd - dwUnitStart);
            if (nPadLen > 0)
            {
                char[] vcPad = new char[nPadLen];
                binStream.Write(vcPad, 0, vcPad.Length);
            }

            // Name, comment and expression are padded by char count instead. A 5-char name "Speed"
            // is followed by 27 '\0' chars to fill 32. A buffer at or over its size is written
            // whole with no padding.
            nPadLen = 32 - m_vcchName.Length;
            binStream.Write(m_vcchName, 0, m_vcchName.Length);
            if (nPadLen > 0)
            {
                char[] vcPad = new char[nPadLen];
                binStream.Write(vcPad, 0, vcPad.Length);
            }

            nPadLen = 32 - m_vcchComment.Length;
            binStream.Write(m_vcchComment, 0, m_vcchComment.Length);
            if (nPadLen > 0)
            {
                char[] vcPad = new char[nPadLen];
                binStream.Write(vcPad, 0, vcPad.Length);
            }

            nPadLen = 512 - m_vcchExpStr.Length;
            binStream.Write(m_vcchExpStr, 0, m_vcchExpStr.Length);
            if (nPadLen > 0)
            {
                char[] vcPad = new char[nPadLen];
                binStream.Write(vcPad, 0, vcPad.Length);
            }

            return (uint)binStream.BaseStream.Position - dwStartPos;
        }

        /// <summary>
        /// Reads fields in the order Encode writes them and returns the bytes consumed.
        /// </summary>
        public int Decode(BinaryReader binStream, ref string strError)
        {
            uint dwStartPos = (uint)binStream.BaseStream.Position;
            uint dwUnitStart = 0;
            uint dwUnitEnd = 0;
            int nPadLen = 0;

            m_dwVarID = binStream.ReadUInt32();
            m_dValue = binStream.ReadSingle();
            // Enum bytes are cast as read, so a value with no named member is kept as its raw
            // number.
            m_btVarSrc = (EnumConstomType)binStream.ReadByte();
            m_btValueType = (TagValueType)binStream.ReadByte();
            m_btDefineStatus = (EnumVarDefineType)binStream.ReadByte();
            m_btUpdateTime = (EnumVarUpdateTime)binStream.ReadByte();
            m_dwUnit = binStream.ReadUInt32();

            string strUnit = "";
            dwUnitStart = (uint)binStream.BaseStream.Position;
            // Reads 8 chars, then skips whatever is left of the 16-byte unit area, measured from
            // the stream position.
            m_vcchUnit = binStream.ReadChars(8);
            strUnit = new string(m_vcchUnit);
            // Trimming '\0' from both ends leaves only the text: 8 chars read as "kg" plus six
            // '\0' become a 2-char array.
            strUnit = strUnit.Trim('\0');
            m_vcchUnit = strUnit.ToCharArray();
            dwUnitEnd = (uint)binStream.BaseStream.Position;
            nPadLen = 16 - (int)(dwUnitEnd - dwUnitStart);
            if (nPadLen > 0)
            {
                binStream.ReadBytes(nPadLen);
            }

            string strName = "";
            // Name, comment and expression are read as exactly 32, 32 and 512 chars, which covers
            // the padding Encode adds, so no separate skip is needed.
            m_vcchName = binStream.ReadChars(32);
            strName = new string(m_vcchName);
            strName = strName.Trim('\0');
            m_vcchName = strName.ToCharArray();

            string strComment = "";
            m_vcchComment = binStream.ReadChars(32);
            strComment = new string(m_vcchComment);
            strComment = strComment.Trim('\0');
            m_vcchComment = strComment.ToCharArray();

            string strExp = "";
            m_vcchExpStr = binStream.ReadChars(512);
            strExp = new string(m_vcchExpStr);
            strExp = strExp.Trim('\0');
            m_vcchExpStr = strExp.ToCharArray();

            return (int)(binStream.BaseStream.Position - dwStartPos);
        }

        /// <summary>
        /// Decides from the expression text alone whether the variable is a plain IF call.
        /// </summary>
        public bool IsIFVar()
        {
            string strExp = new string(m_vcchExpStr);
            // Any '!', '|', '^', '+', '-', '*' or '/' rules it out at once, including the minus
            // sign of a negative literal.
            for (int t = 0; t < strExp.Length; t++)
            {
                char ch = strExp[t];
                if (ch == '!' || ch == '|' || ch == '^' || ch == '+' || ch == '-' || ch == '*' || ch == '/')
                {
                    return false;
                }
            }

            string strIF = Misc.EnumConstomFunToStr(EnumConstomFun.eFun_IF);
            // Splitting on brackets, operators, commas, spaces and '%', with empty entries
            // dropped, leaves the function name followed by its operand tokens. For "IF(a>b,c,d)"
            // the tokens are IF, a, b, c, d.
            string[] vcItems = strExp.Split(new string[] { "(", ")", "[", "]", "{", "}", "+", "-", "*", "/", ">", "<", ">=", "<=", "==", "!=", "=", "&&", "||", "&", "|", "!", "^", ",", " ", "%" }, StringSplitOptions.RemoveEmptyEntries);
            int nCounts = vcItems.Count();
            // The first token must equal the text Misc gives for eFun_IF.
            if (nCounts > 0 && vcItems[0].Trim() == strIF)
            {
                // The operand tokens after IF must come in groups of six, up to 90. For
                // "IF(a>b,c,d,e,f)" there are six tokens, a to f, and 6 % 6 == 0, so it is
                // accepted. A count that divides by six but exceeds 90, such as 96, is rejected
                // without trying the other rule.
                if ((nCounts - 1) % 6 == 0)
                {
                    if (nCounts - 1 <= 90)
                    {
                        return true;
                    }
                }
                else if ((nCounts - 1 - 4) % 6 == 0 && nCounts - 1 - 4 <= 84)
                {
                    // Otherwise, four tokens plus groups of six (at most 84 beyond the four) are
                    // accepted. "IF(a,b,c,d)" has 4 operands: 4 % 6 fails the first rule, but (4 -
                    // 4) % 6 == 0 passes this one.
                    return true;
                }
            }
            return false;
        }

        public bool IsValid(ref string strError)
        {
            return true;
        }
    }

    public class ConstomVarS
    {
        /// <summary>
        /// The lookup and ID methods stop at the first null entry in this list.
        /// </summary>
        public List<ConstomVar> m_vcConstomVar;

        public ConstomVarS()
        {
            m_vcConstomVar = new List<ConstomVar>();
        }

        /// <summary>
        /// Writes the uint count, then each variable's record in list order, passing strError to
        /// each. Returns the total bytes written.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError, int nForMid)
        {
            uint dwStartPos = (uint)binStream.BaseStream.Position;
            binStream.Write((uint)m_vcConstomVar.Count);
            for (int t = 0; t < m_vcConstomVar.Count; t++)
            {
                m_vcConstomVar[t].Encode(binStream, ref strError);
            }
            return (uint)binStream.BaseStream.Position - dwStartPos;
        }

        /// <summary>
        /// Reads the count and appends that many records to the existing list without clearing it.
        /// Decoding twice into one object therefore doubles the entries.
        /// </summary>
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            uint dwStartPos = (uint)binStream.BaseStream.Position;
            uint dwCounts = binStream.ReadUInt32();
            for (uint t = 0; t < dwCounts; t++)
            {
                ConstomVar varItem = new ConstomVar();
                varItem.Decode(binStream, ref strError);
                m_vcConstomVar.Add(varItem);
            }
            return (uint)binStream.BaseStream.Position - dwStartPos;
        }

        /// <summary>
        /// Gives out IDs from the caller's running counter dwGlIDIn, which is advanced in place so
        /// numbering can continue past this list. Returns 1 at the first null entry, with the
        /// earlier entries already numbered; returns 0 after a full pass.
        /// </summary>
        public uint SetVarID(ref uint dwGlIDIn, bool bResetStep)
        {
            int nCounts = 0;
            nCounts = m_vcConstomVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return 1;
                }
                // Only custom variables, functions and TransVir entries are numbered. ResetDel
                // entries are numbered only when bResetStep is true.
                if (m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar
                    || m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun
                    || m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir
                    || (m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel && bResetStep))
                {
                    ConstomVar varItem = m_vcConstomVar[t];
                    // A type code above 12 leaves m_dwVarID as it was; the counter step below
                    // still applies.
                    if ((byte)varItem.m_btValueType <= 12)
                    {
                        // With type code 3 and counter 0x10, the ID is 0x04000000 | 0x00300000 |
                        // 0x10 = 0x04300010. The counter is ORed in unmasked, so it must stay
                        // below 0x100000 to keep the type bits intact.
                        varItem.m_dwVarID = 0x04000000u | ((uint)(byte)varItem.m_btValueType << 20) | dwGlIDIn;
                    }

                    // The counter moves by the value's size in 32-bit slots. Codes 0–4 and float
                    // take one slot. 64-bit, paired and RTC values take two. The 16-, 32- and
                    // 64-char strings take 4, 8 and 16. A type matching none of these leaves the
                    // counter unchanged.
                    if ((byte)varItem.m_btValueType <= 4)
                    {
                        dwGlIDIn += 1;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_float)
                    {
                        dwGlIDIn += 1;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_u64 || varItem.m_btValueType == TagValueType.eValue_double
                        || varItem.m_btValueType == TagValueType.eValue_u32u32 || varItem.m_btValueType == TagValueType.eValue_sRTC)
                    {
                        dwGlIDIn += 2;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz16)
                    {
                        dwGlIDIn += 4;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz32)
                    {
                        dwGlIDIn += 8;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz64)
                    {
                        dwGlIDIn += 16;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes each selected variable's initial value to binStream and advances dwGlIDIn with
        /// the same filter and slot steps as SetVarID. Returns 1 at the first null entry and 0
        /// otherwise.
        /// </summary>
        public uint WriteCustomVarInitValue(ref uint dwGlIDIn, ref BinaryWriter binStream, bool bRestStep, ref string strError)
        {
            int nCounts = 0;
            nCounts = m_vcConstomVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return 1;
                }
                if (m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar
                    || m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun
                    || m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir
                    || (m_vcConstomVar[t].m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel && bRestStep))
                {
                    ConstomVar varItem = m_vcConstomVar[t];
                    // Integer types truncate the float toward zero, so 3.7 is written as 3.
                    if ((byte)varItem.m_btValueType == 0)
                    {
                        binStream.Write((uint)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_u16)
                    {
                        binStream.Write((uint)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_s16)
                    {
                        binStream.Write((int)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_u32)
                    {
                        binStream.Write((uint)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_s32)
                    {
                        binStream.Write((int)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_u64)
                    {
                        binStream.Write((ulong)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_float)
                    {
                        binStream.Write(varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_double)
                    {
                        binStream.Write((double)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_u32u32)
                    {
                        // The paired type writes the same uint twice, one per slot.
                        binStream.Write((uint)varItem.m_dValue);
                        binStream.Write((uint)varItem.m_dValue);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sRTC)
                    {
                        // The RTC initial value is the first 8 chars of the expression text.
                        // Shorter text is padded with '\0' up to 8 chars.
                        int nRtcLen = Math.Min(varItem.m_vcchExpStr.Length, 8);
                        binStream.Write(varItem.m_vcchExpStr, 0, nRtcLen);
                        binStream.Write(new char[8 - nRtcLen]);
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz16)
                    {
                        // String types take chars from the expression, padded with '\0' or cut to
                        // 16, 32 or 64 chars. As sz16, "ABC" is written as 3 chars plus 13 pad
                        // chars.
                        if (varItem.m_vcchExpStr.Length <= 16)
                        {
                            binStream.Write(varItem.m_vcchExpStr, 0, varItem.m_vcchExpStr.Length);
                            int nPadLen = 16 - varItem.m_vcchExpStr.Length;
                            if (nPadLen > 0)
                            {
                                char[] vcPad = new char[nPadLen];
                                binStream.Write(vcPad, 0, vcPad.Length);
                            }
                        }
                        else
                        {
                            binStream.Write(varItem.m_vcchExpStr, 0, 16);
                        }
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz32)
                    {
                        if (varItem.m_vcchExpStr.Length <= 32)
                        {
                            binStream.Write(varItem.m_vcchExpStr, 0, varItem.m_vcchExpStr.Length);
                            int nPadLen = 32 - varItem.m_vcchExpStr.Length;
                            if (nPadLen > 0)
                            {
                                char[] vcPad = new char[nPadLen];
                                binStream.Write(vcPad, 0, vcPad.Length);
                            }
                        }
                        else
                        {
                            binStream.Write(varItem.m_vcchExpStr, 0, 32);
                        }
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz64)
                    {
                        if (varItem.m_vcchExpStr.Length <= 64)
                        {
                            binStream.Write(varItem.m_vcchExpStr, 0, varItem.m_vcchExpStr.Length);
                            int nPadLen = 64 - varItem.m_vcchExpStr.Length;
                            if (nPadLen > 0)
                            {
                                char[] vcPad = new char[nPadLen];
                                binStream.Write(vcPad, 0, vcPad.Length);
                            }
                        }
                        else
                        {
                            binStream.Write(varItem.m_vcchExpStr, 0, 64);
                        }
                    }

                    // These steps must match the chain in SetVarID, or IDs and written values
                    // drift apart.
                    if ((byte)varItem.m_btValueType <= 4)
                    {
                        dwGlIDIn += 1;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_float)
                    {
                        dwGlIDIn += 1;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_u64 || varItem.m_btValueType == TagValueType.eValue_double
                        || varItem.m_btValueType == TagValueType.eValue_u32u32 || varItem.m_btValueType == TagValueType.eValue_sRTC)
                    {
                        dwGlIDIn += 2;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz16)
                    {
                        dwGlIDIn += 4;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz32)
                    {
                        dwGlIDIn += 8;
                    }
                    else if (varItem.m_btValueType == TagValueType.eValue_sz64)
                    {
                        dwGlIDIn += 16;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Compares the whole name array as a string, any '\0' chars included. Names trimmed by
        /// Decode match directly, but a 32-char buffer from the constructor still carries padding.
        /// A null entry ends the search with false.
        /// </summary>
        public bool bFindVarByName(string strName)
        {
            int nCounts = 0;
            nCounts = m_vcConstomVar.Count();
            bool bFind = false;
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return false;
                }

                string strHas = new string(m_vcConstomVar[t].m_vcchName);
                if (strHas.Equals(strName))
                {
                    return bFind = true;
                }
            }

            return bFind;
        }

        /// <summary>
        /// Returns the ID of the first entry with that name. 0 comes back both when nothing matches
        /// and when a null entry is reached first.
        /// </summary>
        public uint gGetVarID(string strName)
        {
            int nCounts = 0;
            nCounts = m_vcConstomVar.Count();

            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return 0;
                }

                string strHas = new string(m_vcConstomVar[t].m_vcchName);
                if (strHas.Equals(strName))
                {
                    return m_vcConstomVar[t].m_dwVarID;
                }
            }

            return 0;
        }

        /// <summary>
        /// On a match, sets btValueType and returns true. Otherwise btValueType keeps the value the
        /// caller passed in.
        /// </summary>
        public bool gGetVarDataType(string strName, ref TagValueType btValueType)
        {
            int nCounts = 0;
            nCounts = m_vcConstomVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return false;
                }
                string strHas = new string(m_vcConstomVar[t].m_vcchName);

                if (strHas.Equals(strName))
                {
                    btValueType = m_vcConstomVar[t].m_btValueType;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first entry whose ID equals dwVarID, or null when nothing matches or a null
        /// entry comes first.
        /// </summary>
        public ConstomVar gGetConstomVarByID(uint dwVarID)
        {
            int nCounts = 0;
            int nWhere = 0;
            bool bFind = false;
            nCounts = m_vcConstomVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return null;
                }
                if (m_vcConstomVar[t].m_dwVarID == dwVarID)
                {
                    nWhere = t;
                    bFind = true;
                    break;
                }
            }
            if (bFind)
            {
                return m_vcConstomVar[nWhere];
            }

            return null;
        }

        /// <summary>
        /// Uses the same exact-name scan as bFindVarByName but returns the entry itself.
        /// </summary>
        public ConstomVar gGetConstomVarByName(string strName)
        {
            int nCounts = 0;
            int nWhere = 0;
            bool bFind = false;
            nCounts = m_vcConstomVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return null;
                }
                string strHas = new string(m_vcConstomVar[t].m_vcchName);
                if (strHas.Equals(strName))
                {
                    nWhere = t;
                    bFind = true;
                    break;
                }
            }
            if (bFind)
            {
                return m_vcConstomVar[nWhere];
            }

            return null;
        }

        /// <summary>
        /// Chooses the name field by language: enum value 0 compares against m_vcchNameCN, any
        /// other value against m_vcchName.
        /// </summary>
        public ConstomVar gGetCertainVarByName(string strName, multLangMng.EnumLangType eLang)
        {
            int nCounts = 0;
            int nWhere = 0;
            bool bFind = false;
            string strHas = "";
            nCounts = m_vcConstomVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcConstomVar[t] == null)
                {
                    return null;
                }
                if ((byte)eLang == 0)
                {
                    strHas = new string(m_vcConstomVar[t].m_vcchNameCN);
                }
                else
                {
                    strHas = new string(m_vcConstomVar[t].m_vcchName);
                }
                if (strHas.Equals(strName))
                {
                    nWhere = t;
                    bFind = true;
                    break;
                }
            }
            if (bFind)
            {
                return m_vcConstomVar[nWhere];
            }

            return null;
        }
    }
}
