/// <summary>
/// Which server the game talks to. This build has only the in-process virtual server.
/// </summary>
public enum ServerType
{
        ST_VIRTUAL
}
