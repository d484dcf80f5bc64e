using System.Collections.Generic;

/// <summary>
/// Changes a value of the objects it targets, and of the cards and casters below a target in the
/// battle tree, for the types in its mask. It applies only while its owner is available: a sealed
/// card's modifiers stop working without being removed. A disposed modifier can be targeted again.
/// </summary>
public abstract class Modifier : BattleObject
{
    public ModifierType m_modifierTypeMask;
    public ModifierCheck m_checkDelegate = null;
    protected BattleObject m_owner;
    protected List<BattleObject> m_targets = new List<BattleObject>();
    // Guards the availability check against modifiers that seal each other's owners.
    private bool m_checking = false;

    public Modifier(ModifierType type, BattleObject owner)
    {
        m_modifierTypeMask = type;
        m_owner = owner;
    }

    public BattleObject GetOwner()
    {
        return m_owner;
    }

    public override BattleHandler GetHandler()
    {
        if (m_owner != null && m_owner.GetHandler() != null)
        {
            return m_owner.GetHandler();
        }
        return (m_targets.Count > 0) ? m_targets[0].GetHandler() : null;
    }

    public override Caster GetCaster()
    {
        return (m_owner != null) ? m_owner.GetCaster() : null;
    }

    public void SetTarget(BattleObject target)
    {
        if (target == null || m_targets.Contains(target))
        {
            return;
        }
        m_targets.Add(target);
        target._Attach(this);
        target.InvalidateUIStatus();
    }

    public void DetachFromTarget(BattleObject target)
    {
        if (!m_targets.Remove(target))
        {
            return;
        }
        target._Detach(this);
        target.InvalidateUIStatus();
    }

    public override void Dispose()
    {
        foreach (BattleObject target in new List<BattleObject>(m_targets))
        {
            DetachFromTarget(target);
        }
    }

    public void InvalidateTargetsStatus()
    {
        foreach (BattleObject target in m_targets)
        {
            target.InvalidateUIStatus();
        }
    }

    /// <summary>
    /// Active while the owner (a card, or the card an effect hangs on) is available.
    /// </summary>
    public bool IsActive()
    {
        if (m_checking)
        {
            return false;
        }
        m_checking = true;
        bool active = true;
        Card card = m_owner as Card;
        Effect effect = m_owner as Effect;
        if (card != null)
        {
            active = card.IsAvailable();
        }
        else if (effect != null)
        {
            active = effect.IsActive();
        }
        m_checking = false;
        return active;
    }

    /// <summary>
    /// Does this modifier change the given type of the given object?
    /// </summary>
    public bool AppliesTo(BattleObject target, ModifierType type)
    {
        if ((m_modifierTypeMask & type) == ModifierType.MT_None)
        {
            return false;
        }
        if (m_checkDelegate != null && !m_checkDelegate(target, type))
        {
            return false;
        }
        return IsActive();
    }

    public virtual bool IsMultiplying()
    {
        return false;
    }

    public virtual float Modify(float value)
    {
        return value;
    }

    public virtual int ModifyInt(int value)
    {
        return Utils.RoundToInt(Modify(value));
    }
}
