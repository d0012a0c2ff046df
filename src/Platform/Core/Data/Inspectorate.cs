using System.Collections.Generic;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Инспекция
    /// </summary>
    public class Inspectorate : DomainObject
    {
        public string Name { get; set; }

        public string ShortPrintName { get; set; }

        public string RegionCode { get; set; }

        /// <summary>
        /// The inspectorate's options: the path the audit log follows from an inspectorate to the
        /// log of its options.
        /// </summary>
        public List<Option> Options { get; set; }
    }
}
