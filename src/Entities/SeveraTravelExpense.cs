/*
 * Wraps a Severa TravelExpense for transfer, exposing its name, code and measurement unit, read
 * from the wrapped entity on each access.
 */
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Entities
{
    internal class SeveraTravelExpense : TransferEntity<TravelExpense>
    {
        public SeveraTravelExpense()
        {
        }

        public SeveraTravelExpense(TravelExpense travelExpense)
        {
            Entity = travelExpense;
        }

        public string Name => Entity.Name;

        public string Code => Entity.Code;

        public string MeasureUnit => Entity.MeasurementUnit;
    }
}
