/// <summary>
/// At each BE_OnBeginTurn registered against its caster, this enchantment takes the first creature
/// card in that caster's hand and applies one of three random, permanent modifiers to it: 100 off
/// its cost, +100 value, or +50 max life together with +20 attack. OnChangeCaster unregisters the
/// handler and registers it again against the new caster. The AI estimate scales the creature share
/// of the deck by actions per round and the life cycle.
/// </summary>
public class ForceOfXuanWu : Enchantment
{
    public ForceOfXuanWu()
    {
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;
        float lifeCycle = ai.GetLifeCycle(this, 3);
        float creatureGain = watcher.GetTypeAmount(CardType.CT_Creature);
        if (creatureGain > 0)
        {
            // Example: 4 creatures in 20 cards, 2 actions per round and lifeCycle 3 give 0.2 * 2 *
            // 3 * 100 = 120 gain. Nothing is added when there are no creatures.
            creatureGain = creatureGain / watcher.m_totalCardAmount * watcher.m_actTimesPR * lifeCycle * 100f;
            gainValue += creatureGain;
        }

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        EventHandler evh = new EventHandler(CheckHandCreature);
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this, evh, GetCaster(), null);
    }

    protected override void EffectOffImpl()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, null);
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();
        // Drops the registration made for the old caster before registering for the new one, so
        // the handler runs only on the current caster's turns.
        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, null);

        EventHandler evh = new EventHandler(CheckHandCreature);
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this, evh, GetCaster(), null);
    }

    private Response CheckHandCreature(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Caster owner = GetCaster();
        Card first = null;

        foreach (Card card in owner.m_hand.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature)
            {
                first = card;
                break;
            }
        }

        // With no creature in hand the turn passes with no change.
        if (first != null)
        {
            // Next(3) yields 0, 1 or 2, so one of the three cases always sets mod.
            int type = GetHandler().m_battleController.GetRNG().Next(3);
            Modifier mod = null;
            switch (type)
            {
                case 0:
                    mod = new Modifier_Sub(ModifierType.MT_Card_CalcCost, null, 100f);
                    break;
                case 1:
                    mod = new Modifier_Add(ModifierType.MT_Card_CalcValue, null, 100f);
                    break;
                case 2:
                    mod = new Modifier_Add(ModifierType.MT_Card_CalcMaxLife, null, 50f);
                    // Case 2 attaches two modifiers. The max-life one is targeted here, after life
                    // is synchronized by 50, and the attack one goes to the shared SetTarget
                    // below.
                    first.SynchronizeLife(50f);
                    mod.SetTarget(first);
                    mod = new Modifier_Add(ModifierType.MT_Card_CalcAttack, null, 20f);
                    break;
            }
            mod.SetTarget(first);
        }
        return Response.R_OK;
    }
}
