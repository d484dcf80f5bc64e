/// <summary>
/// The events a battle raises. Pre events can be vetoed by a listener's response, Before/On/After
/// and Post events only report.
/// </summary>
public enum BattleEventType
{
    // turns
    BE_OnBeginTurn,
    BE_PostBeginTurn,
    BE_PostEndTurn,
    BE_PreCreatureAttack,
    BE_PostCreatureAttack,
    // using cards
    BE_PreCast,
    BE_AfterCast,
    BE_PostCast,
    BE_PreCycle,
    BE_PostCycle,
    BE_PostPlay,
    BE_EndProcess,
    // life, mana, action
    BE_PreLifeChange,
    BE_OnLifeChange,
    BE_PostLifeChange,
    BE_Card_OnModLife,
    BE_OnManaChange,
    BE_OnActionChange,
    // cards
    BE_PreChangePlace,
    BE_AfterChangePlace,
    BE_Card_PreAttack,
    BE_Card_PostAttack,
    // casters
    BE_PreDead,
    BE_PostDead,
    BE_Caster_AfterStatusChange,
    // attachments and passives
    BE_Object_OnAttached,
    BE_Object_OnDetached,
    BE_Passive_OnActivated,
    BE_Passive_OnDeactivated,
    // rituals
    BE_Ritual_ResetProgress,
    BE_Ritual_PreModProgress,
    BE_Ritual_OnModProgress,
    BE_Ritual_PostModProgress,
    BE_Ritual_CompleteProgress,
    BE_Ritual_PreTrigger,
    BE_Ritual_BeforeTrigger,
    BE_Ritual_OnTrigger,
    BE_Ritual_PostTrigger,
    // the battle
    BE_EndBattle,
}
