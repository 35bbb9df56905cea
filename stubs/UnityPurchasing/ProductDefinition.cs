// Stand-in for Unity IAP's ProductDefinition.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public ProductDefinition(string id)
		{
			this.id = id;
		}

		public string id { get; private set; }
	}
}
