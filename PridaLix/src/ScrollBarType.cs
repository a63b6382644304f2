namespace PridaLix
{
    /// <summary>
    /// Scroll bar argument of GetScrollPos (SB_HORZ, SB_VERT).
    /// </summary>
    public enum ScrollBarType
    {
        SbHorz = 0,
        SbVert = 1,
    }
}
