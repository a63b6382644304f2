/*
 * Builds the built-in Chinese language table that the class's lookups fall back on.
 * InitStrToEnumMap records every EnumLangID under its name, and LoadLangDefault walks that name
 * map to fill a MapLangInfo with a text for each ID, then files it under eLang_Ch in m_mapLang.
 * InitStrToEnumMap must run before LoadLangDefault, because the default table only gets entries
 * for names already in m_StrToEnumLang. The current language and the language-pack path are static
 * and shared, while the XML path is kept per instance.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;

namespace PridaLix
{
	public partial class multLangMng
	{
		/// <summary>
		/// Static, so one language setting is shared by every instance.
		/// </summary>
		private static multLangMng.EnumLangType m_eLang;

		/// <summary>
		/// Per-instance path, set and read outside the code here.
		/// </summary>
		private string m_strXMLPath;

		/// <summary>
		/// Static, unlike the XML path, which each instance holds separately.
		/// </summary>
		private static string m_strLangPath;

		/// <summary>
		/// Maps each EnumLangID name to its ID, the names a language pack's entries carry.
		/// </summary>
		private static void InitStrToEnumMap()
		{
			// Enum.GetValues yields each defined member, so every ID gets a key, and a new enum
			// member is picked up without editing this method. Its name comes from ToString, so
			// EnumLangID.BuildTest_Val is stored under the key "BuildTest_Val".
			foreach (EnumLangID eLangID in System.Enum.GetValues(typeof(EnumLangID)))
			{
				// Assigning through the indexer overwrites an existing key instead of throwing as
				// Add would, so calling this method a second time just rewrites the same pairs.
				multLangMng.m_StrToEnumLang[eLangID.ToString()] = eLangID;
			}
		}

		/// <summary>
		/// The Chinese texts the forms' designers give the controls that switch to these IDs.
		/// </summary>
		private static readonly Dictionary<EnumLangID, string> m_mapLangDefaultCh = new Dictionary<EnumLangID, string>
		{
			{ EnumLangID.SysCnfg_Curr_Cofm, "确定" },
			{ EnumLangID.SysCnfg_Curr_Cancle, "取消" },
			{ EnumLangID.Include_PrmtPos_DevType, "设备类型" },
			{ EnumLangID.Include_eUnit_RateStatic, "静态" },
			{ EnumLangID.Include_eUnit_RateDynamic, "动态" },
			{ EnumLangID.Include_Log_SET_PROTECTATL, "保护参数选择" },
			{ EnumLangID.Include_StepDF_Time, "时间" },
			{ EnumLangID.Include_StepDF_RestTimeS, "搁置时间" },
			{ EnumLangID.Include_StepDF_Pro, "参数设置" },
			{ EnumLangID.Include_StepDF_NoWarning, "忽略警告" },
			{ EnumLangID.BuildTest_NomalOK, "确定" },
			{ EnumLangID.BuildTest_Cancel, "取消" },
			{ EnumLangID.BuildTest_StepCheckRuselt, "工步检查结果" },
			{ EnumLangID.BuildTest_NDAFilePath, "NDA导出路径" },
			{ EnumLangID.BuildTest_UploadServer, "生成数据" },
			{ EnumLangID.BuildTest_Protect, "保护/记录条件" },
			{ EnumLangID.BuildTest_StepPrmt, "工步参数" },
			{ EnumLangID.BuildTest_Val, "值" },
			{ EnumLangID.BuildTest_OpeSym, "操作符" },
			{ EnumLangID.BuildTest_DelayTime, "延时" },
			{ EnumLangID.BuildTest_Jump, "动作" },
			{ EnumLangID.BuildTest_OutPutParam, "输出参数" },
			{ EnumLangID.BuildTest_Menu_Copy, "复制(C)" },
			{ EnumLangID.BuildTest_Menu_Paste, "粘贴(V)" },
			{ EnumLangID.BuildTest_Menu_Sel, "选中(S)" },
			{ EnumLangID.BuildTest_Menu_UnSel, "反选(U)" },
			{ EnumLangID.BuildTest_Menu_DeleteData, "删除(D)" },
			{ EnumLangID.BuildTest_Menu_SelAll, "全选" },
			{ EnumLangID.BuildTest_Menu_UnSelAll, "全不选" },
			{ EnumLangID.BuildTest_Set_EquTypeChose, "设备类型选择" },
			{ EnumLangID.BuildTest_Set_SMBUSType, "总线设备" },
			{ EnumLangID.BuildTest_Set_CommType, "常规设备" },
			{ EnumLangID.BuildTest_Set_Range, "量程设置" },
			{ EnumLangID.BuildTest_Set_VoltRange, "电压量程" },
			{ EnumLangID.BuildTest_Set_CurrRange, "电流量程" },
			{ EnumLangID.BuildTest_Set_Lang, "语言设置" },
			{ EnumLangID.BuildTest_Set_LangNote, "加载语言可能需要花费一点时间" },
			{ EnumLangID.BuildTest_Set_LangCn, "中文" },
			{ EnumLangID.BuildTest_VoltSeg, "按电压分段" },
			{ EnumLangID.BuildTest_CapSeg, "按容量分段" },
			{ EnumLangID.BuildTest_VoltDChgDrop, "放电电压下降" },
			{ EnumLangID.BuildTest_VoltFluc, "电压波动" },
			{ EnumLangID.BuildTest_VoltFlucDevi, "电压波动偏差" },
			{ EnumLangID.BuildTest_ChgVolt, "充电电压" },
			{ EnumLangID.BuildTest_ChgTime, "充电时间" },
			{ EnumLangID.BuildTest_DlgVoltUpper, "电压上限" },
			{ EnumLangID.BuildTest_DlgVoltLower, "电压下限" },
			{ EnumLangID.BuildTest_InspectPro, "超差保护" },
			{ EnumLangID.BuildTest_CurrPro, "电流超差保护" },
			{ EnumLangID.BuildTest_AbsSet, "绝对值设置" },
			{ EnumLangID.BuildTest_PerSet, "百分比设置" },
			{ EnumLangID.BuildTest_VoltOutNum, "电压下降异常点个数" },
			{ EnumLangID.BuildTest_VoltBeat, "电压跳动" },
			{ EnumLangID.BuildTest_VoltBeatDiff, "电压跳动差值" },
			{ EnumLangID.BuildTest_Invld, "(注: 若起始工步为搁置时,此参数无效!)" },
			{ EnumLangID.BuildTest_VoltPro, "电压超差保护" },
			{ EnumLangID.BuildTest_CurrFluc, "电流波动" },
			{ EnumLangID.BuildTest_CurrFlucDevi, "电流波动偏差" },
			{ EnumLangID.BuildTest_FileName, "文件名称" },
			{ EnumLangID.BuildTest_BtyNum, "电池批号" },
			{ EnumLangID.BuildTest_DescFile, "测试名称" },
			{ EnumLangID.BuildTest_CurrRatio, "标称容量" },
			{ EnumLangID.BuildTest_BtyModel, "电池型号" },
			{ EnumLangID.BuildTest_Barcode, "电池条码" },
			{ EnumLangID.BuildTest_MaxChgVolt, "限制电压" },
			{ EnumLangID.BuildTest_TabMainPage, "主工步行" },
			{ EnumLangID.BuildTest_TabConstomVarPage, "自定义变量" },
			{ EnumLangID.BuildTest_TabDBCFilePage, "编辑DBC协议" },
			{ EnumLangID.BuildTest_TabRTDataPage, "数据显示" },
			{ EnumLangID.BuildTest_TabRecordDataPage, "数据记录" },
			{ EnumLangID.BuildTest_TabRecordDetailPage, "详细记录" },
			{ EnumLangID.BuildTest_gpbCurrStep, "当前工步：n xx工步" },
			{ EnumLangID.BuildTest_ProtectMainChlStopCond, "保护条件" },
			{ EnumLangID.BuildTest_PrtVoltUper, "电压上限" },
			{ EnumLangID.BuildTest_PrtVoltLower, "电压下限" },
			{ EnumLangID.BuildTest_PrtCurrUper, "电流上限" },
			{ EnumLangID.BuildTest_PrtCurrLower, "电流下限" },
			{ EnumLangID.BuildTest_PrtCapUper, "容量上限" },
			{ EnumLangID.BuildTest_PrtEngUper, "能量上限" },
			{ EnumLangID.BuildTest_PrtTemptureUpper, "温度上限" },
			{ EnumLangID.BuildTest_PrtTemptureLower, "温度下限" },
			{ EnumLangID.BuildTest_PrtVoltDiff, "电压超差" },
			{ EnumLangID.BuildTest_PrtCurrDiff, "电流超差" },
			{ EnumLangID.BuildTest_gpbRecordPrm, "记录条件" },
			{ EnumLangID.BuildTest_RecordTime, "采样时间" },
			{ EnumLangID.BuildTest_RecordVolt, "采样电压" },
			{ EnumLangID.BuildTest_RecordCurr, "采样电流" },
			{ EnumLangID.BuildTest_CopyPrtParamToAll, "应用于所有工步" },
			{ EnumLangID.BuildTest_gpbTempSet, "温度控制" },
			{ EnumLangID.BuildTest_WorkTempture, "温度" },
			{ EnumLangID.BuildTest_Settlingtime, "稳定时间" },
			{ EnumLangID.BuildTest_TimeOut, "超时时间" },
			{ EnumLangID.BuildTest_WorkHumidity, "湿度" },
			{ EnumLangID.BuildTest_HumidityUp, "湿度上限" },
			{ EnumLangID.BuildTest_HumidityDown, "湿度下限" },
			{ EnumLangID.BuildTest_PrtSingleVoltUpper, "单体电压上限" },
			{ EnumLangID.BuildTest_PrtSingleVoltLower, "单体电压下限" },
			{ EnumLangID.BuildTest_PrtOpenVoltUper, "开路电压上限" },
			{ EnumLangID.BuildTest_PrtOpenVoltLower, "开路电压下限" },
			{ EnumLangID.BuildTest_PrtVoltInspect, "电压回检偏差" },
			{ EnumLangID.BuildTest_Root, "根目录" },
			{ EnumLangID.BuildTest_ProjectName, "项目名称" },
			{ EnumLangID.BuildTest_Create, "创建" },
			{ EnumLangID.BuildTest_Delete, "删除" },
			{ EnumLangID.BuildTest_Copy, "复制" },
			{ EnumLangID.BuildTest_Modify, "修改" },
			{ EnumLangID.BuildTest_NG_Parameter, "NG参数" },
			{ EnumLangID.BuildTest_DBCFilePath, "源DBC文件路径" },
			{ EnumLangID.BuildTest_PulseMode, "脉冲模式" },
			{ EnumLangID.BuildTest_CycleNum, "周期个数" },
			{ EnumLangID.BuildTest_PulseTime, "脉冲时间" },
			{ EnumLangID.BuildTest_CyceRec, "周期记录间隔" },
			{ EnumLangID.BuildTest_Preview, "预览" },
			{ EnumLangID.BuildTest_PreviewNum, "预览条数" },
			{ EnumLangID.BuildTest_PulseNotice, "注: 仅<脉段1>电流值符号可更改(\"+\"脉冲充电,\"-\"脉冲放电)" },
			{ EnumLangID.BuildTest_Insert, "插入(I)" },
			{ EnumLangID.BuildTest_CVVoltUpper, "电压上限" },
			{ EnumLangID.BuildTest_CVVoltLower, "电压下限" },
			{ EnumLangID.BuildTest_CVCycles, "循环次数" },
			{ EnumLangID.BuildTest_CVInitialDirection, "初始方向" },
			{ EnumLangID.BuildTest_CVInitialSpeed, "初始速度" },
			{ EnumLangID.BuildTest_CVDistance, "步长" },
			{ EnumLangID.BuildTest_CVMenuAutoFill, "自动填充" },
			{ EnumLangID.BuildTest_CVGroupCnt, "组数" },
			{ EnumLangID.BuildTest_ConstomFunUpdate, "保存自定义函数" },
			{ EnumLangID.BuildTest_DBCProsBusType, "通讯方式" },
			{ EnumLangID.BuildTest_DBCProsInterval, "延时" },
			{ EnumLangID.BuildTest_DBCProsPort, "端口" },
			{ EnumLangID.BuildTest_DBCProsFlexibleRate, "高速波特率" },
			{ EnumLangID.BuildTest_DBCProsNominalRate, "数据波特率" },
			{ EnumLangID.BuildTest_DBCProsPortVolt, "端口电压" },
			{ EnumLangID.BuildTest_DBCProsPullRes, "上拉电阻" },
			{ EnumLangID.BuildTest_DBCProsCRCFlag, "校验方式" },
			{ EnumLangID.BuildTest_DataModelName, "模板名称:" },
			{ EnumLangID.BuildTest_FixPointSetLocation, "小数点位置:" },
			{ EnumLangID.BuildTest_SetBarcodeMsg, "条码设置" },
			{ EnumLangID.BuildTest_RecordDeDataCreateDefault, "生成默认记录" },
			{ EnumLangID.BuildTest_RecordDeDataImportStepNo, "导入工步号" },
			{ EnumLangID.BuildTest_SimStepFileDir, "文件目录:" },
			{ EnumLangID.BuildTest_SimMode, "工况模式" },
			{ EnumLangID.BuildTest_SimPeriod, "间隔周期" },
			{ EnumLangID.BuildTest_SimCyc, "循环次数" },
			{ EnumLangID.BuildTest_SimKFactor, "倍数" },
			{ EnumLangID.BuildTest_SimOffset, "偏移" },
			{ EnumLangID.BuildTest_SimPoints, "点数" },
			{ EnumLangID.Cali_Hist_Mode, "电流模式" },
			{ EnumLangID.BTSC_ActSubPara, "活性物质" },
			{ EnumLangID.BuildTest_VoltDesc, "电压下降" },
		};

		/// <summary>
		/// The built-in Chinese table, the fallback of every lookup: the designer text where one is
		/// known, else the ID's own name.
		/// </summary>
		private static void LoadLangDefault()
		{
			// The constructor argument is kept as it stands; the object is filled in below and
			// only published to m_mapLang at the end of the method.
			multLangMng.MapLangInfo mapLangInfo = new multLangMng.MapLangInfo(true);
			// The table's display label comes from the same conversion used for the Chinese
			// language type elsewhere, so it matches whatever that method returns for eLang_Ch.
			mapLangInfo.m_LangTypeStr = multLangMng.EnumLangTypeToShowStr(multLangMng.EnumLangType.eLang_Ch);
			// The loop covers exactly the IDs in the name map, not the smaller designer table. If
			// InitStrToEnumMap has not run yet, the map is empty and the resulting Chinese table
			// has no entries at all.
			foreach (KeyValuePair<string, EnumLangID> item in multLangMng.m_StrToEnumLang)
			{
				// Holds either the designer's Chinese text or, as a fallback, the ID's name.
				string strText;
				// The lookup is by ID, so several IDs can share one text. For example,
				// SysCnfg_Curr_Cofm and BuildTest_NomalOK both resolve to "确定" without clashing.
				if (!multLangMng.m_mapLangDefaultCh.TryGetValue(item.Value, out strText))
				{
					// An ID missing from m_mapLangDefaultCh falls back to its own enum name, so a
					// control without a designer text shows its identifier rather than an empty
					// string.
					strText = item.Key;
				}
				// The indexer keeps one text per ID; if the same ID were seen twice, the later
				// text would win.
				mapLangInfo.m_mapLang[item.Value] = strText;
			}
			// Stored only after the table is complete, and it replaces any earlier Chinese entry,
			// so reloading rebuilds it from scratch instead of merging into the old one.
			multLangMng.m_mapLang[multLangMng.EnumLangType.eLang_Ch] = mapLangInfo;
		}
	}
}
