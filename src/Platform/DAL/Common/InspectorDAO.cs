/*
 * Looks up an inspector by login through BaseDAO.Find. The login is bound to @p0, no sort is
 * given, and the first match is returned, or null when no row matches.
 */
using System.Linq;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Platform.DAL.Common
{
    public interface IInspectorDAO
    {
        /// <summary>
        /// The inspector with that login, or null.
        /// </summary>
        Inspector Get(string login);
    }

    public class InspectorDAO : BaseDAO<Inspector>, IInspectorDAO
    {
        public InspectorDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        public Inspector Get(string login)
        {
            return Find("\"Login\" = @p0", null, login).FirstOrDefault();
        }
    }
}
