namespace PridaLix
{
    /// <summary>
    /// The channel record file that BuildTestData holds (channelRecordFile).
    /// </summary>
    public class ChannelRecordFile
    {
    }
}
