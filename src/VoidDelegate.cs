/// <summary>
/// A callback with no arguments, used game-wide for "when done" notifications. This is not
/// NGUI's UIEventListener.VoidDelegate, which takes the clicked GameObject.
/// </summary>
public delegate void VoidDelegate();
