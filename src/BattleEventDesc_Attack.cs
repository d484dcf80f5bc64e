using System.Collections.Generic;

/// <summary>
/// An attack of a card on its targets.
/// </summary>
public class BattleEventDesc_Attack : BattleEventDesc
{
    public List<BattleObject> m_targets;

    public BattleEventDesc_Attack(List<BattleObject> targets)
    {
        m_targets = targets;
    }
}
