namespace PridaLix
{
    /// <summary>
    /// Export target of a record data entry (RecordDataSt.btToExport): 0 not exported.
    /// </summary>
    public enum ShelfType : byte
    {
        eShelf_NA = 0,
    }
}
