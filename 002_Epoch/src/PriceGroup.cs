/// <summary>
/// Pairs a price type with an integer amount; it holds data only.
/// </summary>
public class PriceGroup{
	public PriceType type;
	public int amount;
}
