/*
 * Unit, style and enable helpers for the GB test project. SetStyleExcel gives an EPPlus cell range
 * black text, thin black borders on all four sides and the General number format. The
 * Update*Dimension methods pick a unit string from BuildTestVarLib, based on which EnumUnitSys
 * values are involved, and store it in a ref string or in LoadData's safe-limit and
 * force-terminate tables. The Set*_Enabled methods only ever disable cells of one channel in the
 * project reached through gpTest.
 */
using System.Windows.Forms;
using PridaLix;
using Microsoft.Win32;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;

public static partial class BuildTestData
{ 

    /// <summary>
    /// 设置单元格格式
    /// </summary>
    /// <param name="rngSet"></param>
    public static void SetStyleExcel(ExcelRange rngSet)
    {
        rngSet.Style.Font.Color.SetColor(Color.Black); // 黑色

        rngSet.Style.Border.Bottom.Style = ExcelBorderStyle.Thin; //实线
        rngSet.Style.Border.Bottom.Color.SetColor(Color.Black); // 黑色
        rngSet.Style.Border.Left.Style = ExcelBorderStyle.Thin; //实线
        rngSet.Style.Border.Left.Color.SetColor(Color.Black); // 黑色
        rngSet.Style.Border.Right.Style = ExcelBorderStyle.Thin; //实线
        rngSet.Style.Border.Right.Color.SetColor(Color.Black); // 黑色
        rngSet.Style.Border.Top.Style = ExcelBorderStyle.Thin; //实线
        rngSet.Style.Border.Top.Color.SetColor(Color.Black); // 黑色

        // "General" is the general number format, so numbers show as stored without a fixed decimal
        // count.
        rngSet.Style.Numberformat.Format = "General";
    }

    /// <summary>
    /// Time or voltage drop on either side gives a blank single-space unit before any other unit is
    /// looked at. Otherwise nValOne wins over nValTwo: with nValOne = Volt and nValTwo = Curr the
    /// voltage unit is chosen. If neither value is current, power or voltage, strDimValue keeps
    /// what the caller passed in.
    /// </summary>
    public static void UpdateDataDimension(ref string strDimValue,int nValOne,int nValTwo)
    {
        if (nValOne == (int)EnumUnitSys.Time || nValTwo == (int)EnumUnitSys.Time)
        {
            strDimValue = " ";
        }
        else if (nValOne == (int)EnumUnitSys.VoltDrop || nValTwo == (int)EnumUnitSys.VoltDrop)
        {
            strDimValue = " ";
        }
        else
        {
            if (nValOne == (int)EnumUnitSys.Curr)
            {
                strDimValue = BuildTestVarLib.Get_DimValForCur();
            }
            else if (nValOne == (int)EnumUnitSys.Power)
            {            
                strDimValue = BuildTestVarLib.Get_DimValForPower();
            }
            else if (nValOne == (int)EnumUnitSys.Volt)
            {
                strDimValue = BuildTestVarLib.Get_DimValForVoltage();
            }
            else if (nValTwo == (int)EnumUnitSys.Curr)
            {
                strDimValue = BuildTestVarLib.Get_DimValForCur();
            }
            else if (nValTwo == (int)EnumUnitSys.Power)
            {
                strDimValue = BuildTestVarLib.Get_DimValForPower();
            }
            else if (nValTwo == (int)EnumUnitSys.Volt)
            {
                strDimValue = BuildTestVarLib.Get_DimValForVoltage();
            }
        } 
       
    }

    /// <summary>
    /// Each of the three units is checked on its own, so a current and voltage pair updates both
    /// rows. Only column 0 of the row indexed by the unit is written, and unmatched units leave the
    /// table unchanged.
    /// </summary>
    public static void UpdateSafeLimitDimension(int nValOne, int nValTwo)
    {
        if (nValOne == (int)EnumUnitSys.Curr || nValTwo == (int)EnumUnitSys.Curr)
        {
            LoadData.dimSafeLimitArray[(int)EnumUnitSys.Curr, 0] = BuildTestVarLib.Get_DimSafeLimitForCur(); 
        }

        if (nValOne == (int)EnumUnitSys.Volt || nValTwo == (int)EnumUnitSys.Volt)
        {
            LoadData.dimSafeLimitArray[(int)EnumUnitSys.Volt, 0] = BuildTestVarLib.Get_DimSafeLimitForVoltage();
        }


        if (nValOne == (int)EnumUnitSys.Power || nValTwo == (int)EnumUnitSys.Power)
        {
            LoadData.dimSafeLimitArray[(int)EnumUnitSys.Power, 0] = BuildTestVarLib.Get_DimSafeLimitForPower();
        }


    }

    public static void UpdateAuxStyleDimension(ref string strDim, int nDemType)
    {
    }

    /// <summary>
    /// Units are read from BuildTestVarLib's two stored force-terminate values, so those fields
    /// must hold the current selection before the call. Each matching unit fills column 0 of its
    /// row in LoadData.dimForceTerminateArray.
    /// </summary>
    public static void UpdateForceTerminateDimension(int nValOne, int nValTwo)
    {
        if (BuildTestVarLib._iValue1ForForceTerminate == (int)EnumUnitSys.Curr
            || BuildTestVarLib._iValue2ForForceTerminate == (int)EnumUnitSys.Curr)
        {
            LoadData.dimForceTerminateArray[(int)EnumUnitSys.Curr, 0] = BuildTestVarLib.Get_DimForceTerminateForCur();
        }

        if (BuildTestVarLib._iValue1ForForceTerminate == (int)EnumUnitSys.Volt 
            || BuildTestVarLib._iValue2ForForceTerminate == (int)EnumUnitSys.Volt)
        {
            LoadData.dimForceTerminateArray[(int)EnumUnitSys.Volt, 0] = BuildTestVarLib.Get_DimForceTerminateForVoltage();
        }


        if (BuildTestVarLib._iValue1ForForceTerminate == (int)EnumUnitSys.Power 
            || BuildTestVarLib._iValue2ForForceTerminate == (int)EnumUnitSys.Power)
        {
            LoadData.dimForceTerminateArray[(int)EnumUnitSys.Power, 0] = BuildTestVarLib.Get_DimForceTerminateForPower();
        }
    }

    /// <summary>
    /// 设置引出数量是否禁用
    /// </summary>
    /// <param name="boSetEnabled"></param>
    /// <param name="chlIndex"></param>
    public static void SetLeadOut_0_Enabled(bool boSetEnabled, int chlIndex)
    {
        // Only disabling is done: passing true changes nothing, so cells already disabled stay
        // disabled.
        if (!boSetEnabled)
        {
            // Walks every column whose vtCol value lies from Leadout_Data1 to Leadout_Data3
            // inclusive, so the lead-out columns must stay consecutive in the enum.
            for (int col = (int)vtCol.Leadout_Data1; col <= (int)vtCol.Leadout_Data3;col++  )
            {
                gpTest.SetCellEnabled(chlIndex, col, false);
            }
        }

    }

    /// <summary>
    /// 更新隔断电压禁用情况
    /// </summary>
    /// <param name="boSetEnabled"></param>
    /// <param name="chlIndex"></param>
    public static void SetManBreakVolt_11_Enabled(bool boSetEnabled, int chlIndex)
    {
        if (!boSetEnabled)
        { 
                // Same one-way rule as the lead-out switch, applied to the single ManBreakVolt
                // column of channel chlIndex.
                gpTest.SetCellEnabled(chlIndex, (int)vtCol.ManBreakVolt, false); 
        }

    }

    /// <summary>
    /// 更新关闭电压禁用情况
    /// </summary>
    /// <param name="boSetEnabled"></param>
    /// <param name="chlIndex"></param>
    public static void SetCylClosed_12_Enabled(bool boSetEnabled, int chlIndex)
    {
        if (!boSetEnabled)
        {
            // Disables only the CylClosed column; passing true leaves it as it is.
            gpTest.SetCellEnabled(chlIndex, (int)vtCol.CylClosed, false);
        }

    }
}
