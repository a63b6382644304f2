/*
 * Holds the shared static state for building a test: the GB test project, step configuration,
 * formula and system project objects, plus language data and a channel record file. Init replaces
 * the project, step config, system project and formula objects with new ones. It must run before
 * code reads file_GBTestProj or testSysProject, because both start out null. The interface
 * declares the compile checks, each returning a bool and passing an error code back through its
 * ref string.
 */
using System.Windows.Forms;
using PridaLix;
using System.Xml;
using Microsoft.Win32;
using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Style;
using OfficeOpenXml.Table;
using OfficeOpenXml.Drawing;

#region Aux: Interface Compiler

    public interface IBasicTestCompiler
    {
        bool Get_LaunchTest(ref string strErrorCode);
        bool Get_OpenChlForm(ref string strErrorCode);
        bool Get_CloseChlForm(ref string strErrorCode);
        bool Get_OpenShelfForm(ref string strErrorCode);
        bool Get_CloseShelfForm(ref string strErrorCode);
        bool Get_GroupCountForm(ref string strErrorCode);
        bool Get_WorkCondForm(ref string strErrorCode);
        bool Get_DefaultStepStyle(ref string strErrorCode);
        bool Get_SelfDefinedStyle(ref string strErrorCode);
        bool Get_TempParam(ref string strErrorCode);
        bool Get_ECellParam(ref string strErrorCode);
        bool Get_StepLimitValue(ref string strErrorCode);
        bool Get_StepParam(ref string strErrorCode);
        bool Get_AuxLimitValue(ref string strErrorCode);
        bool Get_AuxParam(ref string strErrorCode);
    }    

#endregion

public static partial class BuildTestData
{
    /// <summary>
    /// Assigns fresh instances, so code still holding the old objects keeps working on them, while
    /// gpTest follows the new file_GBTestProj. channelRecordFile is not touched here.
    /// </summary>
    public static void Init()
    {
        file_GBTestProj = new GBTestProj();
        file_StepConfig = new StepConfig();
        testSysProject = new TestSysProject();
        file_Formula = new Formula();
    } 

    public static GBTestProj file_GBTestProj;
    public static StepConfig file_StepConfig = new StepConfig();
    public static Formula file_Formula = new Formula();

    //语言相关
    public static List<multLangCtrl> vcLangCtrl = new List<multLangCtrl>();
    public static XmlDocument xmlLangData = null;
    public static Dictionary<EnumLangMode, string> dicPath = new Dictionary<EnumLangMode, string>();


    /// <summary>
    /// 系统工程文件信息
    /// </summary>
    public static TestSysProject testSysProject;

    public static ChannelRecordFile channelRecordFile;

    /// <summary>
    /// The GB test project whose sheet cells the Set*_Enabled methods switch.
    /// </summary>
    private static GBTestProj gpTest
    {
        get { return file_GBTestProj; }
    }

} 
