using System.Collections.Generic;

/// <summary>
/// A lasting effect put on one or more targets by a source. EffectOnImpl runs for each target as it
/// is added, EffectOffImpl for each target as it leaves. With a turn limit the effect disposes
/// itself after that many turns of the caster it listens to (its source's caster unless SetTurnPass
/// says otherwise). A disposed effect can be given targets again.
/// </summary>
public abstract class Effect : BattleObject
{
    protected BattleObject m_source;
    // The card whose availability this effect hangs on, if any.
    protected BattleObject m_host;
    public List<BattleObject> m_targets = new List<BattleObject>();

    protected int m_turnLimit = -1;
    protected int m_turnPassed = 0;
    protected BattleEventType m_turnPassEvent = BattleEventType.BE_OnBeginTurn;
    protected BattleObject m_turnPassListenTarget = null;
    private bool m_listening = false;
    // The target whose EffectOnImpl is running; a Dispose from inside it does not turn it off.
    private BattleObject m_turningOn = null;

    public Effect(BattleObject source)
    {
        m_source = source;
    }

    public Effect(BattleObject source, BattleObject parent)
    {
        m_source = source;
        m_host = parent;
    }

    public override BattleHandler GetHandler()
    {
        if (m_source != null && m_source.GetHandler() != null)
        {
            return m_source.GetHandler();
        }
        return (m_targets.Count > 0) ? m_targets[0].GetHandler() : null;
    }

    public override Caster GetCaster()
    {
        return (m_source != null) ? m_source.GetCaster() : null;
    }

    /// <summary>
    /// Active while the card it hangs on (its parent) is available.
    /// </summary>
    public bool IsActive()
    {
        Card card = m_host as Card;
        return card == null || card.IsAvailable();
    }

    /// <summary>
    /// Adds a target.
    /// </summary>
    public void SetTarget(BattleObject target)
    {
        if (target == null || m_targets.Contains(target))
        {
            return;
        }
        m_targets.Add(target);
        target._Attach(this);

        BattleObject previous = m_turningOn;
        m_turningOn = target;
        EffectOnImpl(target);
        m_turningOn = previous;
        target.InvalidateUIStatus();
    }

    public void DetachFromTarget(BattleObject target)
    {
        if (!m_targets.Contains(target))
        {
            return;
        }
        if (target != m_turningOn)
        {
            EffectOffImpl(target);
        }
        m_targets.Remove(target);
        target._Detach(this);
        target.InvalidateUIStatus();
    }

    public void SetTurnLimit(int turns)
    {
        m_turnLimit = turns;
        m_turnPassed = 0;
        if (m_turnPassListenTarget == null)
        {
            m_turnPassListenTarget = GetCaster();
        }
        StartListening();
    }

    public void SetTurnPass(BattleEventType type, BattleObject listenTarget)
    {
        StopListening();
        m_turnPassEvent = type;
        m_turnPassListenTarget = listenTarget;
        StartListening();
    }

    public void ResetTurnPassListenTarget(BattleObject listenTarget)
    {
        StopListening();
        m_turnPassListenTarget = listenTarget;
        StartListening();
    }

    private void StartListening()
    {
        BattleHandler handler = GetHandler();
        if (m_listening || handler == null)
        {
            return;
        }
        m_listening = true;
        handler.RegisterEvent(m_turnPassEvent, this, OnTurnPass, m_turnPassListenTarget);
    }

    private void StopListening()
    {
        BattleHandler handler = GetHandler();
        if (!m_listening || handler == null)
        {
            return;
        }
        m_listening = false;
        handler.UnregisterEvent(m_turnPassEvent, this);
    }

    private Response OnTurnPass(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        TurnPassImpl();
        if (m_turnLimit >= 0)
        {
            ++m_turnPassed;
            if (m_turnPassed >= m_turnLimit)
            {
                Dispose();
            }
            else
            {
                foreach (BattleObject target in m_targets)
                {
                    target.InvalidateUIStatus();
                }
            }
        }
        return Response.R_OK;
    }

    /// <summary>
    /// Turns the effect off for every target and stops counting turns.
    /// </summary>
    public override void Dispose()
    {
        StopListening();
        m_turnLimit = -1;
        m_turnPassed = 0;
        foreach (BattleObject target in new List<BattleObject>(m_targets))
        {
            DetachFromTarget(target);
        }
    }

    protected virtual void EffectOnImpl(BattleObject attachedTarget)
    {
    }

    protected virtual void EffectOffImpl(BattleObject detachedTarget)
    {
    }

    protected virtual void TurnPassImpl()
    {
    }

    /// <summary>
    /// The values put into the placeholders of the effect's description.
    /// </summary>
    public virtual object[] GetInsteadUnits()
    {
        return new object[0];
    }
}
