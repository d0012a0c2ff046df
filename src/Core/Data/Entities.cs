using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Журнал интеграции
    /// </summary>
    public class IntegrationLog : DomainObject
    {
        public DateTime LogDate { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Пользовательская опция инспектора
    /// </summary>
    public class UserOption : DomainObject
    {
        public long Inspector_Id { get; set; }

        public string OptionTypeName { get; set; }

        public string ValueData { get; set; }
    }

    /// <summary>
    /// Строка отчёта о плановых проверках машин
    /// </summary>
    public class CarReportView : DomainObject
    {
        /// <summary>
        /// Государственный регистрационный знак
        /// </summary>
        public string StatePlate { get; set; }

        public string Mark { get; set; }

        public string Owner { get; set; }

        public DateTime PlanCheckupDate { get; set; }
    }
}
