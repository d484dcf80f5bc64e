/// <summary>
/// The background music tracks.
/// </summary>
public enum BGMusicIndex
{
        PrologueScreen
}
