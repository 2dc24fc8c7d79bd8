/*
 * Carries one conflict record, a table name and three DateTime values, kept in private fields
 * behind plain get/set properties that do no checks.
 */
using System;

namespace Beans{
    public class Conflict
    {
        private string table_name;
        private DateTime time_last_my;
        private DateTime time_last_other;
        private DateTime time_rilascio;

        public string TableName { get => table_name; set => table_name = value; }
        public DateTime TimeLastMy { get => time_last_my; set => time_last_my = value; }
        public DateTime TimeLastOther { get => time_last_other; set => time_last_other = value; }
        public DateTime TimeRilascio { get => time_rilascio; set => time_rilascio = value; }

        /// <summary>
        /// This is the only constructor, so C# adds no parameterless one and every instance starts
        /// with all four values, assigned through the properties and accepted as given, including a
        /// null name.
        /// </summary>
        public Conflict(string table_name,DateTime time_last_my,DateTime time_last_other,DateTime time_rilascio)
        {
            TableName = table_name;
            TimeLastMy = time_last_my;
            TimeLastOther = time_last_other;
            TimeRilascio = time_rilascio;
        }
    }
}
