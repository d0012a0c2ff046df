using System.Reflection;

namespace IS.DaldeNia.Platform.Core.Data.Domain
{
    /// <summary>
    /// One property of a logged entity before and after a change.
    /// </summary>
    public class LogDifferenceObject
    {
        public string Name { get; set; }

        public string ValueBefore { get; set; }

        public string ValueAfter { get; set; }

        public bool IsCollection { get; set; }

        public bool IsNavigational { get; set; }

        public PropertyInfo Property { get; set; }
    }
}
