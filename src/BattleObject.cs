using System.Collections.Generic;

/// <summary>
/// A node of the battle tree (Battle, Team, Caster, Place, Card) or an object attached to a node
/// (Effect, Modifier). Attachments are kept on the node they are attached to, and the node hears of
/// them through OnAttachToThis and OnDetachFromThis.
/// </summary>
public class BattleObject
{
    protected BattleHandler m_handler = null;
    // The node above this one in the tree, null for the battle and for attachments.
    public BattleObject m_parent { get; protected set; }
    protected List<BattleObject> m_attachments = new List<BattleObject>();

    public virtual BattleHandler GetHandler()
    {
        if (m_handler != null)
        {
            return m_handler;
        }
        return (m_parent != null) ? m_parent.GetHandler() : null;
    }

    public virtual Caster GetCaster()
    {
        return (m_parent != null) ? m_parent.GetCaster() : null;
    }

    /// <summary>
    /// The nodes directly below this one.
    /// </summary>
    public virtual IEnumerable<BattleObject> GetChildren()
    {
        yield break;
    }

    public void GetDescendantOfType<T>(ref List<T> result) where T : BattleObject
    {
        if (result == null)
        {
            result = new List<T>();
        }
        foreach (BattleObject child in new List<BattleObject>(GetChildren()))
        {
            if (child is T)
            {
                result.Add((T)child);
            }
            child.GetDescendantOfType<T>(ref result);
        }
    }

    /// <summary>
    /// True when this object is node or lies below it in the tree.
    /// </summary>
    public bool IsUnder(BattleObject node)
    {
        for (BattleObject o = this; o != null; o = o.m_parent)
        {
            if (o == node)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Attaches an effect or a modifier to this object, as its own SetTarget does.
    /// </summary>
    public void AttachObject(BattleObject attachedObject)
    {
        if (attachedObject is Effect)
        {
            ((Effect)attachedObject).SetTarget(this);
        }
        else if (attachedObject is Modifier)
        {
            ((Modifier)attachedObject).SetTarget(this);
        }
    }

    public T GetAttachment<T>() where T : BattleObject
    {
        foreach (BattleObject attached in m_attachments)
        {
            if (attached is T)
            {
                return (T)attached;
            }
        }
        return null;
    }

    public List<T> GetAttachments<T>() where T : BattleObject
    {
        List<T> result = new List<T>();
        foreach (BattleObject attached in m_attachments)
        {
            if (attached is T)
            {
                result.Add((T)attached);
            }
        }
        return result;
    }

    /// <summary>
    /// Called by Effect and Modifier when they take this object as a target.
    /// </summary>
    public void _Attach(BattleObject attachedObject)
    {
        if (m_attachments.Contains(attachedObject))
        {
            return;
        }
        m_attachments.Add(attachedObject);
        OnAttachToThis(attachedObject);

        BattleHandler handler = GetHandler();
        if (handler != null)
        {
            handler.TriggerEvent(BattleEventType.BE_Object_OnAttached, this, new BattleEventDesc_AttachObject(attachedObject));
        }
    }

    public void _Detach(BattleObject attachedObject)
    {
        if (!m_attachments.Remove(attachedObject))
        {
            return;
        }
        OnDetachFromThis(attachedObject);

        BattleHandler handler = GetHandler();
        if (handler != null)
        {
            handler.TriggerEvent(BattleEventType.BE_Object_OnDetached, this, new BattleEventDesc_AttachObject(attachedObject));
        }
    }

    protected virtual void OnAttachToThis(BattleObject attachedObject)
    {
    }

    protected virtual void OnDetachFromThis(BattleObject detachedObject)
    {
    }

    /// <summary>
    /// Called once when the object enters the battle.
    /// </summary>
    protected virtual void OnBorn()
    {
    }

    /// <summary>
    /// Called once when the object leaves the battle for good.
    /// </summary>
    protected virtual void OnTerminate()
    {
    }

    /// <summary>
    /// Called after the controlling caster changed; GetCaster already returns the new one.
    /// </summary>
    protected virtual void OnChangeCaster()
    {
    }

    public void _Born()
    {
        OnBorn();
    }

    public void _Terminate()
    {
        OnTerminate();
    }

    public void _ChangeCaster()
    {
        OnChangeCaster();
    }

    public virtual void Dispose()
    {
    }

    /// <summary>
    /// Redraws what the UI shows of this object.
    /// </summary>
    public virtual void InvalidateUIStatus()
    {
        BattleHandler handler = GetHandler();
        if (handler != null)
        {
            handler.InvalidateUI(this);
        }
    }

    /// <summary>
    /// Changes the life of this object through the life pipeline; only casters and cards have life.
    /// </summary>
    public virtual Response ModLifeBy(BattleObject modder, float amount, NumericType type)
    {
        return Response.R_UNAVAILABLE;
    }

    /// <summary>
    /// Applies the modifiers of the given type that reach this object (attached to it or to a node
    /// above it) to a value.
    /// </summary>
    public float CalcModified(ModifierType type, float value)
    {
        List<Modifier> modifiers = CollectModifiers(type);
        // Multiplying modifiers go first, then the adding ones.
        foreach (Modifier modifier in modifiers)
        {
            if (modifier.IsMultiplying())
            {
                value = modifier.Modify(value);
            }
        }
        foreach (Modifier modifier in modifiers)
        {
            if (!modifier.IsMultiplying())
            {
                value = modifier.Modify(value);
            }
        }
        return value;
    }

    public int CalcModifiedInt(ModifierType type, int value)
    {
        foreach (Modifier modifier in CollectModifiers(type))
        {
            value = modifier.ModifyInt(value);
        }
        return value;
    }

    /// <summary>
    /// A flag query: any applying flag modifier that differs from the default decides.
    /// </summary>
    public bool CalcFlag(ModifierType type, bool defaultValue)
    {
        foreach (Modifier modifier in CollectModifiers(type))
        {
            Modifier_Flag flag = modifier as Modifier_Flag;
            if (flag != null && flag.Flag != defaultValue)
            {
                return flag.Flag;
            }
        }
        return defaultValue;
    }

    public List<Modifier> CollectModifiers(ModifierType type)
    {
        List<Modifier> result = new List<Modifier>();
        for (BattleObject o = this; o != null; o = o.m_parent)
        {
            foreach (BattleObject attached in o.m_attachments)
            {
                Modifier modifier = attached as Modifier;
                if (modifier != null && modifier.AppliesTo(this, type))
                {
                    result.Add(modifier);
                }
            }
        }
        return result;
    }
}
