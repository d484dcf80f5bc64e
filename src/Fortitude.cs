/// <summary>
/// The medal passive of PassiveData.json. Its strength is its field's multiplier and decrement power.
/// </summary>
public class Fortitude : CasterPassive
{
}
