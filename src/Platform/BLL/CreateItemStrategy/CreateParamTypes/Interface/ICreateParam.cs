namespace IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface
{
    /// <summary>
    /// What a new item is to be prefilled from.
    /// </summary>
    public interface ICreateParam
    {
    }
}
