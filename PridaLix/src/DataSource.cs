namespace PridaLix
{
    /// <summary>
    /// Source of a record data entry (RecordDataSt.btDataSrc): 2 a bus (DBC) message signal.
    /// </summary>
    public enum DataSource : byte
    {
        eDataDBC = 2,
    }
}
