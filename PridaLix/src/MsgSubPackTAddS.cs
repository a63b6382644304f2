/*
 * Groups bus signals by the message they belong to, and turns the grouped signals into a flat list
 * with assigned variable IDs. AddOneSubPackT finds or creates a group by message key and drops a
 * signal that is already present. For SMBus, HDQ and I2C, only the command and address bits of the
 * message ID are compared. TransSubMsgToSubPackTSNew walks the groups in order, writes each
 * signal's variable ID into the shared signal objects, and then resolves multiplexer and
 * virtual-switch references by name. The lookup methods search all groups in insertion order and
 * return the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    //--------
    //一个报文下绑定的信号
    //--------
    public class MsgSubPackTAdd
    {
        /// <summary>
        /// Keeps the message ID of the signal that created the group, including any packed bits
        /// that the key ignores.
        /// </summary>
        public uint m_dwMsgID;
        public List<MsgSubPackT> m_vcMsgSubPackT;

        public MsgSubPackTAdd()
        {
            m_dwMsgID = 0;
            m_vcMsgSubPackT = new List<MsgSubPackT>();
        }
    }

    //--------
    //绑定到工步文件的总线信号，按报文分组
    //--------
    public class MsgSubPackTAddS
    {
        public List<MsgSubPackTAdd> m_vcMsgSubPackTAdds;

        public MsgSubPackTAddS()
        {
            m_vcMsgSubPackTAdds = new List<MsgSubPackTAdd>();
        }

        // SMBus/HDQ/I2C 报文ID里还压着字节数、刷新率和写标志，同一报文只比较命令和地址
        private static uint GetMsgKey(uint dwMsgID, TagBusType btDBCMode)
        {
            // For example, two SMBus IDs that differ only in refresh rate or write flag give the
            // same key, so they land in one group.
            if (TagBusType.eModeSMBus == btDBCMode || TagBusType.eModeHDQ == btDBCMode || TagBusType.eModeI2C == btDBCMode)
            {
                return dwMsgID & ((uint)DBCUnionMsgIDShiftSize.eCmdIDMask | (uint)DBCUnionMsgIDShiftSize.eAddressMask);
            }
            return dwMsgID;
        }

        /// <summary>
        /// Adds the signal to the group of its message, creating the group when there is none. A
        /// signal with the same unique name, bit data and multiplex value already in it is not added again.
        /// </summary>
        public void AddOneSubPackT(MsgSubPackT msgSubPackT, TagBusType btDBCMode)
        {
            uint dwKey = GetMsgKey(msgSubPackT.m_dwMsgID, btDBCMode);
            MsgSubPackTAdd msgAdd = null;
            for (int i = 0; i < m_vcMsgSubPackTAdds.Count; i++)
            {
                if (GetMsgKey(m_vcMsgSubPackTAdds[i].m_dwMsgID, btDBCMode) == dwKey)
                {
                    msgAdd = m_vcMsgSubPackTAdds[i];
                    break;
                }
            }
            // Groups are appended in the order they are first seen, and that order later fixes the
            // order of variable IDs.
            if (msgAdd == null)
            {
                msgAdd = new MsgSubPackTAdd();
                msgAdd.m_dwMsgID = msgSubPackT.m_dwMsgID;
                m_vcMsgSubPackTAdds.Add(msgAdd);
            }
            // Names are compared after trimming '\0', so a padded 32-char array and a trimmed
            // decoded array with the same text match.
            string strUniqueName = new string(msgSubPackT.m_vcchUniqueName).Trim('\0');
            for (int j = 0; j < msgAdd.m_vcMsgSubPackT.Count; j++)
            {
                MsgSubPackT hHas = msgAdd.m_vcMsgSubPackT[j];
                if (hHas.m_dwBisData == msgSubPackT.m_dwBisData && hHas.m_dwMultiPlexValue == msgSubPackT.m_dwMultiPlexValue
                    && new string(hHas.m_vcchUniqueName).Trim('\0').Equals(strUniqueName))
                {
                    return;
                }
            }
            // The object itself is stored, not a copy, so later changes such as the assigned
            // variable ID are seen through every reference to it.
            msgAdd.m_vcMsgSubPackT.Add(msgSubPackT);
        }

        /// <summary>
        /// Replaces the target's groups with copies of these; the signals are copied with their buffers.
        /// </summary>
        public void CopyDeep(ref MsgSubPackTAddS dstMsgSubPackTAddS)
        {
            // The target's existing groups are dropped first, but its list object stays the same
            // one.
            dstMsgSubPackTAddS.m_vcMsgSubPackTAdds.Clear();
            for (int i = 0; i < m_vcMsgSubPackTAdds.Count; i++)
            {
                MsgSubPackTAdd msgAdd = new MsgSubPackTAdd();
                msgAdd.m_dwMsgID = m_vcMsgSubPackTAdds[i].m_dwMsgID;
                for (int j = 0; j < m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
                {
                    MsgSubPackT msgSubPackT = new MsgSubPackT();
                    msgSubPackT.Copy(m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j]);
                    msgAdd.m_vcMsgSubPackT.Add(msgSubPackT);
                }
                dstMsgSubPackTAddS.m_vcMsgSubPackTAdds.Add(msgAdd);
            }
        }

        /// <summary>
        /// Gives every signal its variable ID from dwGlbalID on and lists them all in busSubPackTS.
        /// The ID is the bus type (0x02000000 SMBus/HDQ/I2C, 0x03000000 other buses), the value type
        /// in bits 20-23 and the memory index in the low 20 bits; 64-bit values take two indexes and
        /// strings 4, 8 or 16. A multiplexed signal then gets its switch's ID in m_dwMultiPlexID, and
        /// each virtual switch the ID of the switch it names.
        /// </summary>
        public void TransSubMsgToSubPackTSNew(ref MsgSubPackTS busSubPackTS, VirtualDBCSwitchVarS vSwitchVarS, ref uint dwGlbalID, TagBusType btDBCMode)
        {
            uint dwTypeID = (uint)EnumTypeVarID.eDBCVarTypeID;
            if (TagBusType.eModeSMBus == btDBCMode || TagBusType.eModeHDQ == btDBCMode || TagBusType.eModeI2C == btDBCMode)
            {
                dwTypeID = (uint)EnumTypeVarID.eSMBUSTypeID;
            }
            // The output list is rebuilt from scratch, yet it holds the same signal objects as the
            // groups, so the IDs set below are visible through both.
            busSubPackTS.m_vcMsgSubPackT.Clear();
            for (int i = 0; i < m_vcMsgSubPackTAdds.Count; i++)
            {
                for (int j = 0; j < m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
                {
                    MsgSubPackT msgSubPackT = m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j];
                    TagValueType eValueType = msgSubPackT.GetValueType();
                    // For example, with dwGlbalID at 5, a double gets index 5 and the next signal
                    // starts at 7. An sz16 placed at 7 then moves the next start to 11.
                    msgSubPackT.m_dwVarID = dwTypeID | ((uint)eValueType << 20) | dwGlbalID;
                    if (eValueType == TagValueType.eValue_u64 || eValueType == TagValueType.eValue_double)
                    {
                        dwGlbalID += 2;
                    }
                    else if (eValueType == TagValueType.eValue_sz16)
                    {
                        dwGlbalID += 4;
                    }
                    else if (eValueType == TagValueType.eValue_sz32)
                    {
                        dwGlbalID += 8;
                    }
                    else if (eValueType == TagValueType.eValue_sz64)
                    {
                        dwGlbalID += 16;
                    }
                    else
                    {
                        dwGlbalID += 1;
                    }
                    busSubPackTS.m_vcMsgSubPackT.Add(msgSubPackT);
                }
            }
            // Switch references are resolved only after every ID is set, because a switch signal
            // can come later in the list than the signals that name it.
            for (int i = 0; i < busSubPackTS.m_vcMsgSubPackT.Count; i++)
            {
                MsgSubPackT msgSubPackT = busSubPackTS.m_vcMsgSubPackT[i];
                string strSwitchName = new string(msgSubPackT.m_vcSwitchName).Trim('\0');
                // An empty switch name, or a name that matches no switch signal, leaves 0.
                msgSubPackT.m_dwMultiPlexID = (strSwitchName != "") ? gGetSwitchVarID(busSubPackTS, strSwitchName) : 0;
            }
            for (int i = 0; i < vSwitchVarS.m_vcVirtualDBCSwitchS.Count; i++)
            {
                string strSetName = new string(vSwitchVarS.m_vcVirtualDBCSwitchS[i].m_vcSetName).Trim('\0');
                // A virtual switch whose name matches no switch signal gets ID 0.
                vSwitchVarS.m_vcVirtualDBCSwitchS[i].m_dwVarID = gGetSwitchVarID(busSubPackTS, strSetName);
            }
        }

        private static uint gGetSwitchVarID(MsgSubPackTS busSubPackTS, string strSwitchName)
        {
            for (int i = 0; i < busSubPackTS.m_vcMsgSubPackT.Count; i++)
            {
                MsgSubPackT msgSubPackT = busSubPackTS.m_vcMsgSubPackT[i];
                // Only signals flagged as switches count, and they are matched by m_vcchName
                // rather than by the unique name. The first one in list order wins.
                if (msgSubPackT.m_bIsSwitch && new string(msgSubPackT.m_vcchName).Trim('\0').Equals(strSwitchName))
                {
                    return msgSubPackT.m_dwVarID;
                }
            }
            return 0;
        }

        /// <summary>
        /// The value type of the signal with this name; u8 when there is none.
        /// </summary>
        public TagValueType gGetMsgDataTypeByName(string strName)
        {
            MsgSubPackT msgSubPackT = gGetMsgSubPackTByName(strName);
            return (msgSubPackT != null) ? msgSubPackT.GetValueType() : TagValueType.eValue_u8;
        }

        /// <summary>
        /// Searches group by group and compares the IDs left by the last ID assignment, copy or
        /// decode.
        /// </summary>
        public MsgSubPackT gGetMsgSubPackTByID(uint dwVarID)
        {
            for (int i = 0; i < m_vcMsgSubPackTAdds.Count; i++)
            {
                for (int j = 0; j < m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
                {
                    if (m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_dwVarID == dwVarID)
                    {
                        return m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j];
                    }
                }
            }
            return null;
        }

        public MsgSubPackT gGetMsgSubPackTByName(string strName)
        {
            // The query is trimmed of '\0' too, so a name taken from a padded char array still
            // matches. The first signal with that m_vcchName is returned, even when several share
            // it.
            string strFind = strName.Trim('\0');
            for (int i = 0; i < m_vcMsgSubPackTAdds.Count; i++)
            {
                for (int j = 0; j < m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
                {
                    if (new string(m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_vcchName).Trim('\0').Equals(strFind))
                    {
                        return m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j];
                    }
                }
            }
            return null;
        }
    }
}
