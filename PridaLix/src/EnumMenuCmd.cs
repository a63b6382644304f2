namespace PridaLix
{
    //标量文件界面的保存方式 (winFormManageDBC.SaveDBCFile 的 btAction)
    public enum EnumMenuCmd : byte
    {
        eMenuCmd_SaveDbc = 1,       // 存到给定的路径
        eMenuCmd_SaveDbcAs = 2      // 另存为，选择路径
    }
}
