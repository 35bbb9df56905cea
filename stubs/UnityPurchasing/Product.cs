// Stand-in for Unity IAP's Product: a store item by id (the stand-in store sells nothing; only tests build one).
namespace UnityEngine.Purchasing
{
	public class Product
	{
		public Product(string id)
		{
			definition = new ProductDefinition(id);
		}

		public ProductDefinition definition { get; private set; }
	}
}
