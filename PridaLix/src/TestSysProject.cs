/*
 * Holds system project data; here only a lamp color table, empty when created, mapping byte codes
 * to colors.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using PridaLix;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using System.Drawing;

public class TestSysProject
{  
    /// <summary>
    /// 灯色表
    /// </summary>
    public Dictionary<byte, Color> dicLampColor = new Dictionary<byte, Color>();

}
