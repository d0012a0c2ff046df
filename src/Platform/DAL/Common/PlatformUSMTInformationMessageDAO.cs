/*
 * Turns each kind of request or record into one USMTInformationMessage row. The public methods
 * pass a kind name and a payload to the private Create. Create stamps the local time, serializes
 * the payload to JSON with Json.NET and adds the row through BaseDAO.Add. Nothing here commits, so
 * on a unit of work that waits for Commit the message is written only when its owner commits.
 */
using System;
using IS.DaldeNia.Platform.Core.Data;
using Newtonsoft.Json;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Writes the information messages for ФГИС УСМТ; each Create method adds one message on the
    /// DAO's unit of work and returns it.
    /// </summary>
    public class PlatformUSMTInformationMessageDAO : BaseDAO<USMTInformationMessage>
    {
        public PlatformUSMTInformationMessageDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        /// <summary>
        /// Запрос сведений за период
        /// </summary>
        public USMTInformationMessage CreateQueryStartAndEndDate(DateTime? startDate, DateTime endDate, long eventType)
        {
            // StartDate may be null; Json.NET then writes it as a JSON null, and the two dates
            // keep their local kind.
            return Create("QueryStartAndEndDate", new { StartDate = startDate, EndDate = endDate, EventType = eventType });
        }

        /// <summary>
        /// Запрос статуса заявки
        /// </summary>
        public USMTInformationMessage CreateQueryStatusClaim(int claimNumber)
        {
            // The payload is only the claim number, wrapped in an object so it serializes as
            // {"ClaimNumber": n}.
            return Create("QueryStatusClaim", new { ClaimNumber = claimNumber });
        }

        public USMTInformationMessage CreateExcludeDateFromTheRegistry(USMTExcludeDateFromTheRegistry item)
        {
            return Create("ExcludeDateFromTheRegistry", item);
        }

        public USMTInformationMessage CreateUnavailableDocument(USMTUnavailableDocuments item)
        {
            return Create("UnavailableDocument", item);
        }

        public USMTInformationMessage CreateWrittenOrStealingSpecialDocument(USMTWrittenOrStealingSpecialDocument item)
        {
            return Create("WrittenOrStealingSpecialDocument", item);
        }

        public USMTInformationMessage CreateCarRestrictionAboutRegistration(USMTCarRestrictionAboutRegistration item)
        {
            return Create("CarRestrictionAboutRegistration", item);
        }

        /// <summary>
        /// The kind string is stored next to the JSON and is the only thing in the row that tells
        /// which payload type Content holds, so it must match what the reader expects.
        /// </summary>
        private USMTInformationMessage Create(string kind, object content)
        {
            // DateTime.Now is local time, not UTC.
            var message = new USMTInformationMessage
            {
                CreateDate = DateTime.Now,
                Kind = kind,
                Content = JsonConvert.SerializeObject(content)
            };
            Add(message);
            return message;
        }
    }
}
