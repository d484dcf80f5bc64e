/// <summary>
/// The set-up of the battle to play next: the stage, and the seed its random draws start from;
/// the ally chosen on the stage screen (a friend's when m_allyFriend is set) and the arena rival
/// of a revenge, when there are.
/// </summary>
public class GameData
{
        public int m_stageID;
        public int m_seed;
        public CharacterData m_ally;
        public bool m_allyFriend;
        public CharacterPackData m_opponent;
}
