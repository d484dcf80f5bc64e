/// <summary>
/// Plays one queued presentation event of a SilentBehaviour.
/// </summary>
public delegate void SilentEventDelegate(SilenctEventParam eventParam);
