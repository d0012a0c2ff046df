using IS.DaldeNia.Platform.BLL.Infrastructure.Enum;

namespace IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery
{
    /// <summary>
    /// A list's sort: a property of the entity and the direction.
    /// </summary>
    public class SortingValue
    {
        public SortingValue(string property, OrderType order)
        {
            Property = property;
            Order = order;
        }

        public string Property { get; }

        public OrderType Order { get; }
    }
}
