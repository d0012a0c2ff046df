/*
 * Sort directions; BaseDAO writes DESC only for DESC, ASC otherwise.
 */
namespace IS.DaldeNia.Platform.BLL.Infrastructure.Enum
{
    public enum OrderType
    {
        ASC,
        DESC
    }
}
