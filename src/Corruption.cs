/// <summary>
/// Adds six stacks of a ShadowErodingEffect to the effect target on cast, reusing one already
/// attached, and on cycle destroys the first enchantment without Resilience on the target's ground.
/// The AI estimates mirror both paths: cast value is the eroding gain converted at the caster's
/// mana-life rate, and cycle value counts only when GetAEnchantment finds a card.
/// </summary>
public class Corruption : Sorcery
{
    public Corruption()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        // Six matches the stacks added in CastImpl.
        float erodingValue = aiP.GetErodingGainValue(6, watcher.m_assumeEndTargetRound);
        erodingValue = aiP.ManaLifeTransfer(erodingValue, watcher.m_manaLifeTransferRate);

        gainValue += erodingValue;

        return Macro.OK_RESULT;
    }

    public override int OnCycleCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Card card = GetAEnchantment();
        if(card != null)
        {
            gainValue += AI_Parameter.GetInstance().GetBasicCastSpend(card.GetProperty());
        }

        return Macro.OK_RESULT;
    }
    
    protected override void CastImpl()
    {
        Caster caster = GetTarget(TargetType.TT_Effect) as Caster;
        ShadowErodingEffect erodingEffect = caster.GetAttachment<ShadowErodingEffect>();

        // A caster keeps one eroding effect, and later casts stack onto it.
        if(erodingEffect == null)
        {
            erodingEffect = new ShadowErodingEffect(this);
            caster.AttachObject(erodingEffect);
        }
        
        erodingEffect.AddStack(6);
        
        base.CastImpl();
    }

    protected override void CycleImpl()
    {
        Card card = GetAEnchantment();
        if(card != null)
        {
            card.DestroyDirectly(this);
        }

        base.CycleImpl();
    }
    
    Card GetAEnchantment()
    {
        // Returns the first match in ground order, or null when the target's ground holds no
        // enchantment lacking Resilience.
        foreach (Card card in GetTarget().m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Enchantment)
            {
                if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
                    return card;
            }
        }

        return null;
    }
}
