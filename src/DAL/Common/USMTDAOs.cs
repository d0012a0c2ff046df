/*
 * Gives the USMT registry types DAOs that add no queries of their own; each DAO takes the caller's
 * unit of work and uses BaseDAO as it is. The exclusion web DAOs share one abstract base whose
 * list filter keeps only rows with a fixed Type value. That value is 1, 2 or 3, chosen by the
 * subclass constructor. Several web DAOs work on the same entity type as a plain DAO and differ
 * from it only in name.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    public class USMTCarRestrictionAboutRegistrationDAO : BaseDAO<USMTCarRestrictionAboutRegistration>
    {
        public USMTCarRestrictionAboutRegistrationDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTExcludeDateFromTheRegistryDAO : BaseDAO<USMTExcludeDateFromTheRegistry>
    {
        public USMTExcludeDateFromTheRegistryDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTUnavailableDocumentsDAO : BaseDAO<USMTUnavailableDocuments>
    {
        public USMTUnavailableDocumentsDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTWrittenOrStealingSpecialDocumentDAO : BaseDAO<USMTWrittenOrStealingSpecialDocument>
    {
        public USMTWrittenOrStealingSpecialDocumentDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTInformationMessageDAO : PlatformUSMTInformationMessageDAO
    {
        public USMTInformationMessageDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTCarRestrictionAboutRegistration_Inclusions_WebDAO : BaseDAO<USMTCarRestrictionAboutRegistration>
    {
        public USMTCarRestrictionAboutRegistration_Inclusions_WebDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTUnavailableDocuments_Inclusions_WebDAO : BaseDAO<USMTUnavailableDocuments>
    {
        public USMTUnavailableDocuments_Inclusions_WebDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public class USMTWrittenOrStealingSpecialDocument_Inclusions_WebDAO : BaseDAO<USMTWrittenOrStealingSpecialDocument>
    {
        public USMTWrittenOrStealingSpecialDocument_Inclusions_WebDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    /// <summary>
    /// The list of the exclusions of one Type.
    /// </summary>
    public abstract class USMTExcludeDateFromTheRegistry_WebDAO : BaseDAO<USMTExcludeDateFromTheRegistry>
    {
        /// <summary>
        /// Set once by the subclass constructor and applied to every list this DAO builds.
        /// </summary>
        private readonly int type;

        protected USMTExcludeDateFromTheRegistry_WebDAO(UnitOfWorkBase uow, int type) : base(uow)
        {
            this.type = type;
        }

        protected override string Filter(IQueryParam param, List<object> values)
        {
            values.Add(type);
            return "\"Type\" = @p0";
        }
    }

    public class USMTCarRestrictionAboutRegistration_Exceptions_WebDAO : USMTExcludeDateFromTheRegistry_WebDAO
    {
        /// <summary>
        /// Lists only exclusion rows whose Type is 1.
        /// </summary>
        public USMTCarRestrictionAboutRegistration_Exceptions_WebDAO(UnitOfWorkBase uow) : base(uow, 1)
        {
        }
    }

    public class USMTWrittenOrStealingSpecialDocument_Exceptions_WebDAO : USMTExcludeDateFromTheRegistry_WebDAO
    {
        /// <summary>
        /// Lists only exclusion rows whose Type is 2.
        /// </summary>
        public USMTWrittenOrStealingSpecialDocument_Exceptions_WebDAO(UnitOfWorkBase uow) : base(uow, 2)
        {
        }
    }

    public class USMTUnavailableDocuments_Exceptions_WebDAO : USMTExcludeDateFromTheRegistry_WebDAO
    {
        /// <summary>
        /// Lists only exclusion rows whose Type is 3.
        /// </summary>
        public USMTUnavailableDocuments_Exceptions_WebDAO(UnitOfWorkBase uow) : base(uow, 3)
        {
        }
    }
}
