using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Platform.BLL.Interface
{
    /// <summary>
    /// Marks a parameter set for printing a table queried with T.
    /// </summary>
    public interface IPrintTableInfo<T> where T : BaseQueryParam
    {
    }
}
