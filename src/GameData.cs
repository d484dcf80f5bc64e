/// <summary>
/// The set-up of the battle to play next: the stage, and the seed its random draws start from.
/// </summary>
public class GameData
{
        public int m_stageID;
        public int m_seed;
}
