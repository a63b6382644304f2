/*
 * Shows the current device type, voltage and current ranges, language and protection-limit
 * choices, and hands the edited values back to the owning mainWindow. The owner fills the controls
 * through setEquipType, setRanges, setLanguage and setParam, and the Load event then replaces
 * every caption with a multLangMng string. The four icon buttons on the left show one group box at
 * a time and hide the others. OK runs saveSettings, which checks the ranges, rebuilds the
 * nPrtParamState bit mask from the thirteen check boxes and calls parentWindow.btnSettings_Save.
 * The form closes only when that succeeds, and Cancel closes without calling the owner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PridaLix
{
	/// <summary>
	/// The form's state lives in its controls plus one protection bit mask, and nothing is handed
	/// back until saveSettings runs.
	/// </summary>
	public class winSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Protection bit mask in which bit n (value 1 &lt;&lt; n) stands for protection index n,
		/// for n from 0 to 12. It starts at 0, setParam loads it and saveSettings rebuilds it from
		/// the check boxes.
		/// </summary>
		private uint nPrtParamState = 0;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnEquipType;
		private System.Windows.Forms.Button btnRangeSettings;
		private System.Windows.Forms.Button btnLanguage;
		private System.Windows.Forms.Label txtEquipType;
		private System.Windows.Forms.Label txtRangeSettings;
		private System.Windows.Forms.Label txtLanguage;
		private System.Windows.Forms.GroupBox gpbEquipType;
		private System.Windows.Forms.GroupBox gpbRangeSetting;
		private System.Windows.Forms.GroupBox gpbLanguage;
		private System.Windows.Forms.Label txtEquipTypeChoose;
		private System.Windows.Forms.TextBox itxtElectricRange;
		private System.Windows.Forms.TextBox itxtVoltageRange;
		private System.Windows.Forms.Label txtElectricRangeUnit;
		private System.Windows.Forms.Label txtElectricRange;
		private System.Windows.Forms.Label txtVoltageRangeUnit;
		private System.Windows.Forms.Label txtVoltageRange;
		private System.Windows.Forms.Label txtLanguageNote;
		private System.Windows.Forms.GroupBox gpbSettingSpiltLine;
		private System.Windows.Forms.Button btnSettingOK;
		private System.Windows.Forms.Button btnSettingCancel;
		private System.Windows.Forms.RadioButton rdbSetLangEnglish;
		private System.Windows.Forms.RadioButton rdbSetLangChinese;
		private System.Windows.Forms.RadioButton rdbSetCommonType;
		private System.Windows.Forms.RadioButton rdbSetSmbusType;
		private System.Windows.Forms.Button btnPrtParam;
		private System.Windows.Forms.Label txtPrtParam;
		private System.Windows.Forms.GroupBox gpbParam;
		private System.Windows.Forms.CheckBox checkBox11;
		private System.Windows.Forms.CheckBox checkBox10;
		private System.Windows.Forms.CheckBox checkBox9;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label txtPrtParamChoose;
		private System.Windows.Forms.CheckBox checkBox13;
		private System.Windows.Forms.CheckBox checkBox12;
		
		/// <summary>
		/// Receives the saved values through btnSettings_Save. The constructor replaces this
		/// initial instance with the window passed in, so the values reach that caller.
		/// </summary>
		mainWindow parentWindow = new mainWindow();

		/// <summary>
		/// 初始化，利于mainWindow交互
		/// </summary>
		public winSettings(mainWindow parentWin)
		{
			// The controls must exist before the owner calls the set methods, because those
			// methods write straight into them.
			InitializeComponent();
			parentWindow = parentWin;//设置对象
		}

		/// <summary>
		/// 窗口加载时，初始化控件显示
		/// </summary>
		private void winSettings_Load(object sender, EventArgs e)
		{
			// Filling the captions at load time means they use the language that is active when
			// the dialog is shown.
			winSettingsCtrlsInit();
		}

		/// <summary>
		/// 窗口控件初始显示
		/// </summary>
		private void winSettingsCtrlsInit()
		{
			// Each GetLangStr call replaces the designer's fixed Chinese text, and the trailing
			// Chinese comments record that default text.
			this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Set);
			
			txtEquipType.Text			= multLangMng.GetLangStr(EnumLangID.Include_PrmtPos_DevType);//设备类型
			txtEquipTypeChoose.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_EquTypeChose);//设备类型选择
			rdbSetSmbusType.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_SMBUSType);//总线设备
			rdbSetCommonType.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_CommType);//常规设备

			txtRangeSettings.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_Range);//量程设置
			txtVoltageRange.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_VoltRange);//电压量程
			txtElectricRange.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_CurrRange);//电流量程

			txtLanguage.Text			= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_Lang);//语言设置
			txtLanguageNote.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_LangNote);//加载语言可能需要花费一点时间
			rdbSetLangChinese.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_LangCn);//中文
			rdbSetLangEnglish.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_Set_LangEn);//英文

			// This heading is built by joining two separate language entries.
			txtPrtParam.Text			= multLangMng.GetLangStr(EnumLangID.Include_StepDF_Pro) + multLangMng.GetLangStr(EnumLangID.BuildTest_TabRTDataPage);//保护参数设置
			txtPrtParamChoose.Text		= multLangMng.GetLangStr(EnumLangID.Include_Log_SET_PROTECTATL);//保护参数选择
			// checkBox n goes with the literal 1 << (n-1) tested in SetPrtParamState, so checkBox1
			// is bit 0 and checkBox13 is bit 12. Reordering the boxes means changing
			// SetPrtParamState and ChangePrtParamState to match.
			checkBox1.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);//电流上限
			checkBox2.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);//电流下限
			checkBox3.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);//电压上限
			checkBox4.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);//电压下限
			checkBox5.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);//容量上限
			checkBox6.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);//比能量上限
			checkBox7.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);//端电压检测
			checkBox8.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);//单体电压上限
			checkBox9.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);//单体电压下限
			checkBox10.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);//温度上限
			checkBox11.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);//温度下限
			checkBox12.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);//压差保护
			checkBox13.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);//流差保护
			
			btnSettingOK.Text		= multLangMng.GetLangStr(EnumLangID.BuildTest_NomalOK);//确定
			btnSettingCancel.Text	= multLangMng.GetLangStr(EnumLangID.BuildTest_Cancel);//取消
		}

		/// <summary>
		/// 保存设置信息
		/// </summary>
		private bool saveSettings()
		{
			// 设备类型设置
			int nEquipType = 0x80 | 0x01; //常规设备
			// The common device is encoded as 0x81 (0x80 | 0x01) and the bus device as 0x80.
			// Whenever the common radio button is not checked, including when neither button is
			// checked, the bus code is sent.
			if (false == rdbSetCommonType.Checked)
			{
				nEquipType = 0x80 | 0x00; //总线设备
			}

			// 量程设置
			string voltageRange = itxtVoltageRange.Text.Trim();
			string electricRange = itxtElectricRange.Text.Trim();
			int nVoltageRange = 0;
			int nElectricRange = 0;
			// Both ranges must parse as whole numbers. Empty text, a decimal such as "12.5" (the
			// key filter lets '.' through) or a ten-digit value beyond int range such as
			// "9999999999" makes TryParse fail. The method then shows the range error and returns
			// false without touching the owner or the mask.
			if ("" == voltageRange || "" == electricRange
				|| false == int.TryParse(voltageRange, out nVoltageRange)
				|| false == int.TryParse(electricRange, out nElectricRange))
			{
				MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Set_RangeError),multLangMng.GetLangStr(EnumLangID.BuildTest_Hit),MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}

			// 语言设置
			multLangMng.EnumLangType lang = multLangMng.EnumLangType.eLang_Ch;
			// Only the English button selects English, and every other state, including neither
			// button checked, yields Chinese.
			if (rdbSetLangEnglish.Checked)
			{
				lang = multLangMng.EnumLangType.eLang_En;
			}
			
			// 保护参数设置
			for (int i = 0; i < 13; i++)//保护参数个数
			{
				// Each pass sets or clears bit i from its matching check box, so the mask follows
				// the boxes even when the protection page was disabled and never shown. Bits 13
				// and above keep whatever setParam loaded.
				ChangePrtParamState(i);
			}
			
			// This is reached only after both ranges parsed. Casting back to int gives the same
			// bit pattern that setParam received as an int.
			parentWindow.btnSettings_Save(nEquipType, nVoltageRange, nElectricRange, lang, (int)nPrtParamState);
			return true;
		}

		/// <summary>
		/// 设置设备类型
		/// </summary>
		public void setEquipType(int type)
		{
			// Only the exact value 0x81 selects the common device, and 0x80 or any other value
			// selects the bus device.
			if ((0x80 | 0x01) == type)
			{
				rdbSetCommonType.Checked = true;
				rdbSetSmbusType.Checked = false;
			}
			else
			{
				rdbSetCommonType.Checked = false;
				rdbSetSmbusType.Checked = true;
			}
		}

		/// <summary>
		/// 设置采样点量程
		/// </summary>
		public void setRanges(int vot, int cur)
		{
			// The values are written as plain decimal text so that saveSettings can parse them
			// back unchanged.
			itxtVoltageRange.Text = vot.ToString();
			itxtElectricRange.Text = cur.ToString();
		}
		
		/// <summary>
		/// 设置语言
		/// </summary>
		public void setLanguage(multLangMng.EnumLangType lang = multLangMng.EnumLangType.eLang_Ch)
		{
			// The comparison is made on the int values, and anything other than eLang_Ch checks
			// English.
			if ((int)multLangMng.EnumLangType.eLang_Ch == (int)lang)
			{
				rdbSetLangChinese.Checked = true;
				rdbSetLangEnglish.Checked = false;
			}
			else
			{
				rdbSetLangChinese.Checked = false;
				rdbSetLangEnglish.Checked = true;
			}
		}

		/// <summary>
		/// 设置保护参数
		/// </summary>
		public void setParam(int nType = 0, int PrtParamState = 0x001D)
	    {
			// Both device codes, 0x80 (128) and 0x81 (129), exceed 1 and enable the protection
			// page. Only nType 1 or less takes the disabled branch.
			if (nType > 1) //常规设备
			{
				btnPrtParam.Enabled = true;
				// The default 0x001D (binary 1 1101) sets bits 0, 2, 3 and 4. These are the
				// literals 0x0001, 0x0004, 0x0008 and 0x0010 that SetPrtParamState tests for
				// checkBox1, checkBox3, checkBox4 and checkBox5.
				nPrtParamState = (uint)(PrtParamState);
				SetPrtParamState();
			}
			else
			{
				// While the page is disabled, the mask and check boxes keep their earlier state,
				// and saveSettings still rebuilds the mask from those boxes.
				btnPrtParam.Enabled = false;
			}
		}

		/// <summary>
		/// 限制输入数据格式
		/// </summary>
		private void itxtDecimalControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Lets through backspace (char 8), the digits and '.', and drops every other key.
			// Pasted text does not pass through this handler, so saveSettings still parses and
			// checks the values.
			if ((e.KeyChar != 8) && ("1234567890." .IndexOf(e.KeyChar) == -1))
			{
				e.Handled = true;        //终止key事件发生，本次按键做废
			}
		}
		#region 按钮响应
		/// <summary>
		/// 设置设备类型
		/// </summary>
		private void btnEquipType_Click(object sender, System.EventArgs e)
		{
			// The four group boxes share one area, and each icon button shows its own box and
			// hides the other three. Adding a page means adding a line to every one of these
			// handlers.
			gpbEquipType.Visible = true;
			gpbRangeSetting.Visible = false;
			gpbLanguage.Visible = false;
			gpbParam.Visible = false;
		}

		/// <summary>
		/// 设置量程
		/// </summary>
		private void btnRangeSettings_Click(object sender, System.EventArgs e)
		{
			gpbEquipType.Visible = false;
			gpbRangeSetting.Visible = true;
			gpbLanguage.Visible = false;
			gpbParam.Visible = false;
		}

		/// <summary>
		/// 语言设置
		/// </summary>
		private void btnLanguage_Click(object sender, System.EventArgs e)
		{
			gpbEquipType.Visible = false;
			gpbRangeSetting.Visible = false;
			gpbLanguage.Visible = true;
			gpbParam.Visible = false;
		}

		/// <summary>
		/// 保存设置信息（确定按钮）
		/// </summary>
		private void btnSettingOK_Click(object sender, System.EventArgs e)
		{
			// A false result means the range error has already been shown, so the dialog stays
			// open for the operator to correct the entry.
			if (false == saveSettings())
			{
				return;
			}
			this.Close();
		}

		/// <summary>
		/// 取消设置
		/// </summary>
		private void btnSettingCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without calling the owner, so nothing edited here is kept.
			this.Close();
		}

		/// <summary>
		/// 设置保护参数
		/// </summary>
		private void btnPrtParam_Click(object sender, System.EventArgs e)
		{
			gpbEquipType.Visible = false;
			gpbRangeSetting.Visible = false;
			gpbLanguage.Visible = false;
			gpbParam.Visible = true;
		}
		/// <summary>
		/// Sets or clears one bit of nPrtParamState from one check box. The mask is 1 &lt;&lt;
		/// nCol, so nCol 5 gives 0x0020. The case whose EnumStepTJTypeEx value equals nCol picks
		/// the box, OR-ing the bit in when it is ticked and AND-ing with ~mask to clear it
		/// otherwise. An index that matches no case falls to default and leaves the mask unchanged.
		/// </summary>
		private void ChangePrtParamState(int nCol)
		{
			uint mask = 0x0001;
			int naa = nCol;
			mask = (uint)(mask << naa);
			switch (nCol)
			{
				case (int)EnumStepTJTypeEx.state_curr_upper:
					if (true == checkBox1.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_curr_lower:
					if (true == checkBox2.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_volt_upper:
					if (true == checkBox3.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_volt_lower:
					if (true == checkBox4.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_cap_upper:
					if (true == checkBox5.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_engy_upper:
					if (true == checkBox6.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_volt_inspect:
					if (true == checkBox7.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_single_volt_Upper:
					if (true == checkBox8.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_single_volt_Lower:
					if (true == checkBox9.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_temperture_Upper:
					if (true == checkBox10.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_temperture_Lower:
					if (true == checkBox11.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_volt_diff://状态压差
                    if (true == checkBox12.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				case (int)EnumStepTJTypeEx.state_curr_diff:
                    if (true == checkBox13.Checked)
					{
						nPrtParamState = nPrtParamState | mask;
					}
					else
					{
						nPrtParamState = nPrtParamState & (~mask);
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Works in the reverse direction to ChangePrtParamState, ticking or clearing each check
		/// box from nPrtParamState. For i from 0 to 12 the mask is rebuilt as 1 &lt;&lt; i, and the
		/// case whose EnumStepTJTypeEx value equals i tests it.
		/// </summary>
		private void SetPrtParamState()
		{
			uint mask = 0x0001;
			int temp = 0;
			for (int i = 0; i < 13; i++)
			{
				temp = i;
				// The mask is reset on every pass so that the shift starts from bit 0 and not from
				// the previous mask.
				mask = 0x0001;
				mask = (uint)(mask << temp);
				switch (i)
				{
					case (int)EnumStepTJTypeEx.state_curr_upper:
						// The masked result is either 0 or the mask itself. Comparing it with
						// 0x0001 therefore ticks the box when this case ran at i = 0 and bit 0 is
						// set, and each later case compares against its own literal in the same
						// way.
						if ((nPrtParamState & mask) == 0x0001)//如果是这个，就勾选。，
						{
							checkBox1.Checked = true;
						}
						else
						{
							checkBox1.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_curr_lower:
						if ((nPrtParamState & mask) == 0x0002)//如果是这个，就勾选。，
						{
							checkBox2.Checked = true;
						}
						else
						{
							checkBox2.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_volt_upper:
						if ((nPrtParamState & mask) == 0x0004)//如果是这个，就勾选。，
						{
							checkBox3.Checked = true;
						}
						else
						{
							checkBox3.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_volt_lower:
						if ((nPrtParamState & mask) == 0x0008)//如果是这个，就勾选。，
						{
							checkBox4.Checked = true;
						}
						else
						{
							checkBox4.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_cap_upper:
						if ((nPrtParamState & mask) == 0x0010)//如果是这个，就勾选。，
						{
							checkBox5.Checked = true;
						}
						else
						{
							checkBox5.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_engy_upper:
						if ((nPrtParamState & mask) == 0x0020)//如果是这个，就勾选。，
						{
							checkBox6.Checked = true;
						}
						else
						{
							checkBox6.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_volt_inspect:
						if ((nPrtParamState & mask) == 0x0040)//如果是这个，就勾选。，
						{
							checkBox7.Checked = true;
						}
						else
						{
							checkBox7.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_single_volt_Upper:
						if ((nPrtParamState & mask) == 0x0080)//如果是这个，就勾选。，
						{
							checkBox8.Checked = true;
						}
						else
						{
							checkBox8.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_single_volt_Lower:
						if ((nPrtParamState & mask) == 0x0100)//如果是这个，就勾选。，
						{
							checkBox9.Checked = true;
						}
						else
						{
							checkBox9.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_temperture_Upper:
						if ((nPrtParamState & mask) == 0x0200)//如果是这个，就勾选。，
						{
							checkBox10.Checked = true;
						}
						else
						{
							checkBox10.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_temperture_Lower:
						if ((nPrtParamState & mask) == 0x0400)//如果是这个，就勾选。，
						{
							checkBox11.Checked = true;
						}
						else
						{
							checkBox11.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_volt_diff:
						if ((nPrtParamState & mask) == 0x0800)//如果是这个，就勾选。，
						{
							checkBox12.Checked = true;
						}
						else
						{
							checkBox12.Checked = false;
						}
						break;
					case (int)EnumStepTJTypeEx.state_curr_diff:
						if ((nPrtParamState & mask) == 0x1000)//如果是这个，就勾选。，
						{
							checkBox13.Checked = true;
						}
						else
						{
							checkBox13.Checked = false;
						}
						break;
					default:
						break;
				}
			}
		}
		#endregion
		/// <summary>
		/// Releases the components container only on an explicit Dispose, then always lets the base
		/// form dispose its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winSettings));
			this.txtEquipType = new System.Windows.Forms.Label();
			this.txtRangeSettings = new System.Windows.Forms.Label();
			this.txtLanguage = new System.Windows.Forms.Label();
			this.gpbEquipType = new System.Windows.Forms.GroupBox();
			this.rdbSetCommonType = new System.Windows.Forms.RadioButton();
			this.rdbSetSmbusType = new System.Windows.Forms.RadioButton();
			this.txtEquipTypeChoose = new System.Windows.Forms.Label();
			this.gpbParam = new System.Windows.Forms.GroupBox();
			this.checkBox13 = new System.Windows.Forms.CheckBox();
			this.checkBox12 = new System.Windows.Forms.CheckBox();
			this.checkBox11 = new System.Windows.Forms.CheckBox();
			this.checkBox10 = new System.Windows.Forms.CheckBox();
			this.checkBox9 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.txtPrtParamChoose = new System.Windows.Forms.Label();
			this.gpbRangeSetting = new System.Windows.Forms.GroupBox();
			this.itxtElectricRange = new System.Windows.Forms.TextBox();
			this.itxtVoltageRange = new System.Windows.Forms.TextBox();
			this.txtElectricRangeUnit = new System.Windows.Forms.Label();
			this.txtElectricRange = new System.Windows.Forms.Label();
			this.txtVoltageRangeUnit = new System.Windows.Forms.Label();
			this.txtVoltageRange = new System.Windows.Forms.Label();
			this.gpbLanguage = new System.Windows.Forms.GroupBox();
			this.rdbSetLangEnglish = new System.Windows.Forms.RadioButton();
			this.rdbSetLangChinese = new System.Windows.Forms.RadioButton();
			this.txtLanguageNote = new System.Windows.Forms.Label();
			this.gpbSettingSpiltLine = new System.Windows.Forms.GroupBox();
			this.btnSettingOK = new System.Windows.Forms.Button();
			this.btnSettingCancel = new System.Windows.Forms.Button();
			this.txtPrtParam = new System.Windows.Forms.Label();
			this.btnPrtParam = new System.Windows.Forms.Button();
			this.btnLanguage = new System.Windows.Forms.Button();
			this.btnRangeSettings = new System.Windows.Forms.Button();
			this.btnEquipType = new System.Windows.Forms.Button();
			this.gpbEquipType.SuspendLayout();
			this.gpbParam.SuspendLayout();
			this.gpbRangeSetting.SuspendLayout();
			this.gpbLanguage.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtEquipType
			// 
			this.txtEquipType.AutoSize = true;
			this.txtEquipType.Location = new System.Drawing.Point(37, 61);
			this.txtEquipType.Name = "txtEquipType";
			this.txtEquipType.Size = new System.Drawing.Size(53, 12);
			this.txtEquipType.TabIndex = 3;
			this.txtEquipType.Text = "设备类型";
			// 
			// txtRangeSettings
			// 
			this.txtRangeSettings.AutoSize = true;
			this.txtRangeSettings.Location = new System.Drawing.Point(37, 142);
			this.txtRangeSettings.Name = "txtRangeSettings";
			this.txtRangeSettings.Size = new System.Drawing.Size(53, 12);
			this.txtRangeSettings.TabIndex = 4;
			this.txtRangeSettings.Text = "量程设置";
			// 
			// txtLanguage
			// 
			this.txtLanguage.AutoSize = true;
			this.txtLanguage.Location = new System.Drawing.Point(37, 223);
			this.txtLanguage.Name = "txtLanguage";
			this.txtLanguage.Size = new System.Drawing.Size(53, 12);
			this.txtLanguage.TabIndex = 5;
			this.txtLanguage.Text = "语言设置";
			// 
			// gpbEquipType
			// 
			this.gpbEquipType.Controls.Add(this.rdbSetCommonType);
			this.gpbEquipType.Controls.Add(this.rdbSetSmbusType);
			this.gpbEquipType.Controls.Add(this.txtEquipTypeChoose);
			this.gpbEquipType.Location = new System.Drawing.Point(125, -8);
			this.gpbEquipType.Name = "gpbEquipType";
			this.gpbEquipType.Size = new System.Drawing.Size(452, 344);
			this.gpbEquipType.TabIndex = 6;
			this.gpbEquipType.TabStop = false;
			// 
			// rdbSetCommonType
			// 
			this.rdbSetCommonType.AutoSize = true;
			this.rdbSetCommonType.Location = new System.Drawing.Point(40, 124);
			this.rdbSetCommonType.Name = "rdbSetCommonType";
			this.rdbSetCommonType.Size = new System.Drawing.Size(71, 16);
			this.rdbSetCommonType.TabIndex = 4;
			this.rdbSetCommonType.TabStop = true;
			this.rdbSetCommonType.Text = "常规设备";
			this.rdbSetCommonType.UseVisualStyleBackColor = true;
			// 
			// rdbSetSmbusType
			// 
			this.rdbSetSmbusType.AutoSize = true;
			this.rdbSetSmbusType.Location = new System.Drawing.Point(40, 75);
			this.rdbSetSmbusType.Name = "rdbSetSmbusType";
			this.rdbSetSmbusType.Size = new System.Drawing.Size(71, 16);
			this.rdbSetSmbusType.TabIndex = 3;
			this.rdbSetSmbusType.TabStop = true;
			this.rdbSetSmbusType.Text = "总线设备";
			this.rdbSetSmbusType.UseVisualStyleBackColor = true;
			// 
			// txtEquipTypeChoose
			// 
			this.txtEquipTypeChoose.AutoSize = true;
			this.txtEquipTypeChoose.Location = new System.Drawing.Point(30, 35);
			this.txtEquipTypeChoose.Name = "txtEquipTypeChoose";
			this.txtEquipTypeChoose.Size = new System.Drawing.Size(77, 12);
			this.txtEquipTypeChoose.TabIndex = 0;
			this.txtEquipTypeChoose.Text = "设备类型选择";
			// 
			// gpbParam
			// 
			this.gpbParam.Controls.Add(this.checkBox13);
			this.gpbParam.Controls.Add(this.checkBox12);
			this.gpbParam.Controls.Add(this.checkBox11);
			this.gpbParam.Controls.Add(this.checkBox10);
			this.gpbParam.Controls.Add(this.checkBox9);
			this.gpbParam.Controls.Add(this.checkBox8);
			this.gpbParam.Controls.Add(this.checkBox7);
			this.gpbParam.Controls.Add(this.checkBox6);
			this.gpbParam.Controls.Add(this.checkBox5);
			this.gpbParam.Controls.Add(this.checkBox4);
			this.gpbParam.Controls.Add(this.checkBox3);
			this.gpbParam.Controls.Add(this.checkBox2);
			this.gpbParam.Controls.Add(this.checkBox1);
			this.gpbParam.Controls.Add(this.txtPrtParamChoose);
			this.gpbParam.Location = new System.Drawing.Point(126, -11);
			this.gpbParam.Name = "gpbParam";
			this.gpbParam.Size = new System.Drawing.Size(452, 343);
			this.gpbParam.TabIndex = 5;
			this.gpbParam.TabStop = false;
			this.gpbParam.Visible = false;
			// 
			// checkBox13
			// 
			this.checkBox13.AutoSize = true;
			this.checkBox13.Location = new System.Drawing.Point(30, 234);
			this.checkBox13.Name = "checkBox13";
			this.checkBox13.Size = new System.Drawing.Size(84, 16);
			this.checkBox13.TabIndex = 13;
			this.checkBox13.Text = "checkBox13";
			this.checkBox13.UseVisualStyleBackColor = true;
			// 
			// checkBox12
			// 
			this.checkBox12.AutoSize = true;
			this.checkBox12.Location = new System.Drawing.Point(180, 204);
			this.checkBox12.Name = "checkBox12";
			this.checkBox12.Size = new System.Drawing.Size(84, 16);
			this.checkBox12.TabIndex = 12;
			this.checkBox12.Text = "checkBox12";
			this.checkBox12.UseVisualStyleBackColor = true;
			// 
			// checkBox11
			// 
			this.checkBox11.AutoSize = true;
			this.checkBox11.Location = new System.Drawing.Point(30, 204);
			this.checkBox11.Name = "checkBox11";
			this.checkBox11.Size = new System.Drawing.Size(84, 16);
			this.checkBox11.TabIndex = 11;
			this.checkBox11.Text = "checkBox11";
			this.checkBox11.UseVisualStyleBackColor = true;
			// 
			// checkBox10
			// 
			this.checkBox10.AutoSize = true;
			this.checkBox10.Location = new System.Drawing.Point(180, 174);
			this.checkBox10.Name = "checkBox10";
			this.checkBox10.Size = new System.Drawing.Size(84, 16);
			this.checkBox10.TabIndex = 10;
			this.checkBox10.Text = "checkBox10";
			this.checkBox10.UseVisualStyleBackColor = true;
			// 
			// checkBox9
			// 
			this.checkBox9.AutoSize = true;
			this.checkBox9.Location = new System.Drawing.Point(30, 174);
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.Size = new System.Drawing.Size(78, 16);
			this.checkBox9.TabIndex = 9;
			this.checkBox9.Text = "checkBox9";
			this.checkBox9.UseVisualStyleBackColor = true;
			// 
			// checkBox8
			// 
			this.checkBox8.AutoSize = true;
			this.checkBox8.Location = new System.Drawing.Point(180, 144);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Size = new System.Drawing.Size(78, 16);
			this.checkBox8.TabIndex = 8;
			this.checkBox8.Text = "checkBox8";
			this.checkBox8.UseVisualStyleBackColor = true;
			// 
			// checkBox7
			// 
			this.checkBox7.AutoSize = true;
			this.checkBox7.Location = new System.Drawing.Point(30, 144);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(78, 16);
			this.checkBox7.TabIndex = 7;
			this.checkBox7.Text = "checkBox7";
			this.checkBox7.UseVisualStyleBackColor = true;
			// 
			// checkBox6
			// 
			this.checkBox6.AutoSize = true;
			this.checkBox6.Location = new System.Drawing.Point(180, 114);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(78, 16);
			this.checkBox6.TabIndex = 6;
			this.checkBox6.Text = "checkBox6";
			this.checkBox6.UseVisualStyleBackColor = true;
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.Location = new System.Drawing.Point(30, 114);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(78, 16);
			this.checkBox5.TabIndex = 5;
			this.checkBox5.Text = "checkBox5";
			this.checkBox5.UseVisualStyleBackColor = true;
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(180, 84);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(78, 16);
			this.checkBox4.TabIndex = 4;
			this.checkBox4.Text = "checkBox4";
			this.checkBox4.UseVisualStyleBackColor = true;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new System.Drawing.Point(30, 84);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(78, 16);
			this.checkBox3.TabIndex = 3;
			this.checkBox3.Text = "checkBox3";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(180, 54);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(78, 16);
			this.checkBox2.TabIndex = 2;
			this.checkBox2.Text = "checkBox2";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(30, 54);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(78, 16);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Text = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// txtPrtParamChoose
			// 
			this.txtPrtParamChoose.AutoSize = true;
			this.txtPrtParamChoose.Location = new System.Drawing.Point(28, 25);
			this.txtPrtParamChoose.Name = "txtPrtParamChoose";
			this.txtPrtParamChoose.Size = new System.Drawing.Size(77, 12);
			this.txtPrtParamChoose.TabIndex = 0;
			this.txtPrtParamChoose.Text = "保护参数选择";
			// 
			// gpbRangeSetting
			// 
			this.gpbRangeSetting.Controls.Add(this.itxtElectricRange);
			this.gpbRangeSetting.Controls.Add(this.itxtVoltageRange);
			this.gpbRangeSetting.Controls.Add(this.txtElectricRangeUnit);
			this.gpbRangeSetting.Controls.Add(this.txtElectricRange);
			this.gpbRangeSetting.Controls.Add(this.txtVoltageRangeUnit);
			this.gpbRangeSetting.Controls.Add(this.txtVoltageRange);
			this.gpbRangeSetting.Location = new System.Drawing.Point(125, -8);
			this.gpbRangeSetting.Name = "gpbRangeSetting";
			this.gpbRangeSetting.Size = new System.Drawing.Size(452, 344);
			this.gpbRangeSetting.TabIndex = 7;
			this.gpbRangeSetting.TabStop = false;
			this.gpbRangeSetting.Visible = false;
			// 
			// itxtElectricRange
			// 
			this.itxtElectricRange.Location = new System.Drawing.Point(122, 120);
			this.itxtElectricRange.MaxLength = 10;
			this.itxtElectricRange.Name = "itxtElectricRange";
			this.itxtElectricRange.Size = new System.Drawing.Size(75, 21);
			this.itxtElectricRange.TabIndex = 5;
			this.itxtElectricRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
			// 
			// itxtVoltageRange
			// 
			this.itxtVoltageRange.Location = new System.Drawing.Point(123, 70);
			this.itxtVoltageRange.MaxLength = 10;
			this.itxtVoltageRange.Name = "itxtVoltageRange";
			this.itxtVoltageRange.Size = new System.Drawing.Size(75, 21);
			this.itxtVoltageRange.TabIndex = 4;
			this.itxtVoltageRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
			// 
			// txtElectricRangeUnit
			// 
			this.txtElectricRangeUnit.AutoSize = true;
			this.txtElectricRangeUnit.Location = new System.Drawing.Point(200, 125);
			this.txtElectricRangeUnit.Name = "txtElectricRangeUnit";
			this.txtElectricRangeUnit.Size = new System.Drawing.Size(17, 12);
			this.txtElectricRangeUnit.TabIndex = 3;
			this.txtElectricRangeUnit.Text = "mA";
			// 
			// txtElectricRange
			// 
			this.txtElectricRange.AutoSize = true;
			this.txtElectricRange.Location = new System.Drawing.Point(40, 125);
			this.txtElectricRange.Name = "txtElectricRange";
			this.txtElectricRange.Size = new System.Drawing.Size(53, 12);
			this.txtElectricRange.TabIndex = 2;
			this.txtElectricRange.Text = "电流量程";
			// 
			// txtVoltageRangeUnit
			// 
			this.txtVoltageRangeUnit.AutoSize = true;
			this.txtVoltageRangeUnit.Location = new System.Drawing.Point(200, 75);
			this.txtVoltageRangeUnit.Name = "txtVoltageRangeUnit";
			this.txtVoltageRangeUnit.Size = new System.Drawing.Size(11, 12);
			this.txtVoltageRangeUnit.TabIndex = 1;
			this.txtVoltageRangeUnit.Text = "V";
			// 
			// txtVoltageRange
			// 
			this.txtVoltageRange.AutoSize = true;
			this.txtVoltageRange.Location = new System.Drawing.Point(40, 75);
			this.txtVoltageRange.Name = "txtVoltageRange";
			this.txtVoltageRange.Size = new System.Drawing.Size(53, 12);
			this.txtVoltageRange.TabIndex = 0;
			this.txtVoltageRange.Text = "电压量程";
			// 
			// gpbLanguage
			// 
			this.gpbLanguage.Controls.Add(this.rdbSetLangEnglish);
			this.gpbLanguage.Controls.Add(this.rdbSetLangChinese);
			this.gpbLanguage.Controls.Add(this.txtLanguageNote);
			this.gpbLanguage.Location = new System.Drawing.Point(125, -8);
			this.gpbLanguage.Name = "gpbLanguage";
			this.gpbLanguage.Size = new System.Drawing.Size(452, 344);
			this.gpbLanguage.TabIndex = 8;
			this.gpbLanguage.TabStop = false;
			this.gpbLanguage.Visible = false;
			// 
			// rdbSetLangEnglish
			// 
			this.rdbSetLangEnglish.AutoSize = true;
			this.rdbSetLangEnglish.Location = new System.Drawing.Point(45, 121);
			this.rdbSetLangEnglish.Name = "rdbSetLangEnglish";
			this.rdbSetLangEnglish.Size = new System.Drawing.Size(65, 16);
			this.rdbSetLangEnglish.TabIndex = 4;
			this.rdbSetLangEnglish.TabStop = true;
			this.rdbSetLangEnglish.Text = "English";
			this.rdbSetLangEnglish.UseVisualStyleBackColor = true;
			// 
			// rdbSetLangChinese
			// 
			this.rdbSetLangChinese.AutoSize = true;
			this.rdbSetLangChinese.Location = new System.Drawing.Point(45, 75);
			this.rdbSetLangChinese.Name = "rdbSetLangChinese";
			this.rdbSetLangChinese.Size = new System.Drawing.Size(47, 16);
			this.rdbSetLangChinese.TabIndex = 3;
			this.rdbSetLangChinese.TabStop = true;
			this.rdbSetLangChinese.Text = "中文";
			this.rdbSetLangChinese.UseVisualStyleBackColor = true;
			// 
			// txtLanguageNote
			// 
			this.txtLanguageNote.AutoSize = true;
			this.txtLanguageNote.Location = new System.Drawing.Point(30, 35);
			this.txtLanguageNote.Name = "txtLanguageNote";
			this.txtLanguageNote.Size = new System.Drawing.Size(173, 12);
			this.txtLanguageNote.TabIndex = 0;
			this.txtLanguageNote.Text = "加载语言可能需要花费一点时间";
			// 
			// gpbSettingSpiltLine
			// 
			this.gpbSettingSpiltLine.Location = new System.Drawing.Point(1, 326);
			this.gpbSettingSpiltLine.Name = "gpbSettingSpiltLine";
			this.gpbSettingSpiltLine.Size = new System.Drawing.Size(572, 10);
			this.gpbSettingSpiltLine.TabIndex = 9;
			this.gpbSettingSpiltLine.TabStop = false;
			// 
			// btnSettingOK
			// 
			this.btnSettingOK.Location = new System.Drawing.Point(239, 344);
			this.btnSettingOK.Name = "btnSettingOK";
			this.btnSettingOK.Size = new System.Drawing.Size(75, 23);
			this.btnSettingOK.TabIndex = 10;
			this.btnSettingOK.Text = "确定";
			this.btnSettingOK.UseVisualStyleBackColor = true;
			this.btnSettingOK.Click += new System.EventHandler(this.btnSettingOK_Click);
			// 
			// btnSettingCancel
			// 
			this.btnSettingCancel.Location = new System.Drawing.Point(398, 344);
			this.btnSettingCancel.Name = "btnSettingCancel";
			this.btnSettingCancel.Size = new System.Drawing.Size(75, 23);
			this.btnSettingCancel.TabIndex = 11;
			this.btnSettingCancel.Text = "取消";
			this.btnSettingCancel.UseVisualStyleBackColor = true;
			this.btnSettingCancel.Click += new System.EventHandler(this.btnSettingCancel_Click);
			// 
			// txtPrtParam
			// 
			this.txtPrtParam.AutoSize = true;
			this.txtPrtParam.Location = new System.Drawing.Point(37, 311);
			this.txtPrtParam.Name = "txtPrtParam";
			this.txtPrtParam.Size = new System.Drawing.Size(53, 12);
			this.txtPrtParam.TabIndex = 13;
			this.txtPrtParam.Text = "参数设置";
			// 
			// btnPrtParam
			// 
			this.btnPrtParam.BackgroundImage = global::PridaLix.Properties.Resources.ParamSet;
			this.btnPrtParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnPrtParam.FlatAppearance.BorderSize = 0;
			this.btnPrtParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrtParam.Location = new System.Drawing.Point(42, 255);
			this.btnPrtParam.Name = "btnPrtParam";
			this.btnPrtParam.Size = new System.Drawing.Size(42, 42);
			this.btnPrtParam.TabIndex = 12;
			this.btnPrtParam.UseVisualStyleBackColor = true;
			this.btnPrtParam.Click += new System.EventHandler(this.btnPrtParam_Click);
			// 
			// btnLanguage
			// 
			this.btnLanguage.BackgroundImage = global::PridaLix.Properties.Resources.Language;
			this.btnLanguage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnLanguage.FlatAppearance.BorderSize = 0;
			this.btnLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnLanguage.Location = new System.Drawing.Point(43, 176);
			this.btnLanguage.Name = "btnLanguage";
			this.btnLanguage.Size = new System.Drawing.Size(42, 42);
			this.btnLanguage.TabIndex = 2;
			this.btnLanguage.UseVisualStyleBackColor = true;
			this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
			// 
			// btnRangeSettings
			// 
			this.btnRangeSettings.BackgroundImage = global::PridaLix.Properties.Resources.RangeSet;
			this.btnRangeSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnRangeSettings.FlatAppearance.BorderSize = 0;
			this.btnRangeSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRangeSettings.Location = new System.Drawing.Point(42, 95);
			this.btnRangeSettings.Name = "btnRangeSettings";
			this.btnRangeSettings.Size = new System.Drawing.Size(42, 42);
			this.btnRangeSettings.TabIndex = 1;
			this.btnRangeSettings.UseVisualStyleBackColor = true;
			this.btnRangeSettings.Click += new System.EventHandler(this.btnRangeSettings_Click);
			// 
			// btnEquipType
			// 
			this.btnEquipType.BackgroundImage = global::PridaLix.Properties.Resources.equipType;
			this.btnEquipType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnEquipType.FlatAppearance.BorderSize = 0;
			this.btnEquipType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnEquipType.Location = new System.Drawing.Point(42, 14);
			this.btnEquipType.Name = "btnEquipType";
			this.btnEquipType.Size = new System.Drawing.Size(42, 42);
			this.btnEquipType.TabIndex = 0;
			this.btnEquipType.UseVisualStyleBackColor = true;
			this.btnEquipType.Click += new System.EventHandler(this.btnEquipType_Click);
			// 
			// winSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(582, 377);
			this.Controls.Add(this.txtPrtParam);
			this.Controls.Add(this.btnPrtParam);
			this.Controls.Add(this.btnSettingCancel);
			this.Controls.Add(this.btnSettingOK);
			this.Controls.Add(this.gpbSettingSpiltLine);
			this.Controls.Add(this.txtLanguage);
			this.Controls.Add(this.txtRangeSettings);
			this.Controls.Add(this.txtEquipType);
			this.Controls.Add(this.btnLanguage);
			this.Controls.Add(this.btnRangeSettings);
			this.Controls.Add(this.btnEquipType);
			this.Controls.Add(this.gpbParam);
			this.Controls.Add(this.gpbEquipType);
			this.Controls.Add(this.gpbRangeSetting);
			this.Controls.Add(this.gpbLanguage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "winSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "设置";
			this.Load += new System.EventHandler(this.winSettings_Load);
			this.gpbEquipType.ResumeLayout(false);
			this.gpbEquipType.PerformLayout();
			this.gpbParam.ResumeLayout(false);
			this.gpbParam.PerformLayout();
			this.gpbRangeSetting.ResumeLayout(false);
			this.gpbRangeSetting.PerformLayout();
			this.gpbLanguage.ResumeLayout(false);
			this.gpbLanguage.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
