/// <summary>
/// A callback that receives the data it was registered with, or the sender itself.
/// </summary>
public delegate void ObjectDelegate(object obj);
