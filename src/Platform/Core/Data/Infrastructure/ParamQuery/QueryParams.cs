namespace IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery
{
    /// <summary>
    /// A list query's page: Start rows are skipped and at most Limit returned (all when null).
    /// </summary>
    public class BaseQueryParam : IQueryParam
    {
        public int? Start { get; set; }

        public int? Limit { get; set; }
    }

    /// <summary>
    /// The query parameters of a register's list.
    /// </summary>
    public class RegisterQueryParam : BaseQueryParam
    {
    }
}
