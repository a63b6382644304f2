#region Using directives
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Data.OleDb;

using System.Security.Cryptography;
using System.Security;

#endregion
namespace PridaLix
{
	public partial class ucDefaultStepStyleWindow : UserControl
	{
		public class DoubleBufferListView : ListView
		{
			public DoubleBufferListView()
			{
				SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);//双缓冲
				UpdateStyles();
			}
		}
		private static int m_btCtrlBindRow = -1;
	}
}
