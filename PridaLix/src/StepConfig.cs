namespace PridaLix
{
    /// <summary>
    /// The step configuration file that BuildTestData holds (file_StepConfig).
    /// </summary>
    public class StepConfig
    {
    }
}
