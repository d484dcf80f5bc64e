namespace BraveVan
{
    /// <summary>
    /// The kinds of step in a story dialog's tree (NTree).
    /// </summary>
    public enum DialogStep
    {
        Root,
        Conversation,
        ConversationAndWaiting,
        Options,
        BeginBattle,
        WaitForEnd,
        GiveBack,
        Custom,
    }
}
