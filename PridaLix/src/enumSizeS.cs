namespace PridaLix
{
    /// <summary>
    /// Buffer sizes.
    /// </summary>
    public enum enumSizeS
    {
        SIZE256 = 256,
    }
}
