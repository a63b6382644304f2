/*
 * Holds list containers and small records that are written to and read from a binary stream. Each
 * list type's Encode writes an int32 count and then each element's own encoding. Its Decode reads
 * that count and rebuilds the elements in the same order, so both sides must agree on the layout,
 * and for NGParameterStS on the version value too. Both return the number of bytes moved, taken
 * from the stream position, and return 0 as soon as an element reports 0 or less. The remaining
 * types hold step transfer actions, accumulated wave values and voltage, current and capacity
 * limits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PridaLix
{
    ///──基础数据结构────────────────────────────────────

    public class NGParamS
    {
        //非正常跳转
        public List<NGParam> m_vcNGParamS;

        public NGParamS()
        {
            this.m_vcNGParamS = new List<NGParam>();
        }
    }

    public class NGParameterStS
    {
        /// <summary>
        /// Encode writes these entries and Decode appends to them; GetNGCodeStr and VarIsInList
        /// both search the list with a linear scan.
        /// </summary>
        public List<NGParameterSt> m_vcNGParameterStS;
        public NGParameterStS()
        {
           this.m_vcNGParameterStS= new List<NGParameterSt>();
        }

        //// Summary:
        ////     覆盖文件的编码方式
        ////编码过程
        public uint Encode(BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            // The starting position lets the method return the byte count as the difference from
            // the final position: a start of 100 and an end of 164 gives 64.
            long lngStart = binStream.BaseStream.Position;

            // Only streams at or above EnumVerSWJTest carry this block; below it nothing is
            // written and the result is 0. Decode must be given the same version so it reads the
            // same bytes.
            if (eVerSWJ >= EnumVerSWJ.EnumVerSWJTest)
            {
                int n = this.m_vcNGParameterStS.Count();
                binStream.Write((int)n);

                for (int i = 0; i < n; i++)
                {
                    // A non-positive result from any element aborts the whole write with 0, and
                    // bytes already written stay in the stream.
                    if (0>= m_vcNGParameterStS[i].Encode(binStream, ref strError))
                    {
                        return 0;
                    }
                }
            }

            // For an empty list at a supported version the result is 4, the size of the count
            // alone.
            return (uint)(binStream.BaseStream.Position - lngStart);
        }

        //// Summary:
        ////     覆盖文件的解码方式
        ////解码过程
        public uint Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;

            if (eVerSWJ >= EnumVerSWJ.EnumVerSWJTest)
            {
                // Decoded entries are appended, so calling Decode on a list that already holds
                // entries keeps the old ones ahead of the new ones.
                int n = binStream.ReadInt32();

                for (int i = 0; i < n; i++)
                {
                    NGParameterSt ngParam = new NGParameterSt();
                    if (0>= ngParam.Decode(binStream, ref strError))
                    {
                        return 0;
                    }

                    this.m_vcNGParameterStS.Add(ngParam);
                }
            }

            return (uint)(binStream.BaseStream.Position - lngStart);
        }

        //
        // Summary:
        //     根据ID获取报警代码
        //
        // Parameters:
        //   dwVarID:
        //     ID
        //
        // Returns:
        //     报警代码
        public string GetNGCodeStr(uint dwVarID)
        {
            // The decimal ID is the fallback, so ID 42 with no matching entry yields "42".
            string strRet = dwVarID.ToString();
            int n = this.m_vcNGParameterStS.Count();

            for (int i = 0; i < n; i++)
            {
                // The scan does not stop at a match, so if the ID appears more than once the last
                // matching entry's code is returned.
                if (this.m_vcNGParameterStS[i].dwVarID == dwVarID)
                {
                    strRet = new string(this.m_vcNGParameterStS[i].m_vcNGCode);
                }
            }

            return strRet;
        }

        //
        // Summary:
        //     是否包含
        //
        // Parameters:
        //   ngParam:
        //     报警变量
        //
        // Returns:
        //     包含为true否则false
        public bool VarIsInList(NGParameterSt ngParam)
        {
            bool bRet = false;
            int n = this.m_vcNGParameterStS.Count();

            for (int i = 0; i < n; i++)
            {
                // Equality is decided by bIsSame rather than by reference, and the scan stops at
                // the first match.
                if (this.m_vcNGParameterStS[i].bIsSame(ngParam))
                {
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }


    }

    public class RecordDetailSetStS
    {
        public List<RecordDetailSt> m_vcRecordDetailSetStS;

        public RecordDetailSetStS()
        {
            this.m_vcRecordDetailSetStS =new List<RecordDetailSt>();
        }

        //编码过程
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            int nSet = this.m_vcRecordDetailSetStS.Count();
            binStream.Write((int)nSet);

            for (int i = 0; i < nSet; i++)
            {
                if (0>= this.m_vcRecordDetailSetStS[i].Encode(binStream, ref strError))
                {
                    return 0;
                }
            }

            return (uint)(binStream.BaseStream.Position - lngStart);
        }


        //解码过程
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            // The count read first drives the loop, and entries are appended to whatever the list
            // already holds.
            int n = binStream.ReadInt32();

            for (int i = 0; i < n; i++)
            {
                RecordDetailSt tmp = new RecordDetailSt();
                if (0>= tmp.Decode(binStream, ref strError))
                {
                    return 0;
                }

                this.m_vcRecordDetailSetStS.Add(tmp);
            }

            return (uint)(binStream.BaseStream.Position - lngStart);
        }
    }

    public class RecordDetailSetStSaveS
    {
        public List<RecordDetailStSave> m_vcRecordDetailSetStSaves;

        public RecordDetailSetStSaveS()
        {
            this.m_vcRecordDetailSetStSaves = new List<RecordDetailStSave>();
        }

        //编码过程
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            int nSet = this.m_vcRecordDetailSetStSaves.Count;
            binStream.Write((int)nSet);

            for (int i = 0; i < nSet; i++)
            {
                // Each slot is preceded by a 4-byte marker. 0xffffffff marks a null slot with no
                // body after it, and 0xaaaaaaaa comes before an encoded entry, so null slots
                // survive a round trip.
                if (null == this.m_vcRecordDetailSetStSaves[i])
                {
                    binStream.Write((uint)0xffffffff);
                }
                else
                {
                    binStream.Write((uint)0xaaaaaaaa);
                    if (0>= this.m_vcRecordDetailSetStSaves[i].Encode(binStream, ref strError))
                    {
                        return 0;
                    }
                }
            }

            // Every slot adds 4 marker bytes, so a list of two null slots gives 4 + 4 + 4 = 12.
            return (uint)(binStream.BaseStream.Position - lngStart);
        }

        //解码过程
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            int n = binStream.ReadInt32();
            byte[] bKey = new byte[4];

            for (int i = 0; i < n; i++)
            {
                RecordDetailStSave tmp = null;
                bKey = binStream.ReadBytes(4);
                // Only the all-0xff marker is taken as null; any other 4 bytes count as a present
                // entry, and its body is decoded next.
                if (bKey[0] == 0xff && bKey[1] == 0xff && bKey[2] == 0xff && bKey[3] == 0xff)
                {
                    tmp = null;
                }
                else
                {
                    tmp = new RecordDetailStSave();
                    if (0>= tmp.Decode(binStream, ref strError))
                    {
                        return 0;
                    }
                }

                // Existing slots are overwritten by index and only extra ones are appended, so
                // entries beyond the decoded count stay in place. Decoding 2 entries into a list
                // of 3 replaces the first two and keeps the third.
                if (i < this.m_vcRecordDetailSetStSaves.Count)
                {
                    this.m_vcRecordDetailSetStSaves[i] = tmp;
                }
                else
                {
                    this.m_vcRecordDetailSetStSaves.Add(tmp);
                }
            }

            return (uint)(binStream.BaseStream.Position - lngStart);
        }

    }



    public class RestAction
    {
        // 类型：byte
        // 工步转移的方法：
        // 1，自动；2，指定工步
        // 3，下一个工步；4，下一个循环组
        // 5，下一个系列
        public byte btAction;

        // 类型：int
        // 工步转移目标工步的ID值
        // 只有在 btAction == 2 时生效
        public int nStepID;

        public RestAction()
        {
            // Both start at 0, which is none of the transfer methods 1 to 5 listed above.
            btAction = 0;
            nStepID = 0;
        }
        
    }

  
   

   
    
    public struct WaveMsg_T
    {
        //计算得到的积累容量值
        public double NumSwgK;
        //任务时间，ms
        public ulong time;
        public bool bValid;

        /// <summary>
        /// A struct cannot declare its own parameterless constructor in older C#, so an unused
        /// optional parameter provides one that sets every field. new WaveMsg_T(0) starts with
        /// bValid false and zero time and capacity.
        /// </summary>
        public WaveMsg_T(int param = 0)
        {
            NumSwgK = 0.0;
            time = 0;
            bValid = false;
        }

        public WaveMsg_T CopyClone()
        {
            // MemberwiseClone on a struct returns a boxed field-by-field copy, which the cast
            // unboxes into an independent value.
            return (WaveMsg_T)MemberwiseClone();
        }
    }

    /// <summary>
    /// Groups three limit sets for charge, discharge and rest, each starting at all zeros through
    /// SPrmPrt(0).
    /// </summary>
    public class CDefPrmPrt
    {
        public struct SPrmPrt
        {
            ////最小电压(V)
            public double dVoltLower;
            ////最大电压(V)
            public double dVoltUpper;
            ////最小电流(A)
            public double dCurrLower;
            ////最大电流(A)
            public double dCurrUpper;
            ////最大容量(Ah)
            public double dCapUpper;

            public SPrmPrt(int param = 0)
            {
                dVoltLower = 0.0;
                dVoltUpper = 0.0;
                dCurrLower = 0.0;
                dCurrUpper = 0.0;
                dCapUpper = 0.0;
            }
        }

        ////充电参数判定保护
        public SPrmPrt m_sCCPrmPrt = new SPrmPrt(0);

        ////放电参数判定保护
        public SPrmPrt m_sDCPrmPrt = new SPrmPrt(0);

        ////搁置判定保护
        public SPrmPrt m_sRestPrmPrt = new SPrmPrt(0);
    }
}
