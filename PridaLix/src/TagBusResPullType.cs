/*
 * Byte-sized pull-up codes; 0xFF stands apart from the contiguous values 0–3.
 */
namespace PridaLix
{
    //总线上拉电阻，顺序同标量文件对话框的下拉项；未选为无效
    public enum TagBusResPullType : byte
    {
        ePull_1_5k = 0,
        ePull_2_2k = 1,
        ePull_3_0k = 2,
        ePullOpen = 3,
        ePullInvalid = 0xFF
    }
}
