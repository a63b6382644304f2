namespace PridaLix
{
    //SMBus 设定的操作 (SetSMBSt.btReadWrite)
    public enum EnumSMBFlag : byte
    {
        Invalid = 0,
        Read = 1,
        Write = 2,
        WriteWord = 3   // 写后回读校验
    }
}
