namespace IS.DaldeNia.Platform.BLL.Param
{
    /// <summary>
    /// What a validation is asked to take into account.
    /// </summary>
    public class BaseParamValidate
    {
    }

    /// <summary>
    /// The save parameters sent by the web form.
    /// </summary>
    public class QueryParamDeserialize
    {
    }
}
