/*
 * Reads a bus database text file into messages, signals and custom attributes kept in memory, and
 * answers lookups over the result. LoadFromDBCFile first sorts trimmed lines into keyword lists.
 * It then fills m_vcAttributePack with definitions, applies defaults, appends one entry per value
 * line and derives bus settings from entries found by name. Next it builds one MsgPack per BO_
 * line with the SG_ lines that follow, and finally applies comments, value types and signal
 * attributes by message ID and unique name. AddOneSubPack adds signals from outside the loader,
 * and CopyDeep appends copies of both lists to another instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Globalization;

namespace PridaLix
{
    /// <summary>
    /// Holds everything read from one bus database file: the messages with their signals, the
    /// custom attribute definitions and values, and the bus settings taken from those attributes.
    /// </summary>
    public class MsgPackS
    {
        /// <summary>
        /// Messages in the order they were read or added. Several entries can share one ID: the
        /// loader keeps one entry per BO_ line, and AddOneSubPack adds a new entry for each signal
        /// it accepts. For that reason each lookup by ID below takes either the first match, the
        /// last match, or every match.
        /// </summary>
        public List<MsgPack> m_vcMsgPack;
        /// <summary>
        /// Definition entries from BA_DEF_ lines come first, and one entry per BA_ value line
        /// follows them in the same list. The bus-settings pass and the signal-attribute passes
        /// look entries up by name, so both kinds can match one name. The signal passes also
        /// require object type 4 and a matching message ID and signal name.
        /// </summary>
        public List<AttributePack> m_vcAttributePack;
        /// <summary>
        /// Receives the bus mode, rates, port number, port voltage, pull resistor, interval and CRC
        /// setting that LoadFromDBCFile reads from attribute entries with fixed names.
        /// </summary>
        public DBCFilePros m_StDBCFilePros;
        /// <summary>
        /// Bus mode, set from a BusType attribute only when its string is one of the known names.
        /// The first message pack built during loading copies it.
        /// </summary>
        public TagBusType m_btTrafMode;
		/// <summary>
		/// After LoadFromDBCFile finishes, this holds the characters of the loaded file path.
		/// </summary>
		public char[] m_vcchComment;

        public MsgPackS()
        {
            // The mode stays eModeInvalid until the loader finds a BusType attribute with a
            // recognised value. Callers can therefore test for eModeInvalid to see that no usable
            // bus type was declared.
            m_btTrafMode = TagBusType.eModeInvalid;
            m_vcMsgPack = new List<MsgPack>();
            m_StDBCFilePros = new DBCFilePros();
            m_vcAttributePack = new List<AttributePack>();
			// The comment buffer starts at 32 chars, so its length is non-zero and the load always
			// replaces it with the file path at the end.
			m_vcchComment = new char[32];
        }

        //保证添加的单品不与原来的重复
        public void AddOneSubPack(MsgSubPack msgSubPack)
        {
            // bKindSame records that some message with the same ID already holds at least one
            // signal. bAllSame records that one of those signals matches the new one on every
            // compared field. The signal is dropped only when both are true, so an ID whose
            // messages hold no signals never blocks an add.
            bool bKindSame = false;
            bool bAllSame = false;

            // With an empty list there is nothing to compare against, so the first signal always
            // becomes a message of its own.
            if (m_vcMsgPack.Count()==0)
            {
                // Builds the message from the signal's own copies of the message fields, because
                // MsgSubPack carries the message ID, byte count and message name itself.
                MsgPack msgPack = new MsgPack();
                msgPack.m_dwMsgID = msgSubPack.m_dwMsgID;
                // A signal that is multiplexed but is not itself the switch gives its multiplex
                // value to the new message.
                if (!msgSubPack.m_bIsSwitch &&msgSubPack.m_bHasSwitch )
                {
                    msgPack.m_dwCountmValue = msgSubPack.m_dwMultiPlexValue;
                }
                // The message byte count and name are taken from the signal, so a signal whose
                // message fields were never filled gives a message with the MsgSubPack defaults.
                msgPack.m_btDataByte=msgSubPack.m_btMsgByteCount;
                msgPack.m_vcchName = msgSubPack.m_vcchMsgName;
                // The message stores the caller's MsgSubPack object, not a copy of it, so later
                // changes the caller makes to that object show up inside m_vcMsgPack.
                msgPack.m_vcMsgSubPack.Add(msgSubPack);
                m_vcMsgPack.Add(msgPack);
                // Returning here skips the duplicate scan below, which would find nothing in an
                // empty list anyway.
                return;
            }
            //首先查看消息种类相同的 
            for (int i = 0; i < m_vcMsgPack.Count (); i++)
            {
                // The scan visits every message and does not stop at the first ID match. A
                // matching signal in any message with this ID therefore marks the new one as a
                // duplicate.
                if (m_vcMsgPack[i].m_dwMsgID == msgSubPack.m_dwMsgID)
                {
                    if (m_vcMsgPack[i].m_vcMsgSubPack.Count () > 0)
                    {
                        bKindSame = true;
                    }
                    for (int k = 0; k < (m_vcMsgPack[i].m_vcMsgSubPack).Count (); k++)
                    {
                        // Seven fields decide equality: message ID, bit count, start bit, write
                        // bytes, write flag, multiplex value and unique name. Signals that differ
                        // only in factor, offset, unit or comment count as duplicates. The two
                        // array fields go through SameSeq, so null arrays on either side can be
                        // compared.
                        if (m_vcMsgPack[i].m_vcMsgSubPack[k].m_dwMsgID == msgSubPack.m_dwMsgID &&
                            m_vcMsgPack[i].m_vcMsgSubPack[k].m_dwBisCount == msgSubPack.m_dwBisCount &&
                            m_vcMsgPack[i].m_vcMsgSubPack[k].m_dwStartBit == msgSubPack.m_dwStartBit &&
                            SameSeq(m_vcMsgPack[i].m_vcMsgSubPack[k].m_vcbtWriteMsg, msgSubPack.m_vcbtWriteMsg) &&
                            m_vcMsgPack[i].m_vcMsgSubPack[k].m_btToWrite == msgSubPack.m_btToWrite &&
                            m_vcMsgPack[i].m_vcMsgSubPack[k].m_dwMultiPlexValue == msgSubPack.m_dwMultiPlexValue &&
                            SameSeq(m_vcMsgPack[i].m_vcMsgSubPack[k].m_vcchUniqueName, msgSubPack.m_vcchUniqueName))
                        {
                            bAllSame = true;
                        }
                    }
                }
            }

            // Any mismatch creates a new message, even when messages with the same ID already
            // exist, so one ID can appear in several messages.
            if (!bKindSame || !bAllSame)
            {
                // An accepted signal always gets a message of its own, even when a message with
                // its ID already exists. E.g. two calls with ID 0x100 and start bits 0 and 8 leave
                // two messages with ID 0x100, each holding one signal. The second call finds
                // bKindSame true but bAllSame false.
                MsgPack msgPack = new MsgPack();
                msgPack.m_dwMsgID = msgSubPack.m_dwMsgID;
                if (!msgSubPack.m_bIsSwitch && msgSubPack.m_bHasSwitch)
                {
                    msgPack.m_dwCountmValue = msgSubPack.m_dwMultiPlexValue;
                }
                msgPack.m_btDataByte = msgSubPack.m_btMsgByteCount;
                msgPack.m_vcchName = msgSubPack.m_vcchMsgName;
                msgPack.m_vcMsgSubPack.Add(msgSubPack);
                m_vcMsgPack.Add(msgPack);
            }
        }

        /// <summary>
        /// Compares two sequences element by element with the default equality of T. Two nulls
        /// count as equal, and a null against a non-null counts as different. E.g. null with null
        /// gives true, and {1,2} with {1,2,3} gives false.
        /// </summary>
        private static bool SameSeq<T>(IEnumerable<T> a, IEnumerable<T> b)
        {
            // Comparing the references here returns true only when both are null, because one of
            // them is known to be null.
            if (a == null || b == null)
                return a == b;
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// Loads the file in three passes: it sorts the lines by keyword, then parses attribute
        /// definitions, defaults and values, and then parses messages and signals and applies
        /// comments, value types and custom attributes to them. A missing file asserts and returns
        /// false. All other paths return true.
        /// </summary>
        public bool LoadFromDBCFile(ref string strFile)
        {
            // File.Exists also returns false for an empty or malformed path and for a file the
            // process may not read, so all of those take the false return.
            if (!File.Exists(strFile))
            {
                // Trace.Assert with a false condition always fails. It reports the message through
                // the configured trace listeners, and then the method returns false.
                Trace.Assert(false, "文件不存在");
                return false;
            }
            // Lines are gathered per keyword first because attributes have to be known before they
            // can be applied to signals that were parsed earlier.
            List<string> vcstrBO= new List<string>();
            // Each list collects complete lines of one kind: CM_ comments, SIG_VALTYPE_ value
            // types, BA_DEF_ definitions, BA_DEF_DEF_ defaults and BA_ values. vcstrBO gets BO_
            // and SG_ lines together in file order, which the message pass needs so it can attach
            // each signal to the message above it.
            List<string> vcstrCM = new List<string>();
            List<string> vcstrValueType = new List<string>();
            List<string> vcstrBA_DEF=new List<string>();
            List<string> vcstrBA_DEF_DEF=new List<string>();
            List<string> vcstrBA=new List<string>();
            //文件的读取
            //先读取BU  BO CM SG(EV VAL BA BA_DEF，BA_DEF_DEF） Sig_VAlType结束扫描文件
            bool bBO = false;
            // File.ReadLines streams the file line by line instead of loading it all at once.
            foreach (string text in File.ReadLines(strFile))//File.ReadLines可以慢慢读取太大的文件 比ReadAllLines好 
            {
                // Trimming removes the indentation of signal lines. Without it, the later splits
                // on ' ' would produce an empty token at index 0 and every field index would
                // shift.
                string strchanged = text.Trim();
                // Every line before the first "BU_:" line is header and is ignored. The BU_: line
                // itself only switches parsing on.
                if (bBO == false)
                {
                    //首部end
                    if (strchanged.IndexOf("BU_:")>= 0)
                    {
                        // The BU_: line itself is not stored; sorting starts with the next line. A
                        // file with no BU_: line fills no list, and the load still returns true
                        // with no messages and no attributes.
                        bBO = true;
                    }
                }
               
                else if (strchanged.IndexOf("BO_")>= 0 && strchanged.IndexOf("CM_")<0 && strchanged.IndexOf("BA_")<0 && strchanged.IndexOf("BO_TX_BU_")<0)
                {
                    // BO_ lines are kept only when they are not comment, attribute or BO_TX_BU_
                    // lines, because all of those also contain the text BO_.
                    vcstrBO.Add(strchanged);
                }
                else if (strchanged.IndexOf("SG_")>=0 && strchanged.IndexOf("CM_") < 0 && strchanged.IndexOf("BA_") < 0)
                {
                    // Replaces one specific character value in signal lines with a double quote,
                    // so the unit parser later finds its quotes.
                    for (int j = 0; j < strchanged.Length; j++)
                    {
                        if (strchanged[j] == -80)
                        {
                            strchanged = strchanged.Substring(0, j)+'"' + strchanged.Substring(j+1,strchanged.Length-(j+1));
                        }
                    }
                    if (strchanged.IndexOf("CM_") >= 0)
                    {
                        //如果加入CM  下面的加入CV其实是冗余的
                        if (strchanged.IndexOf(';') >= 0 )
                            vcstrCM.Add(strchanged);
                    }
                    else
                    {
                        // Signal lines join the same list as message lines. File order is kept, so
                        // each SG_ line follows the BO_ line of its message.
                        vcstrBO.Add(strchanged);
                    }
                }
                else 
                {
                    // Comments are kept only for BO_, BU_, SG_ or EV_ objects, and only once the
                    // line holds its closing ';'. A comment that spans several lines is therefore
                    // kept only by the line that ends it.
                    if (strchanged.IndexOf("CM_") >= 0 &&
                        (strchanged.IndexOf("BO_") >= 0 ||
                         strchanged.IndexOf("BU_") >= 0 ||
                         strchanged.IndexOf("SG_") >= 0 ||
                         strchanged.IndexOf("EV_") >= 0))
                    {
                        // The checks run on each physical line separately. In a comment split over
                        // several lines, the first part lacks ';' and the continuation lacks CM_,
                        // so neither part is stored.
                        if (strchanged.IndexOf(';') >= 0)
                            vcstrCM.Add(strchanged);
                    }
                    else if (strchanged.IndexOf("SIG_VALTYPE_") >= 0)
                    {
                        // Value-type lines are kept only when they are complete on one line. The
                        // ';' stays in the stored text and is stripped when the type number is
                        // read.
                        if (strchanged.IndexOf(';') >= 0)
                            vcstrValueType.Add(strchanged);
                    }
                    else if (strchanged.IndexOf("BA_DEF_")>= 0)
                    {
                        // "BA_DEF_DEF_" also contains "BA_DEF_", so defaults have to be split out
                        // here.
                        if (strchanged.IndexOf("BA_DEF_DEF_") < 0)
                        {
                            // A definition counts only when its ';' is on this same line.
                            // Definitions spread over several lines never reach vcstrBA_DEF.
                            if (strchanged.IndexOf(';') >= 0)
                                vcstrBA_DEF.Add(strchanged);
                        }
                        else
                        {
                            // Defaults are stored apart and applied after all definitions are
                            // parsed, because they find their definition by name.
                            if (strchanged.IndexOf(';') >= 0)
                                vcstrBA_DEF_DEF.Add(strchanged);
                        }
                    }
                    else if( strchanged.IndexOf("BA_")>= 0)
                    {
                        // BA_ lines are attribute values. Definition lines were already caught by
                        // the branch above.
                        if(strchanged.IndexOf("BA_DEF_")< 0)
                        {
                            // Value lines wait until every definition is parsed, so each value can
                            // take its data type and object type from its definition.
                            if (strchanged.IndexOf(';') >= 0)
                                vcstrBA.Add(strchanged);
                        }
                    }
                }
            }
            // Example: BA_DEF_ SG_ "Address" INT 0 255; splits into BA_DEF_, SG_, "Address", INT,
            // 0 and 255. That gives object type 4 from index 1, the name Address from index 2 and
            // type INT from index 3. A whole-file line BA_DEF_ "BusType" STRING; gives the name at
            // index 1 and STRING at index 2.
            for (int i = 0; i < vcstrBA_DEF.Count(); i++)
            {
                string strdescripe = "";
                string strdestemp = "";
                string strtemp = vcstrBA_DEF[i];
                // The ';' is removed and double spaces become single ones before splitting on ' '.
                // A single Replace pass still leaves a double space wherever there were four.
                strtemp = strtemp.Replace(";", "");
                strtemp = strtemp.Replace("  ", " ");
                // bnexttime is set when index 1 holds an object keyword instead of the quoted
                // name. bOver is set once the closing quote of the name has been seen. The type
                // branches at indexes 2 and 3 act only after bOver is set.
                bool bnexttime = false;
                bool bOver = false;
                if (strtemp.IndexOf("BA_DEF_") >= 0)
                {
                    //字符串解析开始
                    AttributePack attributePack = new AttributePack();
                    // Object type codes: 1 means no object keyword (whole file), 2 BU_, 3 BO_, 4
                    // SG_, 5 EV_, 0 an unrecognised keyword. Later passes branch on these codes.
                    attributePack.btObjectType = 1;
                    // Splitting on single spaces makes a quoted name that contains a space span
                    // two tokens, which is why the name can close at index 2 or 3. E.g. BA_DEF_
                    // SG_ "Fix Point" INT 0 9 puts "Fix at index 2, Point" at 3 and INT at 4.
                    string[] ss = strtemp.Split(' ');
                    for (int j = 0; j < ss.Count(); j++)
                    {
                        strdescripe = "";
                        strdestemp = ss[j];
                        strdestemp = strdestemp.Trim();
                        // The leading keyword is skipped. At index 0 no other branch matches, so
                        // any other first token is ignored as well.
                        if (j == 0 && strdestemp == "BA_DEF_")
                        {

                        }
                        else
                        {
                            // A token at index 1 without a quote is the object keyword. The name
                            // then follows at index 2, so bnexttime marks that every later field
                            // sits one index further right.
                            if (j == 1 && strdestemp.IndexOf("\"") < 0)
                            {
                                // An unrecognised keyword at index 1 still shifts the fields, but
                                // it leaves object type 0, which none of the later passes select.
                                bnexttime = true;
                                if (strdestemp.Equals("BU_"))
                                {
                                    attributePack.btObjectType = 2;
                                }
                                else if (strdestemp.Equals("BO_"))
                                {
                                    attributePack.btObjectType = 3;
                                }
                                else if (strdestemp.Equals("SG_"))
                                {
                                    attributePack.btObjectType = 4;
                                }
                                else if (strdestemp.Equals("EV_"))
                                {
                                    attributePack.btObjectType = 5;
                                }
                                else
                                {
                                    attributePack.btObjectType = 0;
                                }
                            }
                            else if (j == 1 && strdestemp.IndexOf("\"") >= 0)
                            {
                                // A quoted name that ends in a quote is complete in one token.
                                // Otherwise bOver stays false and the next token is appended to
                                // the name after a space.
                                if (strdestemp.Substring(strdestemp.Length - 1).Equals("\""))
                                {
                                    bOver = true;
                                }
                                // Replace strips every quote in the token. A closed name like
                                // "BusType" becomes BusType, and an open one like "Fix becomes
                                // Fix.
                                strdescripe = strdestemp.Replace("\"", "");
                                attributePack.m_vcchName = strdescripe.ToArray();
                            }
                            else if (j == 2 && strdestemp.IndexOf("\"") >= 0)
                            {

                                if (strdestemp.Substring(strdestemp.Length - 1).Equals("\""))
                                {
                                    bOver = true;
                                    if (bnexttime == true)
                                    {
                                        strdescripe = strdestemp.Replace("\"", "");
                                        // After a keyword at index 1, this token is the whole
                                        // name. Without a keyword, it is the closing half of a
                                        // name opened at index 1, and the branch below joins it
                                        // on.
                                        attributePack.m_vcchName = strdescripe.ToArray();
                                    }
                                    else
                                    {
                                        strdescripe = strdestemp.Replace("\"", "");
                                        // The second half of a name split by a space is joined
                                        // back, e.g. "Bus" + "Type\"" gives "Bus Type".
                                        string strTemp = new string(attributePack.m_vcchName);
                                        strTemp += ' ';
                                        strTemp += strdescripe;
                                        attributePack.m_vcchName = strTemp.ToArray();
                                    }

                                }
                                else
                                {
                                    strdescripe = strdestemp.Replace("\"", "");
                                    // An open quote here starts a two-token name after a keyword.
                                    // E.g. "Fix stores Fix, and index 3 appends the rest.
                                    attributePack.m_vcchName = strdescripe.ToArray();
                                }

                            }
                            else if (j == 2 && strdestemp.IndexOf("\"") < 0)
                            {
                                // The type at index 2 counts only when the name closed at index 1,
                                // i.e. a one-token name with no object keyword.
                                if (bOver == true)
                                {
                                    // Data type codes: INT 0, HEX 1, FLOAT 2, STRING 3, ENUM 4.
                                    // The value parsers below rely on these codes.
                                    if (strdestemp.Equals("INT"))
                                    {
                                        attributePack.btDataType = 0;
                                    }
                                    else if (strdestemp.Equals("HEX"))
                                    {
                                        attributePack.btDataType = 1;
                                    }
                                    else if (strdestemp.Equals("FLOAT"))
                                    {
                                        attributePack.btDataType = 2;
                                    }
                                    else if (strdestemp.Equals("STRING"))
                                    {
                                        attributePack.btDataType = 3;
                                    }
                                    else if (strdestemp.Equals("ENUM"))
                                    {
                                        attributePack.btDataType = 4;
                                    }
                                }


                            }
                            else if (j == 3 && strdestemp.IndexOf("\"") >= 0)
                            {

                                if (strdestemp.Substring(strdestemp.Length - 1).Equals("\""))
                                {
                                    // Closes a name that started at index 2 by joining it with a
                                    // space. E.g. Fix plus Point" gives Fix Point.
                                    bOver = true;
                                    strdescripe = strdestemp.Replace("\"", "");
                                    string strTemp = new string(attributePack.m_vcchName);
                                    strTemp += ' ';
                                    strTemp += strdescripe;
                                    attributePack.m_vcchName = strTemp.ToArray();
                                }

                            }
                            else if (j == 3 && strdestemp.IndexOf("\"") < 0)
                            {
                                // bOver is true here when the name closed at index 2. That covers
                                // a one-token name after a keyword and a two-token name without
                                // one. E.g. BA_DEF_ "Fix Point" INT puts INT at index 3.
                                if (bOver == true)
                                {
                                    if (strdestemp.Equals("INT"))
                                    {
                                        attributePack.btDataType = 0;
                                    }
                                    else if (strdestemp.Equals("HEX"))
                                    {
                                        attributePack.btDataType = 1;
                                    }
                                    else if (strdestemp.Equals("FLOAT"))
                                    {
                                        attributePack.btDataType = 2;
                                    }
                                    else if (strdestemp.Equals("STRING"))
                                    {
                                        attributePack.btDataType = 3;
                                    }
                                    else if (strdestemp.Equals("ENUM"))
                                    {
                                        attributePack.btDataType = 4;
                                    }
                                }

                            }
                            else if (j == 4)
                            {
                                // Index 4 holds the type only when an object keyword shifted the
                                // fields. A name split over two tokens with no keyword also puts
                                // the type at index 4, but that case is not handled here.
                                if (bnexttime == true)
                                {
                                    // This reaches the type for a keyword followed by a two-token
                                    // name, e.g. SG_ "Fix Point" INT with INT at index 4. After a
                                    // keyword and a one-token name, index 4 holds the minimum and
                                    // matches no type word.
                                    if (strdestemp.Equals("INT"))
                                    {
                                        attributePack.btDataType = 0;
                                    }
                                    else if (strdestemp.Equals("HEX"))
                                    {
                                        attributePack.btDataType = 1;
                                    }
                                    else if (strdestemp.Equals("FLOAT"))
                                    {
                                        attributePack.btDataType = 2;
                                    }
                                    else if (strdestemp.Equals("STRING"))
                                    {
                                        attributePack.btDataType = 3;
                                    }
                                    else if (strdestemp.Equals("ENUM"))
                                    {
                                        attributePack.btDataType = 4;
                                    }
                                }
                            }
                            else
                            {

                            }

                        }
                    }
                    // Every definition line adds one entry, even if its name could not be read.
                    m_vcAttributePack.Add(attributePack);
                }
            }
            //BA_DEF_DEF
            for (int i = 0; i < vcstrBA_DEF_DEF.Count(); i++)
            {
                // Example: BA_DEF_DEF_ "BusType" "CAN"; splits into BA_DEF_DEF_, "BusType" and
                // "CAN". Index 1 closes the name and finds the BusType definition. Index 2 is then
                // read as the value, and because that definition has data type 3, CAN goes to
                // strValue.
                string strdescripe = "";
                string strdestemp = "";
                bool bExend = false;
                string strTemp = "";
                string strtemp = vcstrBA_DEF_DEF[i];
                strtemp = strtemp.Replace(";", "");
                strtemp = strtemp.Replace("  ", " ");
                // Starts as a placeholder. Once the name is found, attributePack refers to the
                // matching element of m_vcAttributePack, and the value parsed below goes to it. A
                // default whose name matches no definition is parsed into the placeholder and is
                // not added anywhere.
                AttributePack attributePack = new AttributePack();
                if (strtemp.IndexOf("BA_DEF_DEF_") >= 0)
                {
                    string[] ss = strtemp.Split(' ');
                    for (int j = 0; j < ss.Count(); j++)
                    {
                        strdestemp = ss[j];
                        strdestemp = strdestemp.Trim();
                        if (j == 0 && strdestemp == "BA_DEF_DEF_")
                        {

                        }
                        else
                        {
                            // A one-token name completes at index 1, so the value is at index 2. A
                            // two-token name puts the value at index 3.
                            if (j == 1 && strdestemp.IndexOf("\"") >= 0)
                            {
                                if (strdestemp.Substring(strdestemp.Length - 1).Equals("\""))
                                {
                                    // bExend marks the name as complete, so index 2 is read as the
                                    // value. When the name stays open, index 2 completes it and
                                    // the value follows at index 3.
                                    bExend = true;
                                    strTemp = strdestemp.Replace("\"", "");
                                    for (int k = 0; k < m_vcAttributePack.Count(); k++)
                                    {
                                        string str = new string(m_vcAttributePack[k].m_vcchName);
                                        if (strTemp.Equals(str))
                                        {
                                            attributePack = m_vcAttributePack[k];
                                            // The first definition with this name is used.
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    bExend = false;
                                    strTemp = strdestemp.Replace("\"", "");
                                    strdescripe = strTemp;
                                }
                            }
                            else if (j == 2)
                            {
                                if (bExend == false)
                                {
                                    if (strdestemp.Substring(strdestemp.Length - 1).Equals("\""))
                                    {
                                        bExend = true;
                                        strTemp = strdestemp.Replace("\"", "");
                                        strdescripe += ' ';
                                        strdescripe += strTemp;
                                        strTemp = strdescripe;
                                        // Unlike the one-token case, this loop does not break, so
                                        // the last definition with the joined name is the one
                                        // used.
                                        for (int k = 0; k < m_vcAttributePack.Count(); k++)
                                        {
                                            string str = new string(m_vcAttributePack[k].m_vcchName);
                                            if (strTemp.Equals(str))
                                            {
                                                attributePack = m_vcAttributePack[k];
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // INT and HEX values both go through Convert.ToInt32 as
                                    // decimal text. FLOAT goes to dValue. STRING and ENUM are kept
                                    // only when quoted, with the quotes stripped.
                                    if (attributePack.btDataType == 0)
                                    {
                                        // Convert.ToInt32 throws FormatException for text that is
                                        // not a decimal integer and OverflowException outside the
                                        // int range. Either exception propagates out of
                                        // LoadFromDBCFile and leaves the lists partly filled.
                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                    }
                                    else if (attributePack.btDataType == 1)
                                    {
                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                    }
                                    else if (attributePack.btDataType == 2)
                                    {
                                        // InvariantCulture makes '.' the decimal separator, so 0.5
                                        // reads as one half on any system locale.
                                        attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                    }
                                    else if (attributePack.btDataType == 3)
                                    {
                                        if (strdestemp.IndexOf("\"") >= 0)
                                        {
                                            strTemp = strdestemp.Replace("\"", "");
                                            attributePack.strValue = strTemp;
                                        }
                                    }
                                    else if (attributePack.btDataType == 4)
                                    {
                                        if (strdestemp.IndexOf("\"") >= 0)
                                        {
                                            strTemp = strdestemp.Replace("\"", "");
                                            attributePack.strValue = strTemp;
                                        }
                                    }
                                }

                            }
                            else if (j == 3)
                            {
                                // For a name joined from indexes 1 and 2, the value sits at index
                                // 3 and is converted by the same data-type rules as at index 2.
                                if (bExend == true)
                                {
                                    if (attributePack.btDataType == 0)
                                    {
                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                    }
                                    else if (attributePack.btDataType == 1)
                                    {
                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                    }
                                    else if (attributePack.btDataType == 2)
                                    {
                                        attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                    }
                                    else if (attributePack.btDataType == 3)
                                    {
                                        if (strdestemp.IndexOf("\"") >= 0)
                                        {
                                            strTemp = strdestemp.Replace("\"", "");
                                            attributePack.strValue = strTemp;
                                        }
                                    }
                                    else if (attributePack.btDataType == 4)
                                    {
                                        if (strdestemp.IndexOf("\"") >= 0)
                                        {
                                            strTemp = strdestemp.Replace("\"", "");
                                            attributePack.strValue = strTemp;
                                        }
                                    }
                                }
                            }
                            else
                            {

                            }
                        }
                    }
                }
            }
            //BA_ 
            for (int i = 0; i < vcstrBA.Count(); i++)
            {
                // Example: BA_ "Address" SG_ 256 Volt 16; splits into BA_, "Address", SG_, 256,
                // Volt and 16. Index 1 copies object type 4 and the data type from the definition.
                // Then index 3 gives ID 256, index 4 the signal name Volt and index 5 the value
                // 16. The SG_ keyword at index 2 is not read; the object type comes only from the
                // definition.
                string strdescripe = "";
                string strdestemp = "";
                bool bExend = false;
                string strTemp = "";
                string strtemp = vcstrBA[i];
                strtemp = strtemp.Replace(";", "");
                strtemp = strtemp.Replace("  ", " ");
                if (strtemp.IndexOf("BA_") >= 0)
                {
                    // Each BA_ line makes a new entry instead of updating its definition. One name
                    // can therefore appear many times in m_vcAttributePack, once for each object
                    // it is set on.
                    AttributePack attributePack = new AttributePack();
                    string[] ss = strtemp.Split(' ');
                    for (int j = 0; j < ss.Count(); j++)
                    {
                        strdestemp = ss[j];
                        strdestemp = strdestemp.Trim();
                        if (j == 0 && strdestemp == "BA_")
                        {

                        }
                        else
                        {
                            if (j == 1 && strdestemp.IndexOf("\"") >= 0)
                            {
                                // A name closed at index 1 means the fields are not shifted
                                // (bExend false). An open name joins index 2 and pushes every
                                // following field one index right (bExend true).
                                if (strdestemp.Substring(strdestemp.Length - 1).Equals("\""))
                                {
                                    //消息类型
                                    bExend = false;
                                    strTemp = strdestemp.Replace("\"", "");
                                    // All definitions were added before this pass began and sit
                                    // ahead of every value entry in the list. A name that has a
                                    // definition therefore resolves to that definition first.
                                    for (int k = 0; k < m_vcAttributePack.Count(); k++)
                                    {
                                        string str = new string(m_vcAttributePack[k].m_vcchName);
                                        if (strTemp.Equals(str))
                                        {
                                            // Only the data type, name and object type are taken
                                            // from the definition. The message ID, signal name and
                                            // value come from the tokens of this line.
                                            attributePack.btDataType = m_vcAttributePack[k].btDataType;
                                            attributePack.m_vcchName = m_vcAttributePack[k].m_vcchName;
                                            attributePack.btObjectType = m_vcAttributePack[k].btObjectType;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    //消息类型
                                    bExend = true;
                                    strTemp = strdestemp.Replace("\"", "");
                                    strdescripe = strTemp;
                                }
                            }
                            else if (j >= 2 && bExend==false)
                            {
                                // With the name closed at index 1, index 2 holds the object
                                // keyword for message or signal values, so only whole-file
                                // attributes read a value there. E.g. BA_ "BusType" "CAN"; stores
                                // CAN in strValue.
                                if (j == 2 )
                                {
                                    // Whole-file attributes (object type 1) carry their value
                                    // directly after the name.
                                    if (attributePack.btObjectType == 1)
                                    {
                                        if (attributePack.btDataType == 0)
                                        {
                                            attributePack.nValue = Convert.ToInt32(strdestemp);
                                        }
                                        else if (attributePack.btDataType == 1)
                                        {
                                            attributePack.nValue = Convert.ToInt32(strdestemp);
                                        }
                                        else if (attributePack.btDataType == 2)
                                        {
                                            attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                        }
                                        else if (attributePack.btDataType == 3)
                                        {
                                            if (strdestemp.IndexOf("\"") >= 0)
                                            {
                                                strTemp = strdestemp.Replace("\"", "");
                                                attributePack.strValue = strTemp;
                                            }
                                        }
                                        else if (attributePack.btDataType == 4)
                                        {
                                            if (strdestemp.IndexOf("\"") >= 0)
                                            {
                                                strTemp = strdestemp.Replace("\"", "");
                                                attributePack.strValue = strTemp;
                                            }
                                        }
                                    }
                                }
                                else if(j>2)
                                {
                                    // Values for node (2) and environment (5) attributes keep only
                                    // their name and types, because none of these branches reads
                                    // their tokens.
                                    if (attributePack.btObjectType != 1)
                                    {
                                        if (j == 3)
                                        {
                                            // Message (3) and signal (4) attributes carry the
                                            // numeric ID at index 3. A message value follows at 4;
                                            // a signal gives its unique name at 4 and its value at
                                            // 5.
                                            if (attributePack.btObjectType == 3 || attributePack.btObjectType == 4)
                                            {
                                                // Convert.ToUInt32 reads the ID as decimal text,
                                                // e.g. 256. A negative or non-numeric token throws
                                                // and ends the load.
                                                attributePack.dwMsgID = Convert.ToUInt32(strdestemp);
                                            }
                                        }
                                        else if(j==4)
                                        {
                                            if (attributePack.btObjectType == 3)
                                            {
                                                if (attributePack.btDataType == 0)
                                                {
                                                    attributePack.nValue = Convert.ToInt32(strdestemp);
                                                }
                                                else if (attributePack.btDataType == 1)
                                                {
                                                    attributePack.nValue = Convert.ToInt32(strdestemp);
                                                }
                                                else if (attributePack.btDataType == 2)
                                                {
                                                    attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                                }
                                                else if (attributePack.btDataType == 3)
                                                {
                                                    if (strdestemp.IndexOf("\"") >= 0)
                                                    {
                                                        strTemp = strdestemp.Replace("\"", "");
                                                        attributePack.strValue = strTemp;
                                                    }
                                                }
                                                else if (attributePack.btDataType == 4)
                                                {
                                                    if (strdestemp.IndexOf("\"") >= 0)
                                                    {
                                                        strTemp = strdestemp.Replace("\"", "");
                                                        attributePack.strValue = strTemp;
                                                    }
                                                }
                                            }
                                            else if (attributePack.btObjectType == 4)
                                            {
                                                // The signal name is kept as written. The later
                                                // passes compare it with each signal's unique name,
                                                // including any numeric prefix, so 12_Volt must be
                                                // given as 12_Volt.
                                                attributePack.m_vcchSigName= strdestemp.ToArray();
                                            }
                                        }
                                        else if (j == 5)
                                        {
                                            if (attributePack.btObjectType == 4)
                                            {
                                                if (attributePack.btDataType == 0)
                                                {
                                                    attributePack.nValue = Convert.ToInt32(strdestemp);
                                                }
                                                else if (attributePack.btDataType == 1)
                                                {
                                                    attributePack.nValue = Convert.ToInt32(strdestemp);
                                                }
                                                else if (attributePack.btDataType == 2)
                                                {
                                                    attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                                }
                                                else if (attributePack.btDataType == 3)
                                                {
                                                    if (strdestemp.IndexOf("\"") >= 0)
                                                    {
                                                        strTemp = strdestemp.Replace("\"", "");
                                                        attributePack.strValue = strTemp;
                                                    }
                                                }
                                                else if (attributePack.btDataType == 4)
                                                {
                                                    if (strdestemp.IndexOf("\"") >= 0)
                                                    {
                                                        strTemp = strdestemp.Replace("\"", "");
                                                        attributePack.strValue = strTemp;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (j>=2 && bExend == true)
                            {
                                if (j == 2)
                                {
                                    // Completes a name opened at index 1, e.g. "Fix and Point"
                                    // give Fix Point. The definition lookup then copies the types
                                    // for the rest of the line.
                                    if ( strdestemp.Substring(strdestemp.Length - 1).Equals("\""))
                                    {
                                        strTemp = strdestemp.Replace("\"", "");
                                        strdescripe += ' ';
                                        strdescripe += strTemp;
                                        strTemp = strdescripe;
                                        for (int k = 0; k < m_vcAttributePack.Count(); k++)
                                        {
                                            string str = new string(m_vcAttributePack[k].m_vcchName);
                                            if (strTemp.Equals(str))
                                            {
                                                attributePack.btDataType = m_vcAttributePack[k].btDataType;
                                                attributePack.m_vcchName = m_vcAttributePack[k].m_vcchName;
                                                attributePack.btObjectType = m_vcAttributePack[k].btObjectType;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (j >= 3)
                                {
                                    // After a two-token name, a whole-file value follows at index
                                    // 3. Each later token is converted by the same rules and
                                    // overwrites it.
                                    if (attributePack.btObjectType == 1)
                                    {
                                        if (attributePack.btDataType == 0)
                                        {
                                            attributePack.nValue = Convert.ToInt32(strdestemp);
                                        }
                                        else if (attributePack.btDataType == 1)
                                        {
                                            attributePack.nValue = Convert.ToInt32(strdestemp);
                                        }
                                        else if (attributePack.btDataType == 2)
                                        {
                                            attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                        }
                                        else if (attributePack.btDataType == 3)
                                        {
                                            if (strdestemp.IndexOf("\"") >= 0)
                                            {
                                                strTemp = strdestemp.Replace("\"", "");
                                                attributePack.strValue = strTemp;
                                            }
                                        }
                                        else if (attributePack.btDataType == 4)
                                        {
                                            if (strdestemp.IndexOf("\"") >= 0)
                                            {
                                                strTemp = strdestemp.Replace("\"", "");
                                                attributePack.strValue = strTemp;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With the name split over two tokens, the ID moves to
                                        // index 4, the signal name or message value to 5, and the
                                        // signal value to 6.
                                        if (attributePack.btObjectType != 1 && j!=3)
                                        {
                                            // Here index 3 holds the object keyword, and the j !=
                                            // 3 test skips it.
                                            if (j == 4)
                                            {
                                                if (attributePack.btObjectType == 3 || attributePack.btObjectType == 4)
                                                {
                                                    attributePack.dwMsgID = Convert.ToUInt32(strdestemp);
                                                }
                                            }
                                            else if (j == 5)
                                            {
                                                if (attributePack.btObjectType == 3)
                                                {
                                                    if (attributePack.btDataType == 0)
                                                    {
                                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                                    }
                                                    else if (attributePack.btDataType == 1)
                                                    {
                                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                                    }
                                                    else if (attributePack.btDataType == 2)
                                                    {
                                                        attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                                    }
                                                    else if (attributePack.btDataType == 3)
                                                    {
                                                        if (strdestemp.IndexOf("\"") >= 0)
                                                        {
                                                            strTemp = strdestemp.Replace("\"", "");
                                                            attributePack.strValue = strTemp;
                                                        }
                                                    }
                                                    else if (attributePack.btDataType == 4)
                                                    {
                                                        if (strdestemp.IndexOf("\"") >= 0)
                                                        {
                                                            strTemp = strdestemp.Replace("\"", "");
                                                            attributePack.strValue = strTemp;
                                                        }
                                                    }
                                                }
                                                else if (attributePack.btObjectType == 4)
                                                {
                                                    attributePack.m_vcchSigName = strdestemp.ToArray();
                                                }
                                            }
                                            else if (j == 6)
                                            {
                                                if (attributePack.btObjectType == 4)
                                                {
                                                    if (attributePack.btDataType == 0)
                                                    {
                                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                                    }
                                                    else if (attributePack.btDataType == 1)
                                                    {
                                                        attributePack.nValue = Convert.ToInt32(strdestemp);
                                                    }
                                                    else if (attributePack.btDataType == 2)
                                                    {
                                                        attributePack.dValue = Convert.ToDouble(strdestemp, CultureInfo.InvariantCulture);
                                                    }
                                                    else if (attributePack.btDataType == 3)
                                                    {
                                                        if (strdestemp.IndexOf("\"") >= 0)
                                                        {
                                                            strTemp = strdestemp.Replace("\"", "");
                                                            attributePack.strValue = strTemp;
                                                        }
                                                    }
                                                    else if (attributePack.btDataType == 4)
                                                    {
                                                        if (strdestemp.IndexOf("\"") >= 0)
                                                        {
                                                            strTemp = strdestemp.Replace("\"", "");
                                                            attributePack.strValue = strTemp;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {

                            }
                        }
                    }
                    // The entry is appended while the loop walks vcstrBA, so the growing
                    // m_vcAttributePack does not change how many lines are parsed.
                    m_vcAttributePack.Add(attributePack);
                }
            }
            //自定义值解析完毕
            for(int i=0;i< m_vcAttributePack.Count(); i++)
            {
                // Names are compared with the ordinal, case-sensitive string Equals. Each
                // attribute must be spelled exactly as in these strings, including InterVal.
                string strBusType = @"BusType";
                string strNominalRate = @"NominalRate";
                string strFlexibleRate = @"FlexibleRate";
                string strPortNo = @"PortNo";
                string strPortVolt = @"PortVolt";
                string strPullRes = @"PullRes";
                string strInterval = @"InterVal";
                string strCRCFlag = @"CRCFlag";
                string strExtendType = @"ExtendType";
                AttributePack attributePack = new AttributePack();
                // Entries are visited in list order. When several entries share one of these
                // names, e.g. a definition and a later BA_ value, the last one visited sets the
                // field.
                string strTemp = new string(m_vcAttributePack[i].m_vcchName);
                if (strBusType.Equals(strTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    // Only these exact strings change the bus mode. Any other string leaves it at
                    // its previous value, which starts as eModeInvalid.
                    if (attributePack.strValue.Equals("CAN"))
                    {
                        // The mode goes to both this object and the settings structure, so the two
                        // agree after the load.
                        m_btTrafMode = TagBusType.eModeCanBus;
                        m_StDBCFilePros.m_StDBCPros.m_btTrafMode = TagBusType.eModeCanBus; 
                    }
                    else if (attributePack.strValue.Equals("SMBUS"))
                    {
                        m_btTrafMode = TagBusType.eModeSMBus;
                        m_StDBCFilePros.m_StDBCPros.m_btTrafMode = TagBusType.eModeSMBus;
                    }
                    else if(attributePack.strValue.Equals("I2C"))
                    {
                        m_btTrafMode = TagBusType.eModeI2C;
                        m_StDBCFilePros.m_StDBCPros.m_btTrafMode = TagBusType.eModeI2C;
                    }
                    else if (attributePack.strValue.Equals("HDQ"))
                    {
                        m_btTrafMode = TagBusType.eModeHDQ;
                        m_StDBCFilePros.m_StDBCPros.m_btTrafMode = TagBusType.eModeHDQ;
                    }
                    else if (attributePack.strValue.Equals("RS485"))
                    {
                        m_btTrafMode = TagBusType.eModeRS485;
                        m_StDBCFilePros.m_StDBCPros.m_btTrafMode = TagBusType.eModeRS485;
                    }
                    else if (attributePack.strValue.Equals("Ethernet"))
                    {
                        m_btTrafMode = TagBusType.eModeEthernet;
                        m_StDBCFilePros.m_StDBCPros.m_btTrafMode = TagBusType.eModeEthernet;
                    }
                }
                else if (strFlexibleRate.Equals(strTemp))
                {
                    // Rates are converted with a cast, so a negative value wraps, e.g. -1 becomes
                    // 4294967295.
                    attributePack = m_vcAttributePack[i];
                    // Numbers are stored in nValue and narrowed by cast. E.g. a PortNo of 300
                    // becomes (byte)300 = 44.
                    m_StDBCFilePros.m_StDBCPros.dwFlexibleRate = (uint)attributePack.nValue;
                }
                else if (strNominalRate.Equals(strTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    m_StDBCFilePros.m_StDBCPros.dwNominalRate = (uint)attributePack.nValue;
                }
                else if (strPortNo.Equals(strTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    m_StDBCFilePros.m_StDBCPros.m_btPortNo = (byte)attributePack.nValue;
                }
                else if (strPortVolt.Equals(strTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    // Port voltage, pull resistor, interval and CRC flag keep only the low eight
                    // bits of nValue, e.g. 260 becomes 4.
                    m_StDBCFilePros.m_StDBCPros.m_btPortVolt = (byte)attributePack.nValue;
                }
                else if (strPullRes.Equals(strTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    m_StDBCFilePros.m_StDBCPros.m_btPullRes = (byte)attributePack.nValue;
                }
                else if (strInterval.Equals(strTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    m_StDBCFilePros.m_StDBCPros.m_btInterval = (byte)attributePack.nValue;
                }
                else if (strCRCFlag.Equals(strTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    // The CRCFlag attribute fills the m_btCRCType setting.
                    m_StDBCFilePros.m_StDBCPros.m_btCRCType = (byte)attributePack.nValue;
                }
                else if (strExtendType.Equals(strTemp))
                {
                }
                else
                {

                }
            }

            // Unit name stored for a signal whose unit string is empty.
            string strNOneUnit = "None";
            // Scratch number reused for the start bit, the bit count and the byte-order digit of
            // each signal.
            uint dwmyStartBit = 0;
            // This holds the message being built. Signals that come before any BO_ line attach to
            // this initial pack.
            MsgPack msgPack = new MsgPack();
            // Only this first pack gets the bus mode. The packs created on each BO_ line do not
            // copy it, so signals copy mode from msgPack at the time they are read.
            msgPack.m_btTrafMode = m_btTrafMode;
            // k12345 and i12345_1 hold character positions while fields are cut out of tokens. The
            // comment pass further down reuses them.
            int k12345 = 0;
            int i12345_1 = 0;
            // vcstrBO holds BO_ and SG_ lines in file order. A single pass can therefore keep one
            // message open and attach each following signal to it.
            for (int i = 0; i < vcstrBO.Count; i++)
            {
                string temp = vcstrBO[i];
                if (temp.IndexOf("BO_") >= 0)
                {
                    // Example: BO_ 256 Engine: 8 ECU gives ID 256 at index 1 and the name Engine
                    // at index 2 with its colon cut off. The byte count 8 is at index 3 and the
                    // transmitter ECU at index 4.
                    string[] ss = temp.Split(' ');
                    bool bMsgName = false;
                    for (int j = 0; j < ss.Count(); j++)
                    {
                        string str = ss[j].Trim();
                        if (j == 0 && str == "BO_")
                        {
                            // The pack in progress is stored when a new BO_ line starts, unless
                            // this is the first line and nothing has been read into it yet.
                            if (i > 0)
                            {
                                // Each message is stored when the next BO_ arrives, even if no
                                // signal followed it, so messages without signals are kept. When
                                // BO_ is the first line, the initial pack is not stored.
                                m_vcMsgPack.Add(msgPack);
                            }
                            // A fresh instance is needed because the stored pack is held by
                            // reference. Reusing it would alter the message already in the list.
                            msgPack = new MsgPack(); //2018/06/30 防止引用内存里面的数据进去
                        }
                        else if (j == 1)
                        {
                            // Convert.ToUInt32 reads decimal text. E.g. 2147483904 is accepted,
                            // and because it is above 0x7FF it gets frame type 1.
                            msgPack.m_dwMsgID = Convert.ToUInt32(str);
                            // IDs above 0x7FF do not fit in 11 bits, so they are marked frame type
                            // 1 (extended). 0x7FF and below get frame type 0.
                            if (msgPack.m_dwMsgID > 0x7FF)
                            {
                                msgPack.m_btFramType = 1;
                            }
                            else
                            {
                                msgPack.m_btFramType = 0;
                            }
                        }
                        else if (j == 2)
                        {
                            bMsgName = false;
                            // "Name:" with the colon attached puts the byte count at index 3.
                            // "Name :" puts the colon at index 3 and the count at index 4.
                            if (str.IndexOf(':') >= 0)
                            {
                                bMsgName = true;
                                // The name ends at the first colon, so Engine: becomes Engine.
                                k12345 = str.IndexOf(':');
                                str = str.Substring(0, k12345);
                            }
                            msgPack.m_vcchName = str.ToCharArray();
                        }
                        else if (j >= 3 && bMsgName == true)
                        {
                            //跳过一个字符串
                            if (j == 3)
                            {
                                //控制帧个数
                                uint dwTempData = Convert.ToUInt32(str);
                                // The byte count is parsed as uint and narrowed to byte, so 300
                                // would store 44.
                                msgPack.m_btDataByte = (byte)dwTempData;
                            }
                            else if (j == 4)
                            {
                                //ADMA
                                if (str.IndexOf("ADMA") >= 0)
                                {
                                    // A transmitter token containing ADMA sets interface 0xFF. Any
                                    // other transmitter leaves m_btInterface at its MsgPack
                                    // default.
                                    msgPack.m_btInterface = (byte)(0xFF);
                                }
                            }
                        }
                        else if (j >= 3 && bMsgName == false)
                        {
                            if (j != 3)
                            {
                                // In this form the byte count goes through Convert.ToByte, which
                                // throws OverflowException above 255. The attached-colon form
                                // narrows it by cast instead.
                                if (j == 4)
                                {
                                    //控制帧个数
                                    msgPack.m_btDataByte = Convert.ToByte(str);
                                }
                                else if (j == 5)
                                {
                                    //ADMA
                                    if (str.IndexOf("ADMA") >= 0)
                                    {
                                        msgPack.m_btInterface = (byte)(0xFF);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached only when index 0 is not exactly BO_, e.g. a line that
                            // contains BO_ later in its text.
                            Trace.Assert(false, "逻辑错误");
                        }
                    }
                }
                else if (temp.IndexOf("SG_") >= 0)
                {
                    //7.开始解析 SG 解析的消息体
                    string[] ss = temp.Split(' ');
                    // Example: SG_ 12_Volt : 8|16@1+ (0.1,-40) [0|250] "V" ECU is a plain signal.
                    // A multiplexed signal has M or m3 between the name and the colon.
                    MsgSubPack msgSubPack = new MsgSubPack();
                    // Each signal copies the current message's ID, length, frame type, mode,
                    // interface and name, so it must be read after its BO_ line.
                    msgSubPack.m_dwMsgID = msgPack.m_dwMsgID;
                    msgSubPack.m_btMsgByteCount = msgPack.m_btDataByte;
                    msgSubPack.m_btFramType = msgPack.m_btFramType;
                    msgSubPack.m_btTrafMode = msgPack.m_btTrafMode;
                    msgSubPack.m_btInterface = msgPack.m_btInterface;
                    // The message's name array is shared with the signal, not copied.
                    msgSubPack.m_vcchMsgName = msgPack.m_vcchName;
                    // Zero is the multiplex value for plain signals and for the switch signal
                    // itself.
                    msgSubPack.m_dwMultiPlexValue = 0;
                    // A colon at index 2 means there is no multiplex marker. Otherwise index 2 is
                    // "M" or "m<n>" and every later field moves one index right.
                    if (ss[2] == ":")
                    {
                        msgSubPack.m_bHasSwitch = false;
                        msgSubPack.m_bIsSwitch = false;
                        for (int j = 0; j < ss.Count(); j++)
                        {
                            string str = ss[j];
                            str = str.Trim();
                            if (j == 0)
                            {
                                if (str != "SG_")
                                {
                                    // A line without SG_ as its first token, e.g. one that
                                    // contains SG_ later in its text, only asserts here, and
                                    // parsing of its tokens goes on.
                                    Trace.Assert(false, "逻辑错误");
                                }
                            }
                            else if (j == 1)
                            {

                                // The full token is kept as the unique name. The comment,
                                // value-type and attribute passes match signals by this name.
                                msgSubPack.m_vcchUniqueName = str.ToCharArray();
                                int m = -1;
                                m = str.IndexOf("_");
                                // A unique name with a numeric prefix, e.g. "12_Volt", gets the
                                // short name "Volt". Names without such a prefix keep the full
                                // text. m_vcchUniqueName always keeps the full text.
                                if (m >= 0 && str.Length > m + 1)
                                {
                                    if (Misc.IsNumber(str.Substring(0, m)))
                                    {
                                        string Temp = str.Substring(m + 1);
                                        msgSubPack.m_vcchName = Temp.ToCharArray();
                                    }
                                    else
                                    {
                                        msgSubPack.m_vcchName = str.ToCharArray();
                                    }
                                }
                                else
                                {
                                    msgSubPack.m_vcchName = str.ToCharArray();
                                }
                            }
                            else if (j == 2)
                            {
                                // The colon is only checked, never stored.
                                Trace.Assert(str == ":", "逻辑错误");
                            }
                            else if (j == 3)
                            {
                               
                                // Parses "start|length@order sign". E.g. "8|16@1+" gives start bit
                                // 8, 16 bits, order digit 1 and unsigned.
                                k12345 = str.IndexOf('|');
                                Trace.Assert(k12345>=0, "逻辑错误");
                                string StrTemp = str.Substring(0, k12345);
                                dwmyStartBit = Convert.ToUInt32(StrTemp);
                                msgSubPack.m_dwStartBit = dwmyStartBit;
                                // In 8|16@1+ the '|' is at position 1 and '@' at 4. The bit count
                                // is Substring(2, 2) and the order digit is the character at
                                // position 5.
                                i12345_1 = str.IndexOf('@');
                                StrTemp = str.Substring(k12345 + 1, i12345_1 - k12345 - 1);
                                dwmyStartBit = Convert.ToUInt32(StrTemp);
                                msgSubPack.m_dwBisCount = dwmyStartBit;
                                k12345 = i12345_1;
                                StrTemp = str.Substring(k12345 + 1, 1);
                                dwmyStartBit = Convert.ToUInt32(StrTemp);
                                // The order digit is inverted into m_btDataMode: digit 0 stores 1
                                // and digit 1 stores 0. Any other digit leaves the default.
                                if (dwmyStartBit == 0)
                                {
                                    msgSubPack.m_btDataMode = 1;
                                }
                                else if (dwmyStartBit == 1)
                                {
                                    msgSubPack.m_btDataMode = 0;
                                }
                                // Two past '@' is the sign character, position 6 in the example.
                                k12345 = k12345 + 2;
                                StrTemp = str.Substring(k12345, 1);
                                // A sign other than '+' or '-' leaves the data type at its
                                // default.
                                if (StrTemp == "+")
                                {
                                    msgSubPack.m_btDataType = DBCValueType.eDBCValType_UnSigned;
                                }
                                else if (StrTemp == "-")
                                {
                                    msgSubPack.m_btDataType = DBCValueType.eDBCValType_Signed;
                                }
                                else
                                {
                                }
                            }
                            else if (j == 4)
                            {
                                // Parses "(factor,offset)". E.g. "(0.1,-40)" gives factor 0.1 and
                                // offset -40.
                                k12345 = str.IndexOf('(');
                                // In (0.1,-40) the ',' is at position 4 and ')' at 8, so the
                                // factor is Substring(1, 3) and the offset Substring(5, 3).
                                i12345_1 = str.IndexOf(',');
                                k12345++;
                                string StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dFactor = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                                k12345 = i12345_1 + 1;
                                i12345_1 = str.IndexOf(')');
                                StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dOffset = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                            }
                            else if (j == 5)
                            {
                                // Parses "[min|max]". E.g. "[0|250]" gives min 0 and max 250. Max
                                // below min asserts.
                                k12345 = str.IndexOf('[');
                                // In [0|250] the '|' is at position 2 and ']' at 6, giving
                                // Substring(1, 1) for the minimum and Substring(3, 3) for the
                                // maximum.
                                i12345_1 = str.IndexOf('|');
                                k12345++;
                                string StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dMin = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                                k12345 = i12345_1 + 1;
                                i12345_1 = str.IndexOf(']');
                                StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dMax = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                                Trace.Assert(msgSubPack.m_dMax >= msgSubPack.m_dMin, "逻辑错误");
                            }
                            else if (j == 6)
                            {
                                // The unit is the quoted token. A unit that contains a space
                                // splits into two tokens, so the next token is joined back before
                                // the closing quote is searched for.
                                k12345 = str.IndexOf('"');
                                // A second quote in the same token means the unit has no space,
                                // e.g. "V" has its quotes at positions 0 and 2.
                                i12345_1 = str.IndexOf('"', k12345 + 1);
                                // Without a closing quote, the next token is joined on, so "km and
                                // h" become "km h". The joined token is still visited at index 7,
                                // where nothing is parsed.
                                if (i12345_1 < 0 && ss.Count() > 7)
                                {
                                    //自动化配置参数模式下的临时Fcix
                                    str = str + ' ' + ss[7];
                                    i12345_1 = str.IndexOf('"', k12345 + 1);
                                    if (i12345_1 < 0)
                                    {
                                        // If there is still no closing quote, unit code 0 is set
                                        // and no unit name is stored.
                                        msgSubPack.m_dwUnit = 0;
                                        // continue moves on to the next token and leaves
                                        // m_vcchUnitName at its default.
                                        continue;
                                    }
                                }
                                // Substring(k+1, i-1) gives the unit text only because the opening
                                // quote is at index 0. E.g. "\"km/h\"" has quotes at 0 and 5,
                                // giving Substring(1,4) = "km/h".
                                str = str.Substring(k12345 + 1, i12345_1 - 1);
                                // An empty unit "" is stored with the name "None".
                                if (str == "")
                                {
                                    // Non-empty units keep m_dwUnit at its default. Only empty or
                                    // unterminated units set it to 0.
                                    msgSubPack.m_dwUnit = 0;
                                    msgSubPack.m_vcchUnitName = strNOneUnit.ToArray();
                                }
                                else
                                {
                                    msgSubPack.m_vcchUnitName = str.ToArray();
                                }
                            }
                            else
                            {
                                //接收机
                            }
                        }
                    }
                    else
                    {
                        // Same layout as the plain case, with a marker at index 2. E.g. SG_ Mode M
                        // : 0|4@1+ (1,0) [0|15] "" ECU is the switch, and SG_ Temp m3 : 8|8@1-
                        // (1,0) [-40|85] "C" ECU is a signal for switch value 3.
                        for (int j = 0; j < ss.Count(); j++)
                        {
                            string str = ss[j];
                            str = str.Trim();
                            if (j == 0)
                            {
                                if (str != "SG_")
                                {
                                    Trace.Assert(false, "逻辑错误");
                                }
                            }
                            else if (j == 1)
                            {

                                msgSubPack.m_vcchUniqueName = str.ToCharArray();
                                int m = -1;
                                m = str.IndexOf("_");
                                if (m >= 0 && str.Length > m + 1)
                                {
                                    if (Misc.IsNumber(str.Substring(0, m)))
                                    {
                                        string Temp = str.Substring(m + 1);
                                        msgSubPack.m_vcchName = Temp.ToCharArray();
                                    }
                                    else
                                    {
                                        msgSubPack.m_vcchName = str.ToCharArray();
                                    }
                                }
                                else
                                {
                                    msgSubPack.m_vcchName = str.ToCharArray();
                                }
                            }
                            else if (j == 2)
                            {
                                // "M" marks the multiplex switch signal itself. "m<n>" marks a
                                // signal valid only when the switch equals n, e.g. "m3" gives
                                // value 3.
                                if (str.Equals("M"))
                                {
                                    msgSubPack.m_dwMultiPlexValue = 0;
                                    msgSubPack.m_bIsSwitch = true;
                                    msgSubPack.m_bHasSwitch = false;
                                }
                                else
                                {
                                    // Any other marker that contains m is read this way. A marker
                                    // without m sets neither flag and keeps multiplex value 0.
                                    if (str.IndexOf("m") >= 0)
                                    {
                                        msgSubPack.m_bIsSwitch = false;
                                        msgSubPack.m_bHasSwitch = true;
                                        string sTemp = str.Substring(1);
                                        // The text after the first character must be a decimal
                                        // number. E.g. m12 gives 12, while a marker such as mx
                                        // throws FormatException.
                                        msgSubPack.m_dwMultiPlexValue = Convert.ToUInt32(sTemp);
                                    }
                                }
                            }
                            else if (j == 3)
                            {
                                Trace.Assert(str == ":", "逻辑错误");
                            }
                            else if (j == 4)
                            {
                                // The bit layout is parsed as at index 3 of the plain case, one
                                // token further right.
                                k12345 = str.IndexOf('|');
                                Trace.Assert(k12345 >= 0, "逻辑错误");
                                string StrTemp = str.Substring(0, k12345);
                                dwmyStartBit = Convert.ToUInt32(StrTemp);
                                msgSubPack.m_dwStartBit = dwmyStartBit;
                                i12345_1 = str.IndexOf('@');
                                StrTemp = str.Substring(k12345 + 1, i12345_1 - k12345 - 1);
                                dwmyStartBit = Convert.ToUInt32(StrTemp);
                                msgSubPack.m_dwBisCount = dwmyStartBit;
                                k12345 = i12345_1;
                                StrTemp = str.Substring(k12345 + 1, 1);
                                dwmyStartBit = Convert.ToUInt32(StrTemp);
                                if (dwmyStartBit == 0)
                                {
                                    msgSubPack.m_btDataMode = 1;
                                }
                                else if (dwmyStartBit == 1)
                                {
                                    msgSubPack.m_btDataMode = 0;
                                }
                                k12345 = k12345 + 2;
                                StrTemp = str.Substring(k12345, 1);
                                if (StrTemp == "+")
                                {
                                    msgSubPack.m_btDataType = DBCValueType.eDBCValType_UnSigned;
                                }
                                else if (StrTemp == "-")
                                {
                                    msgSubPack.m_btDataType = DBCValueType.eDBCValType_Signed;
                                }
                                else
                                {
                                }
                            }
                            else if (j == 5)
                            {
                                // Factor and offset are parsed as at index 4 of the plain case.
                                k12345 = str.IndexOf('(');
                                i12345_1 = str.IndexOf(',');
                                k12345++;
                                string StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dFactor = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                                k12345 = i12345_1 + 1;
                                i12345_1 = str.IndexOf(')');
                                StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dOffset = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                            }
                            else if (j == 6)
                            {
                                // Minimum and maximum are parsed as at index 5 of the plain case.
                                k12345 = str.IndexOf('[');
                                i12345_1 = str.IndexOf('|');
                                k12345++;
                                string StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dMin = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                                k12345 = i12345_1 + 1;
                                i12345_1 = str.IndexOf(']');
                                StrTemp = str.Substring(k12345, i12345_1 - k12345);
                                msgSubPack.m_dMax = Convert.ToDouble(StrTemp, CultureInfo.InvariantCulture);
                                Trace.Assert(msgSubPack.m_dMax >= msgSubPack.m_dMin, "逻辑错误");
                            }
                            else if (j == 7)
                            {
                                k12345 = str.IndexOf('"');
                                i12345_1 = str.IndexOf('"', k12345 + 1);
                                // The unit sits at index 7 here, so the token that may complete it
                                // is index 8.
                                if (i12345_1 < 0 && ss.Count() > 8)
                                {
                                    //自动化配置参数模式下的临时Fcix
                                    str = str + ' ' + ss[8];
                                    i12345_1 = str.IndexOf('"', k12345 + 1);
                                    if (i12345_1 < 0)
                                    {
                                        msgSubPack.m_dwUnit = 0;
                                        continue;
                                    }
                                }
                                // Same unit parsing as the non-multiplexed case, with every index
                                // moved by one.
                                str = str.Substring(k12345 + 1, i12345_1 - 1);
                                if (str == "")
                                {
                                    msgSubPack.m_dwUnit = 0;
                                    msgSubPack.m_vcchUnitName = strNOneUnit.ToArray();
                                }
                                else
                                {
                                    msgSubPack.m_vcchUnitName = str.ToArray();
                                }
                            }
                            else
                            {
                                //接收机
                                continue;
                            }
                        }
                    }
                    // m_dwMsgID is unsigned, so every parsed signal is added to the current
                    // message.
                    if (msgSubPack.m_dwMsgID >= 0)
                    {
                        // m_btHasMultSw is set on the message being built and is not cleared for
                        // it, so one switch signal flags the whole message.
                        if (msgSubPack.m_bIsSwitch == true)
                        {
                            // A message that holds a switch signal is flagged so multiplexing can
                            // be recognised at message level.
                            msgPack.m_btHasMultSw = 1;
                        }
                        // The signal goes into the open message and reaches m_vcMsgPack when that
                        // message is stored.
                        msgPack.m_vcMsgSubPack.Add(msgSubPack);
                    }
                }
                // The last line has no following BO_ to store the open message, so it is stored
                // here.
                if (i + 1 >= vcstrBO.Count)
                {
                    if (msgPack.m_dwMsgID >= 0)
                    {
                        // When vcstrBO is empty this loop never runs, and no message is stored,
                        // not even the initial pack.
                        m_vcMsgPack.Add(msgPack);
                    }
                }
            }
            //8.继续扫描解析解析CM
            //9.首先解析结构体CM
            //将CM添加到注释里面
            for (int j = 0; j < m_vcMsgPack.Count; j++)
            {
                // Each signal searches the comment lines that are left, so with S signals and C
                // comments this costs up to S times C string searches.
                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count; k++)
                {
                    // msgSubPack refers to the signal object inside the list, because MsgSubPack
                    // is a reference type. Setting the comment therefore changes the stored
                    // signal.
                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                    string strTemp = new string(msgSubPack.m_vcchUniqueName);
                    for (int i = 0; i < vcstrCM.Count; i++)
                    {
                        string Str = vcstrCM[i];
                        //计算偏移量
                        k12345 = Str.IndexOf("SG_ " + msgSubPack.m_dwMsgID + " " + strTemp + " ");
                        if (k12345 >= 0)
                        {
                            k12345 = k12345 + strTemp.Length+1;
                            // The comment runs from the first quote on the line to the next quote.
                            // E.g. CM_ SG_ 256 Volt "Battery"; yields Battery.
                            k12345 = Str.IndexOf('"');
                            i12345_1 = Str.IndexOf('"', k12345 + 1);
                            if (i12345_1 >= 0)
                            {
                                string strComment = "";
                                if (k12345 + 1 ==i12345_1)
                                {
                                    // Two adjacent quotes give an empty comment.
                                    strComment = "";
                                }
                                else
                                {
                                    strComment = Str.Substring(k12345 + 1, i12345_1-k12345-1);
                                }
                                msgSubPack.m_vcchComment = strComment.ToCharArray();
                            }
                            // The matched line is removed, whether or not it had a closing quote,
                            // and the search stops. Each comment line is used by at most one
                            // signal, and each signal takes the first line that matches it.
                            vcstrCM.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            //10.解析SIG_VALTYPE
            for (int i = 0; i < vcstrValueType.Count(); i++)
            {
                // Example: SIG_VALTYPE_ 256 Volt : 1; gives ID 256, unique name Volt and type 1,
                // so Volt becomes eDBCValType_Float. Type 2 gives eDBCValType_Double, and any
                // other number changes nothing.
                string strDestemp = "";
                // bIsValue is set only when the first token is exactly SIG_VALTYPE_. Any other
                // line is split but not applied.
                bool bIsValue = false;
                byte btDataType = 0; //消息类型
                uint dwMsgID = 0; //消息ID
                string strUniqueName = ""; //消息对应的uniqueName 唯一名称
                string strTemp = vcstrValueType[i];
                if (strTemp.IndexOf("SIG_VALTYPE_") >=0)
                {
                    string[] ss = strTemp.Split(' ');
                    for (int j = 0; j < ss.Count(); j++)
                    {
                        strDestemp = ss[j];
                        strDestemp = strDestemp.Trim();
                        if (j == 0 && strDestemp == "SIG_VALTYPE_")
                        {
                            //建立消息体对应
                            bIsValue = true;
                        }
                        else if (j == 1)
                        {
                            //输入消息ID
                            dwMsgID = Convert.ToUInt32(strDestemp);
                        }
                        else if (j == 2)
                        {
                            //输入唯一名称
                            strUniqueName = strDestemp;
                        }
                        else if (j == 3)
                        {
                            //这个值跳过
                        }
                        else if (j == 4)
                        {
                            // The trailing ';' is removed again here because these lines were
                            // stored with it.
                            btDataType = (byte)Convert.ToUInt32(strDestemp.Replace(";", ""));
                        }
                        else
                        {
                        }
                    }
                }
                if (bIsValue ==true)
                {
                    // Every message with the ID is searched, so a signal repeated across messages
                    // with the same ID is updated in each of them.
                    for (int j = 0; j < m_vcMsgPack.Count; j++)
                    {
                        if (m_vcMsgPack[j].m_dwMsgID == dwMsgID)
                        {
                            for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                            {
                                MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                string strTemp1 = new string(msgSubPack.m_vcchUniqueName);
                                if (strTemp1.Equals(strUniqueName))
                                {
                                    // This runs after the signal lines, so it overrides the signed
                                    // or unsigned type read from the sign character.
                                    if (btDataType == 1)
                                    {
                                        msgSubPack.m_btDataType = DBCValueType.eDBCValType_Float;
                                    }
                                    else if (btDataType == 2)
                                    {
                                        msgSubPack.m_btDataType = DBCValueType.eDBCValType_Double;
                                    }
                                }
                            }
                        }
                    }
                    
                }
            }
            //11.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strExtendType = @"ExtendType";
                // Runs after the value-type pass, so a matching ExtendType of 4 or more also
                // replaces a Float or Double type.
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                if (strExtendType.Equals(strExtTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    // Only signal-level entries apply. Whole-file and message entries with this
                    // name are passed over.
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        // Only ExtendType values 4 and above are cast straight
                                        // into DBCValueType. Smaller values leave the type parsed
                                        // from the signal line.
                                        if (attributePack.nValue >= 4)
                                        {
                                            msgSubPack.m_btDataType = (DBCValueType)((byte)attributePack.nValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //12.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strAddress = @"Address";
                // Address entries of object type 4 set m_btAddress on every signal with the
                // entry's message ID and unique name, in all messages that share that ID.
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                if (strAddress.Equals(strExtTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        // Address, UpdateRate, FixPoint, ShowType and ToWrite are
                                        // all narrowed from nValue to a byte.
                                        msgSubPack.m_btAddress = (byte)attributePack.nValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //13.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strUpdateRate = @"UpdateRate";
                // Each of these attribute passes walks the whole attribute list again and, for
                // each match, every message and signal. Their cost grows with attributes times
                // signals.
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                if (strUpdateRate.Equals(strExtTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        // E.g. an UpdateRate of 1000 keeps only its low eight bits
                                        // and stores 232.
                                        msgSubPack.m_btUpdateRate = (byte)attributePack.nValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //14.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strFixPoint = @"FixPoint";
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                // FixPoint entries of object type 4 set m_btFixPoint on matching signals, narrowed
                // to a byte the same way.
                if (strFixPoint.Equals(strExtTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        msgSubPack.m_btFixPoint = (byte)attributePack.nValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //15.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strShowType = @"ShowType";
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                // ShowType entries of object type 4 set m_btShowType on matching signals, narrowed
                // to a byte the same way.
                if (strShowType.Equals(strExtTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        msgSubPack.m_btShowType = (byte)attributePack.nValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //16.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strToWrite = @"ToWrite";
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                if (strToWrite.Equals(strExtTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        // m_btToWrite is one of the fields AddOneSubPack compares
                                        // when it checks for duplicates.
                                        msgSubPack.m_btToWrite = (byte)attributePack.nValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //17.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strWriteMsg = @"WriteMsg";
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                // Example: a WriteMsg value of 01_A0_FF splits on '_' into 01, A0 and FF and
                // stores 0x01, 0xA0 and 0xFF at positions 0 to 2 of m_vcbtFullMsgWrite. This pass
                // runs after ExtendType, so the type byte tested below may already have been
                // replaced.
                if (strWriteMsg.Equals(strExtTemp))
                {
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        //最多64个  每个数之间用下划线隔开
                                        string[] strtest = attributePack.strValue.Trim().Split(new string[]{"_" }, StringSplitOptions.RemoveEmptyEntries);
                                        // The index of a token is its byte position. Empty entries
                                        // are removed by the split and leave no gap, so 01__02
                                        // fills positions 0 and 1.
                                        for (int k1 = 0; k1 < strtest.Count(); k1++)
                                        {
                                            string temp = strtest[k1].Trim();
                                            if (temp.Length <= 2)
                                            {
                                                // Tokens of at most two characters are read as hex.
                                                if (Misc.IsHexNum2Len(temp))
                                                {
                                                    // Base 16 conversion of two hex digits gives at most
                                                    // 0xFF = 255, e.g. A0 gives 160. Here only the
                                                    // position limit of 64 can reject a byte.
                                                    uint UintTemp = Convert.ToUInt32(temp, 16);
                                                    if (UintTemp <= 255 && k1 < 64)
                                                        msgSubPack.m_vcbtFullMsgWrite[k1] = (byte)UintTemp;
                                                }
                                            }
                                            else
                                            {
                                                //说明字符长度大于2位 可能存在int值
                                                if ((byte)msgSubPack.m_btDataType == 0)
                                                {
                                                    // Longer tokens are read as decimal only when the
                                                    // signal's type byte is 0. TryParse sets 0 on
                                                    // failure, so a non-numeric token writes 0. A value
                                                    // above 255, e.g. 300, is skipped.
                                                    uint UintTemp = (uint)0;
                                                    uint.TryParse(temp, out UintTemp);
                                                    if (UintTemp <= 255 && k1 < 64)
                                                        msgSubPack.m_vcbtFullMsgWrite[k1] = (byte)UintTemp;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //18.根据自定义的消息BA 设置属性
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                //设置扩展方式
                string strRefSwitch = @"RefSwitch";
                string strExtTemp = new string(m_vcAttributePack[i].m_vcchName);
                AttributePack attributePack = new AttributePack();
                if (strRefSwitch.Equals(strExtTemp))
                {
                    // RefSwitch entries of object type 4 find signals by message ID and unique
                    // name, like the other signal passes.
                    attributePack = m_vcAttributePack[i];
                    string strMsg = new string(attributePack.m_vcchSigName);
                    uint dwID = attributePack.dwMsgID;
                    if (attributePack.btObjectType == 4)
                    {
                        for (int j = 0; j < m_vcMsgPack.Count(); j++)
                        {
                            if (m_vcMsgPack[j].m_dwMsgID == dwID)
                            {
                                for (int k = 0; k < m_vcMsgPack[j].m_vcMsgSubPack.Count(); k++)
                                {
                                    MsgSubPack msgSubPack = m_vcMsgPack[j].m_vcMsgSubPack[k];
                                    string strSub = new string(msgSubPack.m_vcchUniqueName);
                                    if (strSub.Equals(strMsg))
                                    {
                                        // The value is compared with the signal's short name, not
                                        // its unique name. E.g. for signal 12_Mode with RefSwitch
                                        // Mode nothing is stored, but RefSwitch Gear is stored.
                                        string strTemp1 = new string(msgSubPack.m_vcchName);
                                        // RefSwitch is stored only when it names a different
                                        // signal than the signal itself.
                                        if (!attributePack.strValue.Equals(strTemp1))
                                        {
                                            msgSubPack.m_vcSwitchName = attributePack.strValue.ToArray();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (m_vcchComment.Length != 0)
            {
                m_vcchComment = strFile.ToCharArray();
            }
            // true means the file existed and no exception was raised. It does not mean that any
            // message or attribute was found.
            return true;
        }

        /// <summary>
        /// Returns the first signal, across all messages, whose short name (not unique name) equals
        /// strName, or null. A null message entry stops the search early.
        /// </summary>
        public MsgSubPack gGetVarByName(string strName)
        {
            int nTotalCount = 0;
            nTotalCount = m_vcMsgPack.Count();
            // Messages are visited in list order and signals in their order within each message,
            // so with duplicate short names the earliest one wins.
            for (int i=0;i< nTotalCount; i++)
            {
                if (m_vcMsgPack[i] == null)
                {
                    return null;
                }
                int nSubTotalCount = m_vcMsgPack[i].m_vcMsgSubPack.Count();
                for (int j = 0; j < nSubTotalCount; j++)
                {
                    // Short names have any numeric prefix removed, so 12_Volt is found by asking
                    // for Volt, not 12_Volt.
                    string strTemp = new string(m_vcMsgPack[i].m_vcMsgSubPack[j].m_vcchName);
                    if (strTemp.Equals(strName))
                    {
                        return m_vcMsgPack[i].m_vcMsgSubPack[j];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Finds a signal by ID, multiplex value, start bit and bit count. m_dwBisData packs the
        /// start bit in its low 9 bits and the bit count in bits 16 to 24.
        /// </summary>
        public MsgSubPack gGetMsgSubPackBySubPackT(MsgSubPackT msgSubPackT, TagBusType btDBCMode)
        {
            int nTotalCount = 0;
            nTotalCount = m_vcMsgPack.Count();
            for (int i = 0; i < nTotalCount; i++)
            {
                int nSubTotalCount = m_vcMsgPack[i].m_vcMsgSubPack.Count();
                for (int j = 0; j < nSubTotalCount; j++)
                {
                    // ID 值重复
                    uint dwMsgIDCompareT = msgSubPackT.m_dwMsgID;
                    if ((TagBusType.eModeSMBus == btDBCMode) || (TagBusType.eModeHDQ == btDBCMode) || (TagBusType.eModeI2C == btDBCMode))
                    {
                        // For SMBus, HDQ and I2C only bits 8 to 15 of the ID are compared, e.g.
                        // 0x1234 compares as 0x12.
                        dwMsgIDCompareT = (dwMsgIDCompareT & 0x0000FF00) >> 8;
                    }

                    // Only the caller's ID is masked; stored IDs are compared unchanged. In SMBus,
                    // HDQ or I2C mode a stored ID of 0x12 therefore matches a requested 0x1234.
                    if (dwMsgIDCompareT == m_vcMsgPack[i].m_vcMsgSubPack[j].m_dwMsgID)
                    {
                        uint dwmsgSubPackStarBit = msgSubPackT.m_dwBisData; 
                        uint dwmsgSubPackBitCount = msgSubPackT.m_dwBisData;

                        // E.g. m_dwBisData 0x00100008 gives start bit 8 (0x008 & 511) and bit
                        // count 16 (0x0010).
                        dwmsgSubPackStarBit &= 511;
                        // The mask 0x1FF0000 keeps nine bits, so bit counts up to 511 survive the
                        // shift.
                        dwmsgSubPackBitCount = (dwmsgSubPackBitCount & 0x1FF0000) >> 16;

                        // All three fields must match, and signals outside multiplexing compare
                        // with multiplex value 0. The first match in list order is returned, and
                        // null when none matches.
                        if ((msgSubPackT.m_dwMultiPlexValue == m_vcMsgPack[i].m_vcMsgSubPack[j].m_dwMultiPlexValue) &&
                            (dwmsgSubPackStarBit == m_vcMsgPack[i].m_vcMsgSubPack[j].m_dwStartBit) &&
                            (dwmsgSubPackBitCount == m_vcMsgPack[i].m_vcMsgSubPack[j].m_dwBisCount))
                        {
                            // ID 值重复
                            return m_vcMsgPack[i].m_vcMsgSubPack[j];
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the name of the last message with this ID, or "" when none matches.
        /// </summary>
        public string gGetMsgNameByID(uint dwMsgID)
        {
            int nTotalCount = 0;
            nTotalCount = m_vcMsgPack.Count();
            string strTemp = "";
            for (int i = 0; i < nTotalCount; i++)
            {
                // With duplicate IDs, e.g. two messages with ID 256 named A and then B, the result
                // is B.
                if (m_vcMsgPack[i].m_dwMsgID == dwMsgID)
                {
                    strTemp = new string(m_vcMsgPack[i].m_vcchName);
                }
            }
            return strTemp;
        }

        /// <summary>
        /// Appends copies of every attribute and message to the target's lists without clearing
        /// them first. m_StDBCFilePros is assigned, not copied through a copy method.
        /// </summary>
        public void CopyDeep(ref MsgPackS dstMsgPackS)
        {
            // Only the mode, the settings and the two lists are transferred. The target's
            // m_vcchComment stays as it was.
            dstMsgPackS.m_btTrafMode = m_btTrafMode;
            dstMsgPackS.m_StDBCFilePros = m_StDBCFilePros;
            for (int i = 0; i < m_vcAttributePack.Count(); i++)
            {
                AttributePack attributePack = new AttributePack();
                // Each attribute goes into a new AttributePack filled by its Copy method, so the
                // target list holds its own entry objects.
                attributePack.Copy(m_vcAttributePack[i]);
                // Entries are appended, so copying into a target that is not empty, or copying
                // twice, leaves duplicates.
                dstMsgPackS.m_vcAttributePack.Add(attributePack);
            }
            for (int i = 0; i < m_vcMsgPack.Count(); i++)
            {
                MsgPack msgPack =new MsgPack();
                // MsgPack.CopyDeep fills the new pack, which is passed by ref, from the source
                // message.
                m_vcMsgPack[i].CopyDeep(ref msgPack);
                dstMsgPackS.m_vcMsgPack.Add(msgPack);
            }
        }
    }
}
