using System;

namespace IS.DaldeNia.Platform.Core.Data.Domain
{
    /// <summary>
    /// A property that is stored in no column and left out of the log.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DoNotMap : Attribute
    {
    }
}
