/// <summary>
/// The currency of a stage. The values index the save data's currency list.
/// </summary>
public enum CurrencyType
{
	Yen = 0,
	Dollar = 1,
	Euro = 2
}
