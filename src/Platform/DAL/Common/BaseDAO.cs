/*
 * Generates SQL from T's reflected column list, built once per closed generic type, and runs it
 * through the unit of work with positional @p0, @p1, ... parameters. Add, Update and Delete each
 * write the row and then append a JSON snapshot of the entity to the log table. GetAll asks the
 * overridable Filter for a condition, then GetPage counts the matching rows, checks the sort and
 * appends LIMIT/OFFSET before Find reads the rows and converts them back into T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using IS.DaldeNia.Platform.BLL.Infrastructure.Enum;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using Newtonsoft.Json;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Maps T to the table of its class name, one column per simple property (navigation,
    /// collection and DoNotMap properties are left out). Each write is also logged to
    /// "&lt;Table&gt;_Log" where that table exists.
    /// </summary>
    public class BaseDAO<T> : IAbstractDAO<T>, IAbstractGetAllDAO where T : DomainObject, new()
    {
        protected static readonly string Table = typeof(T).Name;

        /// <summary>
        /// Id is left out because the database assigns it and Find reads it separately; this
        /// array's order fixes both the parameter numbering and the reader offsets (column i is at
        /// reader index i + 1).
        /// </summary>
        protected static readonly PropertyInfo[] Columns = typeof(T).GetProperties()
            .Where(p => p.Name != "Id" && p.CanWrite && IsColumn(p)).ToArray();

        /// <summary>
        /// Starts with Id so Find can read it with GetInt64(0); for Option the list holds Id plus
        /// OptionType_Id, Inspectorate_Id and ValueData.
        /// </summary>
        private static readonly string SelectColumns = string.Join(", ", new[] { "Id" }.Concat(Columns.Select(c => c.Name)).Select(Quote));

        protected readonly UnitOfWorkBase uow;

        public BaseDAO(UnitOfWorkBase uow)
        {
            this.uow = uow;
        }

        public T GetById(long id)
        {
            // Returns null when no row has that Id.
            return Find("\"Id\" = @p0", null, id).FirstOrDefault();
        }

        public void Add(T item)
        {
            // Each column gets the placeholder of its index, e.g. three columns give VALUES (@p0,
            // @p1, @p2); the trailing SELECT returns the new rowid from the same command.
            string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2}); SELECT last_insert_rowid();", Quote(Table),
                string.Join(", ", Columns.Select(c => Quote(c.Name))),
                string.Join(", ", Columns.Select((c, i) => "@p" + i)));
            // The scalar is cast straight to long, so the provider has to return Int64; Id is set
            // before WriteLog so the log row carries it.
            item.Id = (long)uow.CreateCommand(sql, Columns.Select(c => c.GetValue(item)).ToArray()).ExecuteScalar();
            WriteLog("INS", item);
        }

        public void Update(T item)
        {
            // Columns take @p0 to @pN-1 and the Id takes @pN with N = Columns.Length; three
            // columns give WHERE "Id" = @p3.
            string sql = string.Format("UPDATE {0} SET {1} WHERE \"Id\" = @p{2}", Quote(Table),
                string.Join(", ", Columns.Select((c, i) => Quote(c.Name) + " = @p" + i)), Columns.Length);
            uow.CreateCommand(sql, Columns.Select(c => c.GetValue(item)).Concat(new object[] { item.Id }).ToArray()).ExecuteNonQuery();
            WriteLog("UPD", item);
        }

        public void Delete(T item)
        {
            // Only item.Id selects the row; the other properties only reach the log snapshot.
            uow.CreateCommand("DELETE FROM " + Quote(Table) + " WHERE \"Id\" = @p0", item.Id).ExecuteNonQuery();
            WriteLog("DEL", item);
        }

        public IList GetAll(IQueryParam param, SortingValue sort, out int count)
        {
            var values = new List<object>();
            // Filter adds its values first; GetPage appends the paging values after them, so the
            // numbering continues.
            string where = Filter(param, values);
            return GetPage(where, values.ToArray(), sort, param, out count);
        }

        /// <summary>
        /// The condition a list shows, with its values added in the order of @p0, @p1, ...; null
        /// for all rows.
        /// </summary>
        protected virtual string Filter(IQueryParam param, List<object> values)
        {
            // Null makes GetAll list every row; subclasses narrow it.
            return null;
        }

        /// <summary>
        /// The rows meeting the condition (all when it is null), in the given order.
        /// </summary>
        protected internal List<T> Find(string where, string orderBy, params object[] values)
        {
            // The condition and order text are inserted as given; the values bind to the @p names
            // inside them.
            string sql = "SELECT " + SelectColumns + " FROM " + Quote(Table)
                         + (where == null ? "" : " WHERE " + where)
                         + (orderBy == null ? "" : " ORDER BY " + orderBy);
            var result = new List<T>();
            using (var reader = uow.CreateCommand(sql, values).ExecuteReader())
            {
                while (reader.Read())
                {
                    var item = new T { Id = reader.GetInt64(0) };
                    for (int i = 0; i < Columns.Length; i++)
                    {
                        // FromDb turns the stored value into the property's type.
                        Columns[i].SetValue(item, FromDb(reader.GetValue(i + 1), Columns[i].PropertyType));
                    }
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// One page of the rows meeting the condition, sorted by a property of T, and their total
        /// count.
        /// </summary>
        protected internal IList GetPage(string where, object[] values, SortingValue sort, IQueryParam param, out int count)
        {
            // Counts with the same condition and values before paging, so count is the total over
            // all pages.
            count = Convert.ToInt32(uow.CreateCommand("SELECT COUNT(*) FROM " + Quote(Table)
                                                      + (where == null ? "" : " WHERE " + where), values).ExecuteScalar());
            string orderBy = null;
            if (sort != null)
            {
                // Only Id or a mapped column is accepted, and the name is quoted as an identifier.
                if (sort.Property != "Id" && Columns.All(c => c.Name != sort.Property))
                    throw new ArgumentException("Нельзя сортировать по полю " + sort.Property);
                // Id is added as a tie-breaker so rows with equal sort values keep one order
                // across pages; FullName DESC gives "FullName" DESC, "Id".
                orderBy = Quote(sort.Property) + (sort.Order == OrderType.DESC ? " DESC" : " ASC") + ", \"Id\"";
            }
            var page = param as BaseQueryParam;
            // Only a BaseQueryParam carries paging; any other parameter type returns all rows.
            if (page != null && (page.Limit.HasValue || page.Start.HasValue))
            {
                // Paging without a sort orders by Id; the placeholders take the next two numbers,
                // e.g. two filter values give LIMIT @p2 OFFSET @p3.
                orderBy = (orderBy ?? "\"Id\"") + string.Format(" LIMIT @p{0} OFFSET @p{1}", values.Length, values.Length + 1);
                // With only Start set, Limit -1 takes every row after the offset; Start 20 and
                // Limit 10 return rows 21 to 30.
                values = values.Concat(new object[] { page.Limit ?? -1, page.Start ?? 0 }).ToArray();
            }
            return Find(where, orderBy, values);
        }

        private void WriteLog(string action, T item)
        {
            // An entity with no log table is written without logging.
            if (!uow.TableExists(Table + "_Log"))
                return;
            // State is the whole entity as JSON, including its Id; for DEL it is the state being
            // removed.
            uow.CreateCommand("INSERT INTO " + Quote(Table + "_Log") + " (\"Entity_Id\", \"Action\", \"State\", \"LogDate\") VALUES (@p0, @p1, @p2, @p3)",
                item.Id, action, JsonConvert.SerializeObject(item), DateTime.Now).ExecuteNonQuery();
        }

        protected static string Quote(string name)
        {
            return "\"" + name + "\"";
        }

        private static bool IsColumn(PropertyInfo property)
        {
            if (property.IsDefined(typeof(DoNotMap), true))
                return false;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Enums, nested objects and collections fail this test and are not mapped; decimal and
            // DateTime pass though they are not primitive.
            return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
        }

        internal static object FromDb(object value, Type type)
        {
            if (value is DBNull)
                return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            // DateTime is read from text with the invariant culture; a value that is not a string
            // throws InvalidCastException.
            if (type == typeof(DateTime))
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            // Booleans are stored as integers, any non-zero value meaning true.
            if (type == typeof(bool))
                return Convert.ToInt64(value) != 0;
            // Other types, e.g. a stored long read into an int property, are converted with
            // ChangeType.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
