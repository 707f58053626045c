// Working replacement of the helper library's SQL2 (HelpersObnorelPublic), which no package
// registry serves: creates a described table, or adds its missing columns, through MySqlConnector.
using System;
using System.Collections;
using System.Collections.Generic;
using MySqlConnector;

namespace HelpersObnorelPublic
{
    public class SQL2
    {
        /// <summary>
        /// The connection string of the MySQL/MariaDB database that CheckDBTable works on.
        /// </summary>
        public static string ConnectionString = "";

        /// <summary>
        /// Base class of the MySQL table checks.
        /// </summary>
        public class MySQL
        {
            public class CheckDB
            {
            }
        }

        /// <summary>
        /// Creates the table with every field in list order when it has no columns; otherwise
        /// adds each field it lacks after the column that the field names, or at the end where
        /// it names none. Columns already there are left alone.
        /// </summary>
        public static void CheckDBTable(string table, ArrayList fields)
        {
            using MySqlConnection connection = new MySqlConnection(ConnectionString);
            connection.Open();
            HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (MySqlCommand command = new MySqlCommand("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table", connection))
            {
                command.Parameters.AddWithValue("@table", table);
                using MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                    columns.Add(reader.GetString(0));
            }

            if (columns.Count == 0)
            {
                using MySqlCommand create = new MySqlCommand("", connection);
                List<string> definitions = new List<string>();
                foreach (TableField field in fields)
                {
                    definitions.Add(Definition(field, create));
                    if (field.Index)
                        definitions.Add("INDEX (`" + field.Name + "`)");
                }
                create.CommandText = "CREATE TABLE `" + table + "` (" + string.Join(", ", definitions) + ")";
                create.ExecuteNonQuery();
                return;
            }

            foreach (TableField field in fields)
            {
                if (columns.Contains(field.Name))
                    continue;
                using MySqlCommand alter = new MySqlCommand("", connection);
                string sql = "ALTER TABLE `" + table + "` ADD COLUMN " + Definition(field, alter);
                if (field.After != "")
                    sql += " AFTER `" + field.After + "`";
                if (field.Index)
                    sql += ", ADD INDEX (`" + field.Name + "`)";
                alter.CommandText = sql;
                alter.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The column definition of a field; a default value goes to the command as a parameter
        /// named after the field.
        /// </summary>
        private static string Definition(TableField field, MySqlCommand command)
        {
            string sql = "`" + field.Name + "` " + ColumnType(field.Type);
            if (field.PrimaryKey)
                sql += " NOT NULL PRIMARY KEY";
            if (field.DefaultValue != "")
            {
                sql += " DEFAULT @" + field.Name;
                command.Parameters.AddWithValue("@" + field.Name, field.DefaultValue);
            }
            return sql;
        }

        private static string ColumnType(FieldType type)
        {
            switch (type)
            {
                case FieldType.MySQL_CHAR_32: return "CHAR(32)";
                case FieldType.MySQL_CHAR: return "CHAR(255)";
                case FieldType.MySQL_VARCHAR_255: return "VARCHAR(255)";
                case FieldType.MySQL_DATETIME: return "DATETIME";
                case FieldType.MySQL_BOOL: return "TINYINT(1)";
                case FieldType.MySQL_AUTO_TIMESTAMP: return "TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP";
                case FieldType.MySQL_INT_32:
                case FieldType.INT: return "INT";
                case FieldType.MySQL_TINY_INT:
                case FieldType.TINYINT: return "TINYINT";
                case FieldType.MySQL_FLOAT:
                case FieldType.FLOAT: return "FLOAT";
                default: return "TEXT";
            }
        }
    }
}
