namespace HelpersAutoprov
{
    public partial class DB
    {
        /// <summary>
        /// Returns the database name of a table: the name of its dbTables member.
        /// </summary>
        public static string GetTableName(AutoprovConsts.dbTables table)
        {
            return table.ToString();
        }
    }
}
