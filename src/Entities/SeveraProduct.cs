/*
 * Wraps a Severa Product for transfer, reading its code, name and measurement unit from the
 * wrapped entity on each access.
 */
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Entities
{
    internal class SeveraProduct : TransferEntity<Product>
    {
        public SeveraProduct()
        {
        }

        public SeveraProduct(Product product)
        {
            Entity = product;
        }

        public string Code => Entity.Code;

        public string MeasureUnit => Entity.MeasurementUnit;

        public string Name => Entity.Name;
    }
}
