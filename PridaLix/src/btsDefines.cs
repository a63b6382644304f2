namespace PridaLix
{
    /// <summary>
    /// File names and limits the editor reads by name.
    /// </summary>
    public static class btsDefines
    {
        /// <summary>
        /// The language pack beside the exe: a MultiLang/Lang XML, read by multLangMng.LoadLangPack.
        /// </summary>
        public const string eCnst_strBTSLangFileName = "BTSLang.xml";

        /// <summary>
        /// The host client's configuration beside the exe; multLangMng.GetLangTypeFromFile reads
        /// its CnfgBTSClnt/CnfgS language item when the editor runs hosted.
        /// </summary>
        public const string eCnst_strBTSCnfgFileName = "BTSCnfg.xml";

        /// <summary>
        /// Largest repeat count of a pulse step, the same bound as a cycle step's loop count.
        /// </summary>
        public const uint eCnst_MaxLoopCountInStepPulse = (uint)BTSCnst.eCnst_MaxLoopCountInStepCycle;
    }
}
