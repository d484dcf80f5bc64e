/*
 * Base for cards that build progress toward GetProperty().m_goal and fire once when it is reached.
 * Subclasses register the events that feed ModProgress in RegisterCondition. That runs on
 * activation and again whenever the ritual is reset or falls back below its goal, and it is undone
 * on deactivation or trigger. TriggerRitual sets m_isTriggered before TriggerImpl, and
 * ToPlaceAfterTriggered then moves the card, by default to the pile.
 */
using UnityEngine;

public abstract class Ritual : Card
{
    public float m_progress { get; private set; }
    public bool m_isTriggered { get; private set; }

    public override void Initialize(PropertyField field)
    {
        // Starting progress is read from the property field's attack value.
        m_progress = field.m_attack;
		m_isTriggered = false;

        base.Initialize(field);
    }

    protected virtual void TriggerImpl()
    {

    }

    protected virtual void ToPlaceAfterTriggered()
    {
        PlacePile();
    }

    public virtual void ResetProgress(BattleObject source = null)
    {
        if (!IsAvailable())
        {
            return;
        }

        if (source != null)
        {
            BattleEventDesc_Destroy desc = new BattleEventDesc_Destroy(source);
            GetHandler().TriggerEvent(BattleEventType.BE_Ritual_ResetProgress, this, desc);
        }


        // Conditions were unregistered at trigger, so resetting a triggered ritual restores them.
        if (m_isTriggered)
        {
            RegisterCondition();
        }

        m_progress = 0;
        m_isTriggered = false;

        InvalidateUIStatus();
    }

    public void ModProgress(float progress, BattleObject source)
    {
        if (!IsAvailable())
        {
            return;
        }

        Response response = Response.R_OK;
        BattleEventDesc_ChangeAmount desc = new BattleEventDesc_ChangeAmount(m_progress, progress, source);
        response |= GetHandler().TriggerEvent(BattleEventType.BE_Ritual_PreModProgress, this, desc);

        float origProgress = m_progress;

        if (Macro.IsResponseOK(response))
        {
            m_progress += progress;
            // Example: goal 200 and progress 180 plus 50 gives 230, clamped to 200.
            m_progress = Mathf.Clamp(m_progress, 0, GetProperty().m_goal);
            
            InvalidateUIStatus();
            GetHandler().TriggerEvent(BattleEventType.BE_Ritual_OnModProgress, this, desc);
        }

        GetHandler().TriggerEvent(BattleEventType.BE_Ritual_PostModProgress, this, desc);


        // Fires only on a crossing from below, so a ritual already at its goal that receives more
        // progress does not fire again.
        if (origProgress < GetProperty().m_goal && m_progress >= GetProperty().m_goal)
        {
            UnregisterCondition();
            TriggerRitual();
            ToPlaceAfterTriggered();
        }
        else if(m_isTriggered && m_progress < GetProperty().m_goal)
        {
            // Progress falling below the goal after a trigger clears the flag and registers the
            // conditions again, so the ritual can fire once more.
            m_isTriggered = false;
            RegisterCondition();
        }
    }

    public void TriggerImmediately(BattleObject source)
    {
        if (!IsAvailable())
        {
            return;
        }

        UnregisterCondition();

        // Fires the ritual without changing m_progress.
        BattleEventDesc_Destroy desc = new BattleEventDesc_Destroy(source);
        GetHandler().TriggerEvent(BattleEventType.BE_Ritual_CompleteProgress, this, desc);
        TriggerRitual();

        ToPlaceAfterTriggered();
    }

    public Response TriggerRitual()
    {
        if (m_isTriggered)
        {
            // A second trigger is refused with R_UNAVAILABLE until the flag is cleared.
            return Response.R_UNAVAILABLE;
        }

        Response response = Response.R_OK;

        response |= GetHandler().TriggerEvent(BattleEventType.BE_Ritual_PreTrigger, this, null);

        if(Macro.IsResponseOK(response))
        {
            GetHandler().TriggerEvent(BattleEventType.BE_Ritual_BeforeTrigger, this, null);

            // Set before TriggerImpl so that triggers started from inside it are refused.
            m_isTriggered = true;
            TriggerImpl();

            GetHandler().TriggerEvent(BattleEventType.BE_Ritual_OnTrigger, this, null);
        }
        // PostTrigger fires even when PreTrigger vetoed the trigger.
        GetHandler().TriggerEvent(BattleEventType.BE_Ritual_PostTrigger, this, null);

        return response;
    }

    protected abstract void RegisterCondition();
    protected abstract void UnregisterCondition();

    protected override void OnActivated()
    {
        base.OnActivated();

        RegisterCondition();
    }

    protected override void OnDeactivated()
    {
        base.OnDeactivated();

        UnregisterCondition();
    }
}
