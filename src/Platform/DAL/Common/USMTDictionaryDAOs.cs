/*
 * Two DAOs with no members of their own. Each gives the plain BaseDAO reads and writes for one
 * USMT dictionary table, on the unit of work passed in.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Platform.DAL.Common
{
    public class USMTDictionaryCarNameDAO : BaseDAO<USMTDictionaryCarName>
    {
        public USMTDictionaryCarNameDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTDictionarySpecialDocumentTypeDAO : BaseDAO<USMTDictionarySpecialDocumentType>
    {
        public USMTDictionarySpecialDocumentTypeDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }
}
