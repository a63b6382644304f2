using System.Windows.Forms;
using Microsoft.Win32;
using PridaLix;
using OfficeOpenXml.Style;
using OfficeOpenXml;

public static partial class BuildTestData
{
 
    
}
