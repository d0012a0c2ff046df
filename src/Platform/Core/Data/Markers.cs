namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// The rights of the signed-in user, handed in by the web application.
    /// </summary>
    public class UserRights
    {
    }

    /// <summary>
    /// Parameters of a list query.
    /// </summary>
    public interface IQueryParam
    {
    }

    /// <summary>
    /// An object returned to the web application.
    /// </summary>
    public interface IResponseObject
    {
    }
}
