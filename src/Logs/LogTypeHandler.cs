/*
 * Walks a property path from a root type and returns either the type at its end or the type that
 * owns the last step.
 */
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data.Domain;
using System.Collections.Generic;
using System.Linq;
using System;

namespace IS.DaldeNia.BLL.Common.Logs
{
    public static class LogTypeHandler
    {
        public static Type GetLogType(Dictionary<int, string> properties, Type type)
        {
            Type outType;
            return GetLogType(properties, type, out outType);
        }

        public static Type GetLogParentType(Dictionary<int, string> properties, Type type)
        {
            Type outType;
            GetLogType(properties, type, out outType);
            return outType;
        }

        private static Type GetLogType(Dictionary<int, string> properties, Type type, out Type parentType)
        {
            parentType = type;
            // Keys must run from 0 to Count-1; a missing key makes Single throw. For example, root
            // A with {0:"B"}, where B is List<C>, gives result C and parent A. An empty path
            // returns the root as both.
            for (int i = 0; i < properties.Count; i++)
            {
                parentType = type;
                type = type.GetProperty(properties.Single(x => x.Key == i).Value).PropertyType;
                if (type.IsGenericType)
                {
                    type = type.GetGenericArguments()[0];
                }
            }
            return type;
        }
    }
}
