/*
 * Shows floating combat text, and for life plays a sound, when a caster's life, mana or action
 * points change in battle. Start subscribes to four events on the battle handler. Each event has a
 * four-argument overload that only packs the arguments into a SilenctEventParam and passes it to
 * AddEvent, together with the matching one-argument overload that does the display.
 * BattleRoot.s_battleHandler must already be set when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTManager : SilentBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances wake, the last one wins and This returns it, and it stays
    /// null before any Awake.
    /// </summary>
    private static SCTManager s_singleton = null;

    public static SCTManager This
    {
        get { return SCTManager.s_singleton; }
    }

    void Awake()
    {
        SCTManager.s_singleton = this;
    }

    void Start()
    {
        BattleHandler handler = BattleRoot.s_battleHandler;
        // player life change
        {
            SilentEventHandler eventHandler = new SilentEventHandler(OnCasterLifeChanged);
            handler.RegisterSilentEvent(BattleEventType.BE_OnLifeChange, this, eventHandler, null, null);
        }
        // player mana change
        {
            SilentEventHandler eventHandler = new SilentEventHandler(OnCasterManaChanged);
            handler.RegisterSilentEvent(BattleEventType.BE_OnManaChange, this, eventHandler, null, null);
        }
        // player action change
        {
            SilentEventHandler eventHandler = new SilentEventHandler(OnCasterActionChanged);
            handler.RegisterSilentEvent(BattleEventType.BE_OnActionChange, this, eventHandler, null, null);
        }
        // card life change
        {
            SilentEventHandler eventHandler = new SilentEventHandler(OnCardLifeChanged);
            handler.RegisterSilentEvent(BattleEventType.BE_Card_OnModLife, this, eventHandler, null, null);
        }
    }

    private void OnCasterLifeChanged(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnCasterLifeChanged)));
    }

    private void OnCasterLifeChanged(SilenctEventParam eventParam)
    {
        // Only casters get text; an invoker of any other type fails the as-cast and the event is
        // dropped.
        Caster caster = eventParam.m_invoker as Caster;
        if (null != caster)
        {
            Transform player = BattleRoot.GetCasterInfo(caster).transform;
            // A hard cast: a description of another type throws InvalidCastException here instead
            // of being skipped.
            BattleEventDesc_LifeChange desc = (BattleEventDesc_LifeChange)eventParam.m_eventDesc;
            // Zero counts as a loss: an amount rounding to 5 shows HealthGain and plays HPAdd,
            // while one rounding to 0 or below shows HealthLose and plays HPLose.
            int gain = Utils.RoundToInt(desc.m_currAmount);
            // Transform.Find returns null when the caster has no SCT/PlayerLife child, and reading
            // gameObject then throws, so the caster's hierarchy must contain that child.
            var go = player.Find("SCT/PlayerLife").gameObject;
            // The final argument is true only for casters on the TID_Ally team.
            SCT.Show(go, gain > 0 ? SCT.HealthGain : SCT.HealthLose
                , gain
                , caster.m_team.m_teamID == Team.TeamID.TID_Ally);
            // Only life changes play a sound; mana and action changes show text alone.
            SoundPlayer.Play(gain > 0 ? "01_Main/HPAdd" : "01_Main/HPLose");
        }
    }

    private void OnCasterManaChanged(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnCasterManaChanged)));
    }

    private void OnCasterManaChanged(SilenctEventParam eventParam)
    {
        Caster caster = eventParam.m_invoker as Caster;
        if (null != caster)
        {
            Transform player = BattleRoot.GetCasterInfo(caster).transform;
            BattleEventDesc_ManaChange desc = (BattleEventDesc_ManaChange)eventParam.m_eventDesc;
            // Same rounding and zero-as-loss rule as for life: a mana amount that rounds to 0
            // shows ManaLose.
            int gain = Utils.RoundToInt(desc.m_currAmount);
            var go = player.Find("SCT/PlayerMana").gameObject;
            SCT.Show(go, gain > 0 ? SCT.ManaGain : SCT.ManaLose
                , gain
                , caster.m_team.m_teamID == Team.TeamID.TID_Ally);
        }
    }

    private void OnCasterActionChanged(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnCasterActionChanged)));
    }

    private void OnCasterActionChanged(SilenctEventParam eventParam)
    {
        Caster caster = eventParam.m_invoker as Caster;
        if (null != caster)
        {
            Transform player = BattleRoot.GetCasterInfo(caster).transform;
            BattleEventDesc_ActionChange desc = (BattleEventDesc_ActionChange)eventParam.m_eventDesc;
            // Same rule for action points: the SCT/PlayerAction child must exist, and a result of
            // 0 shows ActionLose.
            int gain = Utils.RoundToInt(desc.m_currAmount);
            var go = player.Find("SCT/PlayerAction").gameObject;
            SCT.Show(go, gain > 0 ? SCT.ActionGain : SCT.ActionLose
                , gain
                , caster.m_team.m_teamID == Team.TeamID.TID_Ally);
        }
    }

    private void OnCardLifeChanged(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnCardLifeChanged)));
    }

    private void OnCardLifeChanged(SilenctEventParam eventParam)
    {
    }
}
