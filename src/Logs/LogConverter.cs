/*
 * Builds a per-property comparison of two log snapshots of T, skipping properties marked
 * JsonIgnore or DoNotMap. Each row carries a label, the before and after values as text, and flags
 * for collection and navigation properties, whose values are blanked.
 */
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using System.Resources;
using System;
using PlatformDomain = IS.DaldeNia.Platform.Core.Data.Domain;

namespace IS.DaldeNia.BLL.Common.Logs
{
    public static class LogConverter<T> where T : DomainObject
    {
        public static List<LogDifferenceObject> GetDifferenceList(LogObject<T> before, LogObject<T> after)
        {
            var result = new List<LogDifferenceObject>();
            var propertyList = typeof(T).GetProperties().Where(x => !x.IsDefined(typeof(JsonIgnoreAttribute), true) &&
                                                                    !x.IsDefined(typeof(PlatformDomain.DoNotMap), true));
            foreach (var item in propertyList)
            {
                var propInfo = typeof(T).GetProperty(item.Name);
                var nameAttribute = item.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault();
                // The Description attribute supplies the label; a missing or empty description
                // falls back to the property name.
                string name = (nameAttribute as DescriptionAttribute)?.Description ?? string.Empty;
                if (string.IsNullOrEmpty(name))
                {
                    name = propInfo.Name;
                }
                var valueBefore = string.Empty;
                if(before != null)
                {
                    // A missing snapshot leaves an empty string, while a null property value gives
                    // null.
                    valueBefore = propInfo.GetValue(before.State, null)?.ToString();
                }
                var valueAfter = string.Empty;
                if (after != null)
                {
                    valueAfter = propInfo.GetValue(after.State, null)?.ToString();
                }
                bool isCollection = propInfo.PropertyType != typeof(string) && typeof(System.Collections.IEnumerable).IsAssignableFrom(propInfo.PropertyType);
                // Any type outside the System namespace counts as complex. For example, int,
                // DateTime and Nullable<int> stay simple, while List<T> (in
                // System.Collections.Generic) and domain entities are complex.
                bool isComplex = !propInfo.PropertyType.Namespace.Equals(typeof(System.String).Namespace);
                if (isCollection || isComplex)
                {
                    // The ToString output of such properties is dropped, so only the flags
                    // describe these rows.
                    valueBefore = null;
                    valueAfter = null;
                }
                var logDifference = new LogDifferenceObject { Name = name, ValueBefore = valueBefore, ValueAfter = valueAfter, IsCollection = isCollection, IsNavigational = isComplex, Property = item };
                result.Add(logDifference);
            }
            return result;
        }
    }
}
