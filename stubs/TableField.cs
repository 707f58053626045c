// Working replacement of the helper library's TableField (HelpersObnorelPublic), which no
// package registry serves: one column of a table description handed to SQL2.CheckDBTable.
namespace HelpersObnorelPublic
{
    /// <summary>
    /// One column of a table: its name, type, the column it follows, whether it is indexed,
    /// its default value and whether it is the primary key.
    /// </summary>
    public class TableField
    {
        public string Name;
        public FieldType Type;
        public string After;
        public bool Index;
        public string DefaultValue;
        public bool PrimaryKey;

        /// <summary>
        /// Describes a column. An empty after adds it at the end of an existing table; an
        /// empty defaultValue gives it no default.
        /// </summary>
        public TableField(string name, FieldType type, string after = "", bool index = false, string defaultValue = "", bool primaryKey = false)
        {
            Name = name;
            Type = type;
            After = after;
            Index = index;
            DefaultValue = defaultValue;
            PrimaryKey = primaryKey;
        }
    }
}
