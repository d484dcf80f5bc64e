/// <summary>
/// The answer of a Yes/No dialog (true for Yes), with the data the dialog was opened with.
/// </summary>
public delegate void BoolObjectDelegate(bool value, object data);
