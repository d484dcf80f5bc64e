/// <summary>
/// A battle event listener. It lives in the global namespace so that it takes precedence over
/// System.EventHandler in files that use System.
/// </summary>
public delegate Response EventHandler(BattleObject invoker, BattleEventDesc eventDesc, object data);
