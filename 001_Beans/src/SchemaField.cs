/*
 * Describes one schema field by its name, nullability, data type text and length, and unset values
 * stay null, false or 0.
 */
using System;

namespace Beans{
    public class SchemaField
    {
        private string name;
        private bool nullable;
        private string dataType;
        private int len;

        public string Name { get => name; set => name = value; }
        public bool Nullable { get => nullable; set => nullable = value; }
        public string DataType { get => dataType; set => dataType = value; }
        public int length { get => len; set => len = value; }
    }
}
