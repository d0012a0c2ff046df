/*
 * Plain holder for one column's data values, title, length and type, all kept as strings.
 */
namespace IS.DaldeNia.BLL.Common.PrintType
{
    public class ColumnsInfo
    {
        public string[] data { get; set; }

        public string title { get; set; }

        public string length { get; set; }

        public string type { get; set; }
    }
}
