namespace PridaLix
{
    /// <summary>
    /// What a reset-step action (RestAction.btAction) does to the notes before it.
    /// </summary>
    public enum EnumWindowAction : byte
    {
        eUpdatePrecedingNotes = 1,
        eDeletePrecedingNotes = 2,
    }
}
