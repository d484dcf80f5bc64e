/// <summary>
/// The answer of a Yes/No dialog: true for Yes.
/// </summary>
public delegate void BoolDelegate(bool value);
