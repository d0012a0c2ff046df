/*
 * Reads an entity type's change log from the table named after the type with "_Log" appended, and
 * rebuilds each row's JSON "State" as a T. GetById matches rows on Entity_Id. GetCollectionById
 * matches a parent key stored inside the JSON, using SQLite's json_extract. Both go through Read
 * on the caller's unit of work and return rows ordered by Id.
 */
using System;
using System.Collections.Generic;
using IS.DaldeNia.DAL.Common.Log.Interface;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;
using IS.DaldeNia.Platform.DAL.Common;
using Newtonsoft.Json;

namespace IS.DaldeNia.DAL.Common
{
    public class CommonLogDAO<T> : ICommonLogDAO<T> where T : DomainObject
    {
        /// <summary>
        /// Computed once for each closed type T.
        /// </summary>
        private static readonly string LogTable = typeof(T).Name + "_Log";

        private readonly UnitOfWorkBase uow;

        public CommonLogDAO(UnitOfWorkBase uow)
        {
            this.uow = uow;
        }

        public bool Exists
        {
            get { return uow.TableExists(LogTable); }
        }

        public List<LogObject<T>> GetById(long id)
        {
            return Read("\"Entity_Id\" = @p0", id);
        }

        public List<LogObject<T>> GetCollectionById(Type parentType, long id)
        {
            string key = parentType.Name + "_Id";
            // For example, parentType Inspectorate gives "Inspectorate_Id"; when T has no such
            // property, no query is run and the result is empty.
            if (typeof(T).GetProperty(key) == null)
                return new List<LogObject<T>>();
            // The path "$.Inspectorate_Id" pulls that key out of the stored JSON state.
            return Read("json_extract(\"State\", @p0) = @p1", "$." + key, id);
        }

        private List<LogObject<T>> Read(string where, params object[] values)
        {
            var result = new List<LogObject<T>>();
            // The table name is concatenated because SQL cannot bind it as a parameter; the where
            // text comes from the two callers above.
            using (var reader = uow.CreateCommand("SELECT \"Id\", \"Action\", \"State\" FROM \"" + LogTable + "\" WHERE " + where + " ORDER BY \"Id\"", values).ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(new LogObject<T>
                    {
                        Id = reader.GetInt64(0),
                        Action = reader.GetString(1),
                        State = JsonConvert.DeserializeObject<T>(reader.GetString(2))
                    });
                }
            }
            return result;
        }
    }
}
