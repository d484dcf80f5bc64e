/// <summary>
/// An observer of battle events (presentation): it sees the combined response and cannot change it.
/// </summary>
public delegate void SilentEventHandler(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data);
