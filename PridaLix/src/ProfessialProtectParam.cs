/*
 * Holds one set of advanced protection settings and converts it to and from a binary stream with
 * BinaryWriter and BinaryReader. Encode and Decode walk the fields in the same fixed order, and
 * the first header byte gates everything after the four-byte header. When that byte is 0, only
 * those 4 bytes are written or read; otherwise 914 more follow, 918 in all. Both methods return
 * how far the stream moved, so the counts match on a round trip. CopyClone produces an independent
 * copy by cloning every array after a memberwise copy.
 */
using System;
using System.IO;

namespace PridaLix
{
    public class ProfessialProtectParam
    {
        /// <summary>
        /// 进阶保护设置是否启用Advance Protection Setting
        /// </summary>
        public byte btProPrtEnable;
        /// <summary>
        /// Header byte 1; it and the next two bytes are written and read on every call, whatever
        /// btProPrtEnable holds.
        /// </summary>
        public byte btProPrtRes0;
        /// <summary>
        /// Header byte 2.
        /// </summary>
        public byte btProPrtRes1;
        /// <summary>
        /// Header byte 3, the last byte read before the enable check.
        /// </summary>
        public byte btProPrtRes2;
        //第7组//
        /// <summary>
        /// 恒压进阶保护功能开关//CC-Process Advance Protection Setting
        /// </summary>
        public bool bTelletia_CCTime;
        /// <summary>
        /// 恒压时间//Time
        /// </summary>
        public Int64 dwTelletia_CCTime;
        /// <summary>
        /// 恒压压降保护//CC-Volt decending Protection
        /// </summary>
        public bool bTelletia_CVSpeedSetting;
        /// <summary>
        /// 恒压压降保护压降设置//CC-Volt decending Setting/CC-Capacity decending Setting
        /// </summary>
        public bool bTelletia_CVSpeedCapOrVolt;
        /// <summary>
        /// 设置1组CV转恒压压降设置开关
        /// </summary>
        public bool bCVVSpeedSetting1;
        /// <summary>
        /// 设置1组CV转恒压压降设置值//CV speed setting 1
        /// </summary>
        public double[] dTelletia_CVVoltSpeedSetting1; //length=5
        /// <summary>
        /// 设置2组CV转恒压压降设置开关
        /// </summary>
        public bool bCVVSpeedSetting2;
        /// <summary>
        /// 设置2组CV转恒压压降设置值//CV speed setting 2
        /// </summary>
        public double[] dTelletia_CVVoltSpeedSetting2; //length=5
        /// <summary>
        /// 设置3组CV转恒压压降设置开关
        /// </summary>
        public bool bCVVSpeedSetting3;
        /// <summary>
        /// 设置3组CV转恒压压降设置值//CV speed setting 3
        /// </summary>
        public double[] dTelletia_CVVoltSpeedSetting3; //length=5
        /// <summary>
        /// 设置1组CV转恒压容量衰减开关(1~10000 比例值) 
        /// </summary>
        public bool bCVCapSpeedSetting1;
        /// <summary>
        /// 设置1组CV转恒压容量衰减值y(1~10000 比例值) //CV speed Setting1 (0-100%)
        /// </summary>
        public double[] dTelletia_CVCapSpeedSetting1; //length=5
        /// <summary>
        /// 设置2组CV转恒压容量衰减开关(1~10000 比例值)
        /// </summary>
        public bool bCVCapSpeedSetting2;
        /// <summary>
        /// 设置2组CV转恒压容量衰减值y(1~10000 比例值)//CV speed Setting2(0-100%)
        /// </summary>
        public double[] dTelletia_CVCapSpeedSetting2; //length=5
        /// <summary>
        /// 设置3组CV转恒压容量衰减开关(1~10000 比例值)
        /// </summary>
        public bool bCVCapSpeedSetting3;
        /// <summary>
        /// 设置3组CV转恒压容量衰减值y(1~10000 比例值)//CV speed Setting3(0-100%)
        /// </summary>
        public double[] dTelletia_CVCapSpeedSetting3; //length=5
        //第8组//
        /// <summary>
        /// 恒压电池电流保护功能开关//CC-I<Protection
        /// </summary>
        public bool bTelletia_CCPrtCurProtect;
        /// <summary>
        /// 绝对值电流//Absolute I
        /// </summary>
        public double dTelletia_CCPrtCurAbs;
        /// <summary>
        /// 百分比电流//Percentage I
        /// </summary>
        public double dTelletia_CCPrtCurPerCentage;
        /// <summary>
        /// 恒压实测电压偏差开关//CC-Voltage Bisas Setting
        /// </summary>
        public bool bTelletia_CCVolBiasSetting;
        /// <summary>
        /// 恒压实测电压偏差1开关
        /// </summary>
        public bool bCCVBiasSetting1;
        /// <summary>
        /// 恒压实测电压偏差值1//Voltage Bias Setting 1
        /// </summary>
        public double[] dTelletia_CCVolBiasSetting1; //length=3
        /// <summary>
        /// 恒压实测电压偏差2开关
        /// </summary>
        public bool bCCVBiasSetting2;
        /// <summary>
        /// 恒压实测电压偏差值2//Voltage Bias Setting 2
        /// </summary>
        public double[] dTelletia_CCVolBiasSetting2; //length=3
        /// <summary>
        /// 恒压实测电压偏差3开关
        /// </summary>
        public bool bCCVBiasSetting3;
        /// <summary>
        /// 恒压实测电压偏差值3//Voltage Bias Setting 3
        /// </summary>
        public double[] dTelletia_CCVolBiasSetting3; //length=3
        /// <summary>
        /// 电压降保护类型开关//V decending Protection
        /// </summary>
        public bool bTelletia_VoltDescendErrorCount;
        /// <summary>
        /// 电压降保护类型值//V decending Protection Value
        /// </summary>
        public UInt32 dwTelletia_VoltDescendErrorCount;
        //第9组//
        /// <summary>
        /// 保护电压 绝对误差类型开关
        /// </summary>
        public bool bTelletia_PrtVolProtect;
        /// <summary>
        /// 保护电压绝对误差值//V Protection Absolute Error Value
        /// </summary>
        public double dTelletia_PrtVolAbs;
        /// <summary>
        /// 保护电压百分比误差值//V Protection Percentage Error Value
        /// </summary>
        public double dTelletia_PrtVolPerCentage;
        /// <summary>
        /// 入工步保护电流实际电流容差开关//I Protection
        /// </summary>
        public bool bTelletia_CurBiasSetting;
        /// <summary>
        /// 库伦量100(1~10000 比例值) 以内的电流允许偏差
        /// </summary>
        public bool bCurBiasSetting1;
        /// <summary>
        /// 入工步保护电流实际电流容差比例1//I protection Bias Setting 1
        /// </summary>
        public double[] dTelletia_PrtCurrBias1; //length=3
        /// <summary>
        /// 库伦量100(1~10000 比例值) 以内的电流允许偏差
        /// </summary>
        public bool bCurBiasSetting2;
        /// <summary>
        /// 入工步保护电流实际电流容差比例2//I protection Bias Setting 2
        /// </summary>
        public double[] dTelletia_PrtCurrBias2; //length=3
        /// <summary>
        /// 库伦量100(1~10000 比例值) 以内的电流允许偏差
        /// </summary>
        public bool bCurBiasSetting3;
        /// <summary>
        /// 入工步保护电流实际电流容差比例3//I protection Bias Setting 3
        /// </summary>
        public double[] dTelletia_PrtCurrBias3; //length=3
        /// <summary>
        /// 电流升保护脱离点开关
        /// </summary>
        public bool bTelletia_CurrRiseErrorCount;
        /// <summary>
        /// 电流升保护脱离点//I rising Protection Value
        /// </summary>
        public UInt32 dwTelletia_CurrRiseErrorCount;
        /// <summary>
        /// 电压升保护脱离点开关
        /// </summary>
        public bool bTelletia_VoltRiseErrorCount;
        /// <summary>
        /// 电压升保护脱离点//V rising Protection Value
        /// </summary>
        public UInt32 dwTelletia_VoltRiseErrorCount;
        //第14组//
        /// <summary>
        /// 恒压压降保护设置//CVCC Volt decending Setting
        /// </summary>
        public bool bTelletia_DCVDescendSetting;
        /// <summary>
        /// 恒压压降保护压降设置//CVCC Volt decending Setting/CVCC Capacity decending Setting
        /// </summary>
        public bool bTelletia_DCVDescendCapOrVolt;
        /// <summary>
        /// 设置1组放电CV转恒压压降设置开关
        /// </summary>
        public bool bDCVVDescendSetting1;
        /// <summary>
        /// 设置1组放电CV转恒压压降设置值//CVCC V descending Setting1
        /// </summary>
        public double[] dTelletia_DCVVoltDescendSetting1; //length=5
        /// <summary>
        /// 设置2组放电CV转恒压压降设置开关
        /// </summary>
        public bool bDCVVDescendSetting2;
        /// <summary>
        /// 设置2组放电CV转恒压压降设置值//CVCC V descending Setting2
        /// </summary>
        public double[] dTelletia_DCVVoltDescendSetting2; //length=5
        /// <summary>
        /// 设置3组放电CV转恒压压降设置开关
        /// </summary>
        public bool bDCVVDescendSetting3;
        /// <summary>
        /// 设置3组放电CV转恒压压降设置值//CVCC V descending Setting3
        /// </summary>
        public double[] dTelletia_DCVVoltDescendSetting3; //length=5
        /// <summary>
        /// 设置1组放电CV转恒压容量衰减开关(1~10000 比例值) 
        /// </summary>
        public bool bDCVCapDescendSetting1;
        /// <summary>
        /// 设置1组放电CV转恒压容量衰减值y(1~10000 比例值) //CVCC Capcacity descending Setting1(0-100%)
        /// </summary>
        public double[] dTelletia_DCVCapDescendSetting1; //length=5
        /// <summary>
        /// 设置2组放电CV转恒压容量衰减开关(1~10000 比例值)
        /// </summary>
        public bool bDCVCapDescendSetting2;
        /// <summary>
        /// 设置2组放电CV转恒压容量衰减值y(1~10000 比例值)//CVCC Capcacity descending Setting2(0-100%)
        /// </summary>
        public double[] dTelletia_DCVCapDescendSetting2; //length=5
        /// <summary>
        /// 设置3组放电CV转恒压容量衰减开关(1~10000 比例值)
        /// </summary>
        public bool bDCVCapDescendSetting3;
        /// <summary>
        /// 设置3组放电CV转恒压容量衰减值y(1~10000 比例值)//CVCC Capcacity descending Setting3(0-100%)
        /// </summary>
        public double[] dTelletia_DCVCapDescendSetting3; //length=5
        /// <summary>
        /// Sixteen flags at body offsets 710-725 when enabled. The array must hold at least 16
        /// entries for the fixed loops.
        /// </summary>
        public bool[] bResvered;
        /// <summary>
        /// Sixteen doubles, written last at offsets 790-917.
        /// </summary>
        public double[] dReserved;
        /// <summary>
        /// Sixteen UInt32 values at offsets 726-789. They are written before dReserved even though
        /// they are declared after it.
        /// </summary>
        public UInt32[] dwReserved;

        /// <summary>
        /// Allocates every array at the exact length the Encode and Decode loops index: 5, 3 or 16.
        /// A shorter array makes those loops throw IndexOutOfRangeException, while a longer one has
        /// its extra entries ignored.
        /// </summary>
        public ProfessialProtectParam()
        {
            // All switches start false and all numbers start at 0, so a fresh instance encodes as
            // four zero bytes.
            btProPrtEnable = 0;
            btProPrtRes0 = 0;
            btProPrtRes1 = 0;
            btProPrtRes2 = 0;
            bTelletia_CCTime = false;
            dwTelletia_CCTime = 0;
            bTelletia_CVSpeedSetting = false;
            bTelletia_CVSpeedCapOrVolt = false;
            bCVVSpeedSetting1 = false;
            dTelletia_CVVoltSpeedSetting1 = new double[5]; //length=5
            bCVVSpeedSetting2 = false;
            dTelletia_CVVoltSpeedSetting2 = new double[5]; //length=5
            bCVVSpeedSetting3 = false;
            dTelletia_CVVoltSpeedSetting3 = new double[5]; //length=5
            bCVCapSpeedSetting1 = false;
            dTelletia_CVCapSpeedSetting1 = new double[5]; //length=5
            bCVCapSpeedSetting2 = false;
            dTelletia_CVCapSpeedSetting2 = new double[5]; //length=5
            bCVCapSpeedSetting3 = false;
            dTelletia_CVCapSpeedSetting3 = new double[5]; //length=5
            bTelletia_CCPrtCurProtect = false;
            dTelletia_CCPrtCurAbs = 0;
            dTelletia_CCPrtCurPerCentage = 0;
            bTelletia_CCVolBiasSetting = false;
            bCCVBiasSetting1 = false;
            dTelletia_CCVolBiasSetting1 = new double[3]; //length=3
            bCCVBiasSetting2 = false;
            dTelletia_CCVolBiasSetting2 = new double[3]; //length=3
            bCCVBiasSetting3 = false;
            dTelletia_CCVolBiasSetting3 = new double[3]; //length=3
            bTelletia_VoltDescendErrorCount = false;
            dwTelletia_VoltDescendErrorCount = 0;
            bTelletia_PrtVolProtect = false;
            dTelletia_PrtVolAbs = 0;
            dTelletia_PrtVolPerCentage = 0;
            bTelletia_CurBiasSetting = false;
            bCurBiasSetting1 = false;
            dTelletia_PrtCurrBias1 = new double[3]; //length=3
            bCurBiasSetting2 = false;
            dTelletia_PrtCurrBias2 = new double[3]; //length=3
            bCurBiasSetting3 = false;
            dTelletia_PrtCurrBias3 = new double[3]; //length=3
            bTelletia_CurrRiseErrorCount = false;
            dwTelletia_CurrRiseErrorCount = 0;
            bTelletia_VoltRiseErrorCount = false;
            dwTelletia_VoltRiseErrorCount = 0;
            bTelletia_DCVDescendSetting = false;
            bTelletia_DCVDescendCapOrVolt = false;
            bDCVVDescendSetting1 = false;
            dTelletia_DCVVoltDescendSetting1 = new double[5]; //length=5
            bDCVVDescendSetting2 = false;
            dTelletia_DCVVoltDescendSetting2 = new double[5]; //length=5
            bDCVVDescendSetting3 = false;
            dTelletia_DCVVoltDescendSetting3 = new double[5]; //length=5
            bDCVCapDescendSetting1 = false;
            dTelletia_DCVCapDescendSetting1 = new double[5]; //length=5
            bDCVCapDescendSetting2 = false;
            dTelletia_DCVCapDescendSetting2 = new double[5]; //length=5
            bDCVCapDescendSetting3 = false;
            dTelletia_DCVCapDescendSetting3 = new double[5]; //length=5
            bResvered = new bool[16];
            dwReserved = new UInt32[16];
            dReserved = new double[16];
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="binStream"></param>
        /// <returns></returns>
        public int Encode(BinaryWriter binStream, ref string strError)
        {
            // Captured so the return value counts only the bytes this call wrote, even when the
            // stream already holds earlier data.
            UInt32 startPos = (UInt32)binStream.BaseStream.Position;//起始位置

            // The four header bytes always go out first, so a reader finds the enable flag at the
            // start of the block.
            binStream.Write((byte)btProPrtEnable);
            binStream.Write((byte)btProPrtRes0);
            binStream.Write((byte)btProPrtRes1);
            binStream.Write((byte)btProPrtRes2);
            // Any nonzero value, 1 through 255, writes the full body. With 0 the body fields are
            // not written and the call returns 4.
            if (btProPrtEnable > 0)
            {
                // Offsets below are relative to startPos: this flag at 4, then the Int64 time at
                // 5-12. BinaryWriter writes a bool as one byte (1 or 0) and numbers in
                // little-endian order.
                binStream.Write((bool)bTelletia_CCTime);
                // Written as an 8-byte Int64 to match the field's type; Decode reads it back with
                // ReadInt64.
                binStream.Write((long)dwTelletia_CCTime);
                // Two switches at offsets 13 and 14.
                binStream.Write((bool)bTelletia_CVSpeedSetting);
                binStream.Write((bool)bTelletia_CVSpeedCapOrVolt);
                // Each group is a one-byte switch followed by five doubles, 41 bytes. The first
                // voltage group spans 15-55.
                binStream.Write((bool)bCVVSpeedSetting1);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_CVVoltSpeedSetting1[i]);
                }
                // Second voltage group: switch at 56, doubles at 57-96.
                binStream.Write((bool)bCVVSpeedSetting2);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_CVVoltSpeedSetting2[i]);
                }
                // Third voltage group: switch at 97, doubles at 98-137.
                binStream.Write((bool)bCVVSpeedSetting3);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_CVVoltSpeedSetting3[i]);
                }
                // The three capacity groups follow at 138-260, with the same 41-byte shape.
                binStream.Write((bool)bCVCapSpeedSetting1);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_CVCapSpeedSetting1[i]);
                }
                binStream.Write((bool)bCVCapSpeedSetting2);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_CVCapSpeedSetting2[i]);
                }
                binStream.Write((bool)bCVCapSpeedSetting3);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_CVCapSpeedSetting3[i]);
                }
                // Switch at 261, absolute value at 262-269, percentage at 270-277.
                binStream.Write((bool)bTelletia_CCPrtCurProtect);
                binStream.Write((double)dTelletia_CCPrtCurAbs);
                binStream.Write((double)dTelletia_CCPrtCurPerCentage);
                // Master switch at 278 for the three bias groups that follow.
                binStream.Write((bool)bTelletia_CCVolBiasSetting);
                // Bias groups hold three doubles each, 25 bytes per group, spanning 279-353.
                binStream.Write((bool)bCCVBiasSetting1);
                for (int i = 0; i < 3; i++)
                {
                    binStream.Write((double)dTelletia_CCVolBiasSetting1[i]);
                }
                binStream.Write((bool)bCCVBiasSetting2);
                for (int i = 0; i < 3; i++)
                {
                    binStream.Write((double)dTelletia_CCVolBiasSetting2[i]);
                }
                binStream.Write((bool)bCCVBiasSetting3);
                for (int i = 0; i < 3; i++)
                {
                    binStream.Write((double)dTelletia_CCVolBiasSetting3[i]);
                }
                // Switch at 354 and UInt32 at 355-358.
                binStream.Write((bool)bTelletia_VoltDescendErrorCount);
                binStream.Write((UInt32)dwTelletia_VoltDescendErrorCount);
                // Switch at 359, then two doubles at 360-375.
                binStream.Write((bool)bTelletia_PrtVolProtect);
                binStream.Write((double)dTelletia_PrtVolAbs);
                binStream.Write((double)dTelletia_PrtVolPerCentage);
                // Master switch at 376; the three current-bias groups of 25 bytes follow at
                // 377-451.
                binStream.Write((bool)bTelletia_CurBiasSetting);
                binStream.Write((bool)bCurBiasSetting1);
                for (int i = 0; i < 3; i++)
                {
                    binStream.Write((double)dTelletia_PrtCurrBias1[i]);
                }
                binStream.Write((bool)bCurBiasSetting2);
                for (int i = 0; i < 3; i++)
                {
                    binStream.Write((double)dTelletia_PrtCurrBias2[i]);
                }
                binStream.Write((bool)bCurBiasSetting3);
                for (int i = 0; i < 3; i++)
                {
                    binStream.Write((double)dTelletia_PrtCurrBias3[i]);
                }
                // Two switch-plus-UInt32 pairs of 5 bytes each, at 452-461.
                binStream.Write((bool)bTelletia_CurrRiseErrorCount);
                binStream.Write((UInt32)dwTelletia_CurrRiseErrorCount);
                binStream.Write((bool)bTelletia_VoltRiseErrorCount);
                binStream.Write((UInt32)dwTelletia_VoltRiseErrorCount);
                // Two switches at 462-463 open the discharge section.
                binStream.Write((bool)bTelletia_DCVDescendSetting);
                binStream.Write((bool)bTelletia_DCVDescendCapOrVolt);
                // Six discharge groups of 41 bytes, voltage groups first and capacity groups
                // after, span 464-709.
                binStream.Write((bool)bDCVVDescendSetting1);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_DCVVoltDescendSetting1[i]);
                }
                binStream.Write((bool)bDCVVDescendSetting2);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_DCVVoltDescendSetting2[i]);
                }
                binStream.Write((bool)bDCVVDescendSetting3);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_DCVVoltDescendSetting3[i]);
                }
                binStream.Write((bool)bDCVCapDescendSetting1);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_DCVCapDescendSetting1[i]);
                }
                binStream.Write((bool)bDCVCapDescendSetting2);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_DCVCapDescendSetting2[i]);
                }
                binStream.Write((bool)bDCVCapDescendSetting3);
                for (int i = 0; i < 5; i++)
                {
                    binStream.Write((double)dTelletia_DCVCapDescendSetting3[i]);
                }
                // The reserved arrays close the body: 16 flags, 16 UInt32 values and 16 doubles,
                // 208 bytes ending at offset 917.
                for (int i = 0; i < 16; i++)
                {
                    binStream.Write((bool)bResvered[i]);
                }
                for (int i = 0; i < 16; i++)
                {
                    binStream.Write((UInt32)dwReserved[i]);
                }
                for (int i = 0; i < 16; i++)
                {
                    binStream.Write((double)dReserved[i]);
                }
            }

            // Returns 4 when disabled and 918 when enabled, the same counts Decode consumes for
            // that data.
            return (int)(binStream.BaseStream.Position - startPos);
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="binStream">反序列化数据</param>
        /// <param name="strError">错误信息</param>
        /// <returns></returns>
        public int Decode(BinaryReader binStream, ref string strError)
        {
            // Measured from the incoming position, so the result counts only the bytes this call
            // consumed.
            long startPos = binStream.BaseStream.Position;//起始位置

            // Read in the order Encode writes them; the enable byte must come first because it
            // decides whether a body follows.
            btProPrtEnable = (byte)binStream.ReadByte();
            btProPrtRes0 = (byte)binStream.ReadByte();
            btProPrtRes1 = (byte)binStream.ReadByte();
            btProPrtRes2 = (byte)binStream.ReadByte();
            // When the flag is 0, reading stops after 4 bytes. Every body field then keeps
            // whatever value the instance already had, from the constructor or an earlier Decode.
            if (btProPrtEnable > 0)
            {
                // Each read must mirror the Encode write at the same position, since a change of
                // type or order on one side shifts every later field. A truncated stream makes
                // BinaryReader throw EndOfStreamException partway through, after earlier fields
                // have already been overwritten.
                bTelletia_CCTime = binStream.ReadBoolean();
                // Eight bytes at offsets 5-12, matching the Int64 Encode writes.
                dwTelletia_CCTime = binStream.ReadInt64();
                bTelletia_CVSpeedSetting = binStream.ReadBoolean();
                // ReadBoolean treats any nonzero byte as true, so such a byte comes back as true
                // and is written as 1 on the next Encode.
                bTelletia_CVSpeedCapOrVolt = binStream.ReadBoolean();
                bCVVSpeedSetting1 = binStream.ReadBoolean();
                // The arrays are filled in place, so they must already exist with at least five
                // elements; the constructor provides them.
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_CVVoltSpeedSetting1[i] = binStream.ReadDouble();
                }
                bCVVSpeedSetting2 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_CVVoltSpeedSetting2[i] = binStream.ReadDouble();
                }
                bCVVSpeedSetting3 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_CVVoltSpeedSetting3[i] = binStream.ReadDouble();
                }
                // Capacity groups start at offset 138.
                bCVCapSpeedSetting1 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_CVCapSpeedSetting1[i] = binStream.ReadDouble();
                }
                bCVCapSpeedSetting2 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_CVCapSpeedSetting2[i] = binStream.ReadDouble();
                }
                bCVCapSpeedSetting3 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_CVCapSpeedSetting3[i] = binStream.ReadDouble();
                }
                // Reaches offset 261 here when the earlier reads kept the layout.
                bTelletia_CCPrtCurProtect = binStream.ReadBoolean();
                dTelletia_CCPrtCurAbs = binStream.ReadDouble();
                dTelletia_CCPrtCurPerCentage = binStream.ReadDouble();
                bTelletia_CCVolBiasSetting = binStream.ReadBoolean();
                // Three-element groups: the arrays need at least three entries.
                bCCVBiasSetting1 = binStream.ReadBoolean();
                for (int i = 0; i < 3; i++)
                {
                    dTelletia_CCVolBiasSetting1[i] = binStream.ReadDouble();
                }
                bCCVBiasSetting2 = binStream.ReadBoolean();
                for (int i = 0; i < 3; i++)
                {
                    dTelletia_CCVolBiasSetting2[i] = binStream.ReadDouble();
                }
                bCCVBiasSetting3 = binStream.ReadBoolean();
                for (int i = 0; i < 3; i++)
                {
                    dTelletia_CCVolBiasSetting3[i] = binStream.ReadDouble();
                }
                bTelletia_VoltDescendErrorCount = binStream.ReadBoolean();
                // ReadUInt32 takes 4 bytes, so each switch-plus-count pair consumes 5 bytes.
                dwTelletia_VoltDescendErrorCount = binStream.ReadUInt32();
                bTelletia_PrtVolProtect = binStream.ReadBoolean();
                dTelletia_PrtVolAbs = binStream.ReadDouble();
                dTelletia_PrtVolPerCentage = binStream.ReadDouble();
                bTelletia_CurBiasSetting = binStream.ReadBoolean();
                bCurBiasSetting1 = binStream.ReadBoolean();
                for (int i = 0; i < 3; i++)
                {
                    dTelletia_PrtCurrBias1[i] = binStream.ReadDouble();
                }
                bCurBiasSetting2 = binStream.ReadBoolean();
                for (int i = 0; i < 3; i++)
                {
                    dTelletia_PrtCurrBias2[i] = binStream.ReadDouble();
                }
                bCurBiasSetting3 = binStream.ReadBoolean();
                for (int i = 0; i < 3; i++)
                {
                    dTelletia_PrtCurrBias3[i] = binStream.ReadDouble();
                }
                bTelletia_CurrRiseErrorCount = binStream.ReadBoolean();
                dwTelletia_CurrRiseErrorCount = binStream.ReadUInt32();
                bTelletia_VoltRiseErrorCount = binStream.ReadBoolean();
                dwTelletia_VoltRiseErrorCount = binStream.ReadUInt32();
                // The discharge section starts at offset 462.
                bTelletia_DCVDescendSetting = binStream.ReadBoolean();
                bTelletia_DCVDescendCapOrVolt = binStream.ReadBoolean();
                bDCVVDescendSetting1 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_DCVVoltDescendSetting1[i] = binStream.ReadDouble();
                }
                bDCVVDescendSetting2 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_DCVVoltDescendSetting2[i] = binStream.ReadDouble();
                }
                bDCVVDescendSetting3 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_DCVVoltDescendSetting3[i] = binStream.ReadDouble();
                }
                bDCVCapDescendSetting1 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_DCVCapDescendSetting1[i] = binStream.ReadDouble();
                }
                bDCVCapDescendSetting2 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_DCVCapDescendSetting2[i] = binStream.ReadDouble();
                }
                bDCVCapDescendSetting3 = binStream.ReadBoolean();
                for (int i = 0; i < 5; i++)
                {
                    dTelletia_DCVCapDescendSetting3[i] = binStream.ReadDouble();
                }
                // The reserved values are read back, so their 208 bytes are consumed and a later
                // Encode writes them out unchanged.
                for (int i = 0; i < 16; i++)
                {
                    bResvered[i] = binStream.ReadBoolean();
                }
                for (int i = 0; i < 16; i++)
                {
                    dwReserved[i] = binStream.ReadUInt32();
                }
                for (int i = 0; i < 16; i++)
                {
                    dReserved[i] = binStream.ReadDouble();
                }
            }
            // Returns 4 or 918 for well-formed data; a caller holding several blocks in one stream
            // can rely on the reader already sitting past this one.
            return (int)(binStream.BaseStream.Position - startPos);
        }

        /// <summary>
        /// 拷贝一份
        /// </summary>
        /// <returns></returns>
        public ProfessialProtectParam CopyClone()
        {
            // MemberwiseClone is shallow, so every double, bool and UInt32 array is copied
            // afterwards and the clone does not share arrays with this instance.
            ProfessialProtectParam copy = this.MemberwiseClone() as ProfessialProtectParam;
            // Each new array keeps the length and values of its source; scalar fields were already
            // copied by MemberwiseClone.
            copy.dTelletia_CVVoltSpeedSetting1 = CloneArr(dTelletia_CVVoltSpeedSetting1);
            copy.dTelletia_CVVoltSpeedSetting2 = CloneArr(dTelletia_CVVoltSpeedSetting2);
            copy.dTelletia_CVVoltSpeedSetting3 = CloneArr(dTelletia_CVVoltSpeedSetting3);
            copy.dTelletia_CVCapSpeedSetting1 = CloneArr(dTelletia_CVCapSpeedSetting1);
            copy.dTelletia_CVCapSpeedSetting2 = CloneArr(dTelletia_CVCapSpeedSetting2);
            copy.dTelletia_CVCapSpeedSetting3 = CloneArr(dTelletia_CVCapSpeedSetting3);
            copy.dTelletia_CCVolBiasSetting1 = CloneArr(dTelletia_CCVolBiasSetting1);
            copy.dTelletia_CCVolBiasSetting2 = CloneArr(dTelletia_CCVolBiasSetting2);
            copy.dTelletia_CCVolBiasSetting3 = CloneArr(dTelletia_CCVolBiasSetting3);
            copy.dTelletia_PrtCurrBias1 = CloneArr(dTelletia_PrtCurrBias1);
            copy.dTelletia_PrtCurrBias2 = CloneArr(dTelletia_PrtCurrBias2);
            copy.dTelletia_PrtCurrBias3 = CloneArr(dTelletia_PrtCurrBias3);
            copy.dTelletia_DCVVoltDescendSetting1 = CloneArr(dTelletia_DCVVoltDescendSetting1);
            copy.dTelletia_DCVVoltDescendSetting2 = CloneArr(dTelletia_DCVVoltDescendSetting2);
            copy.dTelletia_DCVVoltDescendSetting3 = CloneArr(dTelletia_DCVVoltDescendSetting3);
            copy.dTelletia_DCVCapDescendSetting1 = CloneArr(dTelletia_DCVCapDescendSetting1);
            copy.dTelletia_DCVCapDescendSetting2 = CloneArr(dTelletia_DCVCapDescendSetting2);
            copy.dTelletia_DCVCapDescendSetting3 = CloneArr(dTelletia_DCVCapDescendSetting3);
            copy.bResvered = CloneArr(bResvered);
            copy.dReserved = CloneArr(dReserved);
            copy.dwReserved = CloneArr(dwReserved);
            // The copy encodes to the same bytes as this instance did at the moment of copying.
            return copy;
        }

        /// <summary>
        /// Array.Clone makes a new array of the same length, which is a full copy for these
        /// value-type elements. A null source gives null instead of throwing.
        /// </summary>
        private static T[] CloneArr<T>(T[] a)
        {
            return a == null ? null : (T[])a.Clone();
        }
    }
}
