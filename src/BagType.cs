/// <summary>
/// The kind of a pack: how many pieces it holds, or a custom art set.
/// </summary>
public enum BagType {
	BT_P1,
	BT_P5,
	BT_P10,
	BT_Custom_09,
}
