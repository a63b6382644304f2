using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace PridaLix.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("PridaLix.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static Bitmap _9AD8DEC3_8113_4860_B916_9999D9C512AE__20200507172108
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("{9AD8DEC3-8113-4860-B916-9999D9C512AE}_20200507172108", resourceCulture);
			}
		}

		internal static Bitmap baseInfo
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("baseInfo", resourceCulture);
			}
		}

		internal static Bitmap baseInfoChoose
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("baseInfoChoose", resourceCulture);
			}
		}

		internal static Bitmap equipType
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("equipType", resourceCulture);
			}
		}

		internal static Bitmap equipTypeDown
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("equipTypeDown", resourceCulture);
			}
		}

		internal static Bitmap hideToLeft
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("hideToLeft", resourceCulture);
			}
		}

		internal static Bitmap hideToRight
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("hideToRight", resourceCulture);
			}
		}

		internal static Bitmap Language
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("Language", resourceCulture);
			}
		}

		internal static Bitmap LanguageDown
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("LanguageDown", resourceCulture);
			}
		}

		internal static Bitmap ParamSet
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("ParamSet", resourceCulture);
			}
		}

		internal static Bitmap protect
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("protect", resourceCulture);
			}
		}

		internal static Bitmap protectChoose
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("protectChoose", resourceCulture);
			}
		}

		internal static Bitmap RangeSet
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("RangeSet", resourceCulture);
			}
		}

		internal static Bitmap RangeSetDown
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("RangeSetDown", resourceCulture);
			}
		}

		internal static Bitmap @record
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("record", resourceCulture);
			}
		}

		internal static Bitmap recordChoose
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("recordChoose", resourceCulture);
			}
		}

		internal Resources()
		{
		}
	}
}
