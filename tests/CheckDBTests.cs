/*
 * Integration tests run the schema check against a live MySQL database and compare the resulting
 * tables with the column lists in Expected. The constructor points SQL2 at AUTOPROV_MYSQL, or a
 * local default, and drops every enum table, so each test starts from an empty schema. Assertions
 * read information_schema and SHOW CREATE TABLE through Columns, Schema and Query, each of which
 * opens its own connection.
 */
using System;
using System.Collections.Generic;
using HelpersAutoprov;
using HelpersObnorelPublic;
using MySqlConnector;
using Xunit;

namespace HelpersAutoprov.Tests
{
    /// <summary>
    /// Runs Queries.CheckDB.CheckMySQL against the database that AUTOPROV_MYSQL names.
    /// </summary>
    public class CheckDBTests
    {
        /// <summary>
        /// License table layout when checked with true; the third test strips the four shop columns
        /// from this string to get the layout for false.
        /// </summary>
        private const string LicenseColumns = "GUID,CustomerGUID,ShopCustomerGUID,ShopInvoiceGUID,ShopArticleGUID,CustomerNumber,InvoiceNumber,SchemeGUID,BrandID,RequestedOn,LicenseKey,LicenseCounter,Factor,IsActive,IsTestKey,LicenseDate,ValidUntil,Firstname,Lastname,Company,CustomerNumber2,CreatedDate,ChangedDate,RoboTimeStamp";

        /// <summary>
        /// Maps each table to its columns joined by commas in ordinal order; Schema iterates these
        /// keys too.
        /// </summary>
        private static readonly Dictionary<string, string> Expected = new Dictionary<string, string>
        {
            ["ninja_poll_reload"] = "GUID,SchemeGUID,PollActionID,GroupGUID,AccountGUID,PollDateLimit,CreatedDate,Deleted,RoboTimeStamp",
            ["ninja_poll_messages"] = "GUID,MessageEditorGUID,SchemeGUID,GroupGUID,AccountGUID,PollMessageID,MessageLevel,MessageDateLimit,CreatedDate,Deleted,RoboTimeStamp",
            ["ninja_poll_counter"] = "GUID,SchemeGUID,PollCount,CreatedDate,RoboTimeStamp",
            ["ninja_poll_incoming"] = "GUID,SchemeGUID,LICID,CreatedDate,RoboTimeStamp",
            ["ninja_schemes"] = "GUID,Description,active,isBrand,fetchUrlSequence,phoneId,disablePoll,priorPoll,pollTimer,pollIndex,brandId,setupTemplate,ACSActive,ACSServer,maxLicences,validUntil,forceDisplayName,forceUsername,forceAuthUsername,forcePassword,Deleted,RoboTimeStamp",
            ["ninja_db_logs"] = "GUID,agentGUID,callerFunction,dbTable,sqlQuery,CreatedDate,RoboTimeStamp",
            ["ninja_keys_license_codes"] = LicenseColumns,
            ["ninja_keys_license_codes_phoneids"] = "GUID,LicenseKey,PhoneId,MD5,PhoneStatus,SoftwareVersion,LocalIP,WinUser,LastVersionUpdate,CreatedDate,RoboTimeStamp",
            ["ninja_keys_license_codes_params"] = "GUID,LicenseCodeGUID,Params,CreatedDate,RoboTimeStamp",
            ["ninja_keys_license_codes_logs"] = "GUID,LicenseKey,PhoneId,SoftwareVersion,PhoneStatus,Reason,ReasonString,CreatedDate,RoboTimeStamp",
        };

        public CheckDBTests()
        {
            SQL2.ConnectionString = Environment.GetEnvironmentVariable("AUTOPROV_MYSQL")
                ?? "Server=localhost;Database=autoprov_test;User ID=autoprov;Password=autoprov";
            // xUnit builds a new instance per test, so this drop runs before every test.
            foreach (AutoprovConsts.dbTables table in Enum.GetValues<AutoprovConsts.dbTables>())
                Query("DROP TABLE IF EXISTS `" + DB.GetTableName(table) + "`");
        }

        [Fact]
        public void CreatesTheTenTablesOnAnEmptyDatabase()
        {
            Queries.CheckDB.CheckMySQL(true);

            foreach (KeyValuePair<string, string> table in Expected)
                Assert.Equal(table.Value, Columns(table.Key));
            // The count covers every table in the current database, so any extra table with a GUID
            // primary key raises it above 10.
            Assert.Equal("10", Query("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND COLUMN_NAME = 'GUID' AND COLUMN_KEY = 'PRI'"));
            // Only these four RoboTimeStamp columns carry a non-unique index; ORDER BY TABLE_NAME
            // fixes the alphabetical order of the string.
            Assert.Equal("ninja_db_logs.RoboTimeStamp,ninja_keys_license_codes.RoboTimeStamp,ninja_keys_license_codes_params.RoboTimeStamp,ninja_schemes.RoboTimeStamp",
                Query("SELECT GROUP_CONCAT(TABLE_NAME, '.', COLUMN_NAME ORDER BY TABLE_NAME) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND COLUMN_KEY = 'MUL'"));
            Assert.Equal("0", Query("SELECT COLUMN_DEFAULT FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'ninja_poll_messages' AND COLUMN_NAME = 'Deleted'"));
            // Inserting only GUID tests the defaults: PollCount must be 0 and RoboTimeStamp
            // filled, and IS NOT NULL yields 1, giving "0 1".
            Query("INSERT INTO ninja_poll_counter (GUID) VALUES ('a')");
            Assert.Equal("0 1", Query("SELECT CONCAT(PollCount, ' ', RoboTimeStamp IS NOT NULL) FROM ninja_poll_counter"));
        }

        [Fact]
        public void AddsMissingColumnsInPlaceAndASecondRunChangesNothing()
        {
            Queries.CheckDB.CheckMySQL(true);
            string created = Schema();
            // Columns dropped from the middle and the end must come back at their original
            // positions for the SHOW CREATE TABLE text to match.
            Query("ALTER TABLE ninja_keys_license_codes DROP COLUMN CustomerNumber2, DROP COLUMN CreatedDate");
            Query("ALTER TABLE ninja_keys_license_codes_params DROP COLUMN Params, DROP COLUMN CreatedDate, DROP COLUMN RoboTimeStamp");
            Query("ALTER TABLE ninja_db_logs DROP COLUMN RoboTimeStamp");

            Queries.CheckDB.CheckMySQL(true);
            Assert.Equal(created, Schema());
            // A run on a complete schema must leave it unchanged.
            Queries.CheckDB.CheckMySQL(true);
            Assert.Equal(created, Schema());
        }

        [Fact]
        public void LicenseTableGetsTheShopColumnsOnlyWithInternRequest()
        {
            Queries.CheckDB.CheckMySQL(false);
            // With false the shop columns are left out; a later run with true adds them right
            // after GUID.
            Assert.Equal(LicenseColumns.Replace("CustomerGUID,ShopCustomerGUID,ShopInvoiceGUID,ShopArticleGUID,", ""), Columns("ninja_keys_license_codes"));

            Queries.CheckDB.CheckMySQL(true);
            Assert.Equal(LicenseColumns, Columns("ninja_keys_license_codes"));
        }

        private static string Columns(string table)
        {
            // When no such table exists, GROUP_CONCAT returns NULL and Convert.ToString turns
            // DBNull into an empty string.
            return Query("SELECT GROUP_CONCAT(COLUMN_NAME ORDER BY ORDINAL_POSITION) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table", table);
        }

        private static string Schema()
        {
            string schema = "";
            foreach (string table in Expected.Keys)
            {
                using MySqlConnection connection = new MySqlConnection(SQL2.ConnectionString);
                connection.Open();
                using MySqlCommand command = new MySqlCommand("SHOW CREATE TABLE `" + table + "`", connection);
                using MySqlDataReader reader = command.ExecuteReader();
                // Column 1 of the row holds the full CREATE statement, so the joined text compares
                // columns, order, defaults and indexes.
                reader.Read();
                schema += reader.GetString(1) + "\n";
            }
            return schema;
        }

        private static string Query(string sql, string table = "")
        {
            using MySqlConnection connection = new MySqlConnection(SQL2.ConnectionString);
            connection.Open();
            using MySqlCommand command = new MySqlCommand(sql, connection);
            // Statements without @table ignore the parameter, so one helper serves every query.
            command.Parameters.AddWithValue("@table", table);
            return Convert.ToString(command.ExecuteScalar());
        }
    }
}
