namespace HelpersAutoprov
{
    public partial class Queries
    {
        public partial class CheckDB
        {
            /// <summary>
            /// Creates the auto-provisioning tables in the MySQL database that
            /// SQL2.ConnectionString names, or adds the columns they lack. With useInternRequest
            /// the license code table gets its shop columns.
            /// </summary>
            public static void CheckMySQL(bool useInternRequest)
            {
                MySQL.CheckTables(useInternRequest);
            }
        }
    }
}
