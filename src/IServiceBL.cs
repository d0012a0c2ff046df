/*
 * Base service contract that requires only a Dispose method and is inherited by the edit-service
 * contract.
 */
namespace IS.DaldeNia.BLL.Common
{
    public interface IServiceBL
    {
        void Dispose();
    }
}
