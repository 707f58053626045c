// Working replacement of the helper library's FieldType (HelpersObnorelPublic), which no
// package registry serves: the column types that the table descriptions in src/ use.
namespace HelpersObnorelPublic
{
    /// <summary>
    /// The column types a TableField can have. SQL2.CheckDBTable maps each to its MySQL type.
    /// </summary>
    public enum FieldType
    {
        MySQL_CHAR_32,
        MySQL_CHAR,
        MySQL_VARCHAR_255,
        MySQL_DATETIME,
        MySQL_BOOL,
        MySQL_AUTO_TIMESTAMP,
        MySQL_INT_32,
        MySQL_TINY_INT,
        MySQL_FLOAT,
        TINYINT,
        INT,
        FLOAT,
        TEXT
    }
}
