namespace PridaLix
{
    //赋值执行代码：dwDstVarID = dwSrcVar1ID [dwOptID dwSrcVar2ID]
    public class AssignDemo
    {
        public uint dwDstVarID;     //目的变量ID
        public uint dwSrcVar1ID;    //源变量1 ID
        public uint dwOptID;        //操作符ID（双目赋值时）
        public uint dwSrcVar2ID;    //源变量2 ID（双目赋值时）

        public AssignDemo()
        {
            dwDstVarID = 0;
            dwSrcVar1ID = 0;
            dwOptID = 0;
            dwSrcVar2ID = 0;
        }
    }
}
