using System;
using HelpersAutoprov;
using HelpersObnorelPublic;

// Checks the auto-provisioning tables of a MySQL/MariaDB database.
// Arguments: [connection string] [useInternRequest: true or false, default false]
string connectionString = args.Length > 0 ? args[0]
    : Environment.GetEnvironmentVariable("AUTOPROV_MYSQL") ?? "Server=localhost;Database=autoprov_test;User ID=autoprov;Password=autoprov";
bool useInternRequest = args.Length > 1 && bool.Parse(args[1]);

SQL2.ConnectionString = connectionString;
Queries.CheckDB.CheckMySQL(useInternRequest);
Console.WriteLine("Checked the auto-provisioning tables (useInternRequest: " + useInternRequest + ").");
