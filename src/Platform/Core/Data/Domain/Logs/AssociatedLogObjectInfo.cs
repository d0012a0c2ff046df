using System;

namespace IS.DaldeNia.Platform.Core.Data.Domain.Logs
{
    /// <summary>
    /// The record a log entry points to: its type and Id.
    /// </summary>
    public class AssociatedLogObjectInfo
    {
        public long Id { get; set; }

        public Type Type { get; set; }
    }
}
