using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views
{
    /// <summary>
    /// Строка отчёта о штрафах, оплаченных в половинном размере
    /// </summary>
    public class PenaltyReportView : DomainObject
    {
        public string ProtocolNumber { get; set; }

        public string Violator { get; set; }

        public decimal FineSum { get; set; }

        public decimal PaidSum { get; set; }

        public DateTime PaymentDate { get; set; }
    }
}
