/*
 * The two kinds of product an IAPProduct's ProductType can name.
 */
namespace solnerex.iap.store
{
	public enum IAPProductTypes
	{
		Consumable,
		NonConsumable
	}
}
