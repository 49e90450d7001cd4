/*
 * Wraps a Severa WorkType for transfer; code and name come from the entity, while the unit is
 * always the fixed text "tim".
 */
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Entities
{
    internal class SeveraWorkType : TransferEntity<WorkType>
    {
        public SeveraWorkType()
        {
        }

        public SeveraWorkType(WorkType workType)
        {
            Entity = workType;
        }

        public string Code => Entity.Code;

        public string MeasureUnit => "tim";

        public string Name => Entity.Name;
    }
}
