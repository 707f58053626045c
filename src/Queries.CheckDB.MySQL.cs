/*
 * Describes the expected columns of ten MySQL tables and passes each description to
 * SQL2.CheckDBTable, one table at a time. CheckTables is the only non-private member and calls the
 * ten private builders in a fixed order. Each builder fills its own local ArrayList of TableField
 * objects, so no state is shared between them. Within a list, a field's third constructor argument
 * usually names the field added just before it, forming a chain from GUID down to RoboTimeStamp.
 * The useInternRequest flag only changes the license code table, where it adds four columns and
 * moves the link for CustomerNumber.
 */
using HelpersObnorelPublic;
using System.Collections;

namespace HelpersAutoprov
{
    public partial class Queries
    {
        public partial class CheckDB
        {
            private partial class MySQL : HelpersObnorelPublic.SQL2.MySQL.CheckDB
            {
                /// <summary>
                /// Runs the ten table checks below in order; useInternRequest goes on to the
                /// license code table.
                /// </summary>
                internal static void CheckTables(bool useInternRequest)
                {
                    // No call is wrapped in a try block, so an exception from any table check
                    // leaves CheckTables at once and the checks after it do not run; for example,
                    // a failure in schemes leaves db_logs and the four license tables unchecked.
                    poll_reload();
                    poll_messages();
                    poll_counter();
                    poll_incoming();
                    schemes();
                    db_logs();
                    // Only this call takes the flag; the other nine tables get the same column
                    // list whatever its value.
                    ninja_keys_license_codes(useInternRequest);
                    ninja_keys_license_codes_phoneids();
                    ninja_keys_license_codes_params();
                    ninja_keys_license_codes_logs();
                }

                /// <summary>
                /// Builds nine columns: the GUID column, four 32-character reference columns, two
                /// datetimes, a Deleted flag and RoboTimeStamp, each linked to the one before it.
                /// </summary>
                private static void poll_reload()
                {
                    // Every builder makes a new local list, so running one again or in another
                    // order rebuilds exactly the same description.
                    ArrayList fields = new ArrayList();
                    // Every table starts with this same six-argument GUID field, and it is the
                    // only field in the file whose sixth argument is true.
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("SchemeGUID", FieldType.MySQL_CHAR_32, "GUID"));
                    fields.Add(new TableField("PollActionID", FieldType.MySQL_CHAR_32, "SchemeGUID"));
                    fields.Add(new TableField("GroupGUID", FieldType.MySQL_CHAR_32, "PollActionID"));
                    fields.Add(new TableField("AccountGUID", FieldType.MySQL_CHAR_32, "GroupGUID"));
                    fields.Add(new TableField("PollDateLimit", FieldType.MySQL_DATETIME, "AccountGUID"));
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME, "PollDateLimit"));
                    // Deleted uses the three-argument form here, whereas poll_messages passes
                    // false and "0" as well for its Deleted column; copying a field between tables
                    // copies that difference too.
                    fields.Add(new TableField("Deleted", FieldType.MySQL_BOOL, "CreatedDate"));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "Deleted"));
                    // The list is complete before this call, so CheckDBTable sees all nine fields
                    // together; a field added after this line would not be part of the check.
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_poll_reload), fields);
                }

                /// <summary>
                /// Same shape as poll_reload, with a message editor reference, a message id, a
                /// level and a message date limit in place of the poll action and poll date limit.
                /// </summary>
                private static void poll_messages()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("MessageEditorGUID", FieldType.MySQL_CHAR_32, "GUID"));
                    fields.Add(new TableField("SchemeGUID", FieldType.MySQL_CHAR_32, "MessageEditorGUID"));
                    fields.Add(new TableField("GroupGUID", FieldType.MySQL_CHAR_32, "SchemeGUID"));
                    fields.Add(new TableField("AccountGUID", FieldType.MySQL_CHAR_32, "GroupGUID"));
                    fields.Add(new TableField("PollMessageID", FieldType.MySQL_CHAR_32, "AccountGUID"));
                    fields.Add(new TableField("MessageLevel", FieldType.TINYINT, "PollMessageID"));
                    fields.Add(new TableField("MessageDateLimit", FieldType.MySQL_DATETIME, "MessageLevel"));
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME, "MessageDateLimit"));
                    // Unlike poll_reload's Deleted, this field passes false and "0" as its fourth
                    // and fifth arguments, the same pair PollCount uses in poll_counter.
                    fields.Add(new TableField("Deleted", FieldType.MySQL_BOOL, "CreatedDate", false, "0"));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "Deleted"));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_poll_messages), fields);
                }

                /// <summary>
                /// Describes the per-scheme poll counter table.
                /// </summary>
                private static void poll_counter()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("SchemeGUID", FieldType.MySQL_CHAR_32, "GUID"));
                    // PollCount is the table's only numeric column; it is a MySQL_INT_32 and
                    // carries "0" as its fifth argument.
                    fields.Add(new TableField("PollCount", FieldType.MySQL_INT_32, "SchemeGUID", false, "0"));
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME, "PollCount"));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "CreatedDate"));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_poll_counter), fields);
                }

                /// <summary>
                /// LICID is a MySQL_VARCHAR_255 column rather than a 32-character column like the
                /// GUID references around it.
                /// </summary>
                private static void poll_incoming()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("SchemeGUID", FieldType.MySQL_CHAR_32, "GUID"));
                    fields.Add(new TableField("LICID", FieldType.MySQL_VARCHAR_255, "SchemeGUID"));
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME, "LICID"));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "CreatedDate"));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_poll_incoming), fields);
                }

                /// <summary>
                /// Builds the widest table here, twenty-two columns from GUID to RoboTimeStamp,
                /// each linked to the one added before it.
                /// </summary>
                private static void schemes()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("Description", FieldType.MySQL_VARCHAR_255, "GUID"));
                    fields.Add(new TableField("active", FieldType.MySQL_BOOL, "Description"));
                    fields.Add(new TableField("isBrand", FieldType.MySQL_BOOL, "active"));
                    fields.Add(new TableField("fetchUrlSequence", FieldType.TINYINT, "isBrand"));
                    fields.Add(new TableField("phoneId", FieldType.MySQL_VARCHAR_255, "fetchUrlSequence"));
                    fields.Add(new TableField("disablePoll", FieldType.MySQL_BOOL, "phoneId"));
                    fields.Add(new TableField("priorPoll", FieldType.MySQL_BOOL, "disablePoll"));
                    fields.Add(new TableField("pollTimer", FieldType.FLOAT, "priorPoll"));
                    fields.Add(new TableField("pollIndex", FieldType.TINYINT, "pollTimer"));
                    fields.Add(new TableField("brandId", FieldType.INT, "pollIndex"));
                    fields.Add(new TableField("setupTemplate", FieldType.MySQL_CHAR, "brandId"));
                    fields.Add(new TableField("ACSActive", FieldType.MySQL_BOOL, "setupTemplate"));
                    fields.Add(new TableField("ACSServer", FieldType.TEXT, "ACSActive"));
                    fields.Add(new TableField("maxLicences", FieldType.INT, "ACSServer"));
                    fields.Add(new TableField("validUntil", FieldType.MySQL_DATETIME, "maxLicences"));
                    fields.Add(new TableField("forceDisplayName", FieldType.MySQL_BOOL, "validUntil"));
                    fields.Add(new TableField("forceUsername", FieldType.MySQL_BOOL, "forceDisplayName"));
                    fields.Add(new TableField("forceAuthUsername", FieldType.MySQL_BOOL, "forceUsername"));
                    fields.Add(new TableField("forcePassword", FieldType.MySQL_BOOL, "forceAuthUsername"));
                    fields.Add(new TableField("Deleted", FieldType.MySQL_BOOL, "forcePassword"));
                    // RoboTimeStamp passes true as the fourth argument here, as it does in
                    // db_logs, the license code table and the params table; the four poll tables
                    // and the phone id and log tables leave that argument out.
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "Deleted", true));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_schemes), fields);
                }

                /// <summary>
                /// Every field after GUID uses a shorter constructor with no preceding field name.
                /// RoboTimeStamp fills the third position with an empty string so that it can still
                /// pass true as its fourth argument.
                /// </summary>
                private static void db_logs()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("agentGUID", FieldType.MySQL_CHAR_32));
                    fields.Add(new TableField("callerFunction", FieldType.MySQL_VARCHAR_255));
                    fields.Add(new TableField("dbTable", FieldType.MySQL_CHAR_32));
                    fields.Add(new TableField("sqlQuery", FieldType.TEXT));
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "", true));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_db_logs), fields);
                }

                /// <summary>
                /// Builds the license code table in one of two layouts, chosen by useInternRequest.
                /// </summary>
                private static void ninja_keys_license_codes(bool useInternRequest)
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));

                    // With the flag set, four 32-character customer and shop reference columns go
                    // straight after GUID, each linked to the one before.
                    if (useInternRequest)
                    {
                        fields.Add(new TableField("CustomerGUID", FieldType.MySQL_CHAR_32, "GUID"));
                        fields.Add(new TableField("ShopCustomerGUID", FieldType.MySQL_CHAR_32, "CustomerGUID"));
                        fields.Add(new TableField("ShopInvoiceGUID", FieldType.MySQL_CHAR_32, "ShopCustomerGUID"));
                        fields.Add(new TableField("ShopArticleGUID", FieldType.MySQL_CHAR_32, "ShopInvoiceGUID"));
                    }

                    // The ternary keeps the chain unbroken in both layouts. With the flag false
                    // the list runs GUID, CustomerNumber, InvoiceNumber and has 20 fields; with it
                    // true it runs GUID, CustomerGUID, ShopCustomerGUID, ShopInvoiceGUID,
                    // ShopArticleGUID, CustomerNumber and has 24. Renaming the last shop column
                    // means changing this branch as well.
                    fields.Add(new TableField("CustomerNumber", FieldType.MySQL_CHAR_32, useInternRequest ? "ShopArticleGUID" : "GUID"));
                    fields.Add(new TableField("InvoiceNumber", FieldType.MySQL_CHAR_32, "CustomerNumber"));
                    fields.Add(new TableField("SchemeGUID", FieldType.MySQL_CHAR_32, "InvoiceNumber"));
                    fields.Add(new TableField("BrandID", FieldType.MySQL_CHAR_32, "SchemeGUID"));
                    fields.Add(new TableField("RequestedOn", FieldType.MySQL_DATETIME, "BrandID"));
                    // LicenseKey is MySQL_CHAR here and in the phone id and log tables, so the
                    // three columns keep the same type only if they are changed together.
                    fields.Add(new TableField("LicenseKey", FieldType.MySQL_CHAR, "RequestedOn"));
                    fields.Add(new TableField("LicenseCounter", FieldType.INT, "LicenseKey"));
                    fields.Add(new TableField("Factor", FieldType.MySQL_FLOAT, "LicenseCounter"));
                    fields.Add(new TableField("IsActive", FieldType.MySQL_BOOL, "Factor"));
                    fields.Add(new TableField("IsTestKey", FieldType.MySQL_BOOL, "IsActive"));
                    fields.Add(new TableField("LicenseDate", FieldType.MySQL_DATETIME, "IsTestKey"));
                    fields.Add(new TableField("ValidUntil", FieldType.MySQL_DATETIME, "LicenseDate"));
                    fields.Add(new TableField("Firstname", FieldType.TEXT, "ValidUntil"));
                    fields.Add(new TableField("Lastname", FieldType.TEXT, "Firstname"));
                    fields.Add(new TableField("Company", FieldType.TEXT, "Lastname"));
                    fields.Add(new TableField("CustomerNumber2", FieldType.MySQL_CHAR_32, "Company"));
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME, "CustomerNumber2"));
                    fields.Add(new TableField("ChangedDate", FieldType.MySQL_DATETIME, "CreatedDate"));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "ChangedDate", true));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_keys_license_codes), fields);
                }

                private static void ninja_keys_license_codes_phoneids()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("LicenseKey", FieldType.MySQL_CHAR, "GUID"));
                    fields.Add(new TableField("PhoneId", FieldType.MySQL_VARCHAR_255, "LicenseKey"));
                    fields.Add(new TableField("MD5", FieldType.MySQL_CHAR_32, "PhoneId"));
                    // PhoneStatus is MySQL_TINY_INT here and in the log table below.
                    fields.Add(new TableField("PhoneStatus", FieldType.MySQL_TINY_INT, "MD5"));
                    fields.Add(new TableField("SoftwareVersion", FieldType.MySQL_CHAR, "PhoneStatus"));
                    fields.Add(new TableField("LocalIP", FieldType.MySQL_CHAR, "SoftwareVersion"));
                    fields.Add(new TableField("WinUser", FieldType.MySQL_VARCHAR_255, "LocalIP"));
                    fields.Add(new TableField("LastVersionUpdate", FieldType.MySQL_DATETIME, "WinUser"));
                    // CreatedDate and RoboTimeStamp use the two-argument constructor with no
                    // preceding field name, unlike the chained fields above them.
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_keys_license_codes_phoneids), fields);
                }

                /// <summary>
                /// Holds one TEXT parameter block per LicenseCodeGUID, in five fields chained from
                /// GUID through RoboTimeStamp.
                /// </summary>
                private static void ninja_keys_license_codes_params()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("LicenseCodeGUID", FieldType.MySQL_CHAR_32, "GUID"));
                    fields.Add(new TableField("Params", FieldType.TEXT, "LicenseCodeGUID"));
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME, "Params"));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP, "CreatedDate", true));
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_keys_license_codes_params), fields);
                }

                /// <summary>
                /// Uses the same types as the phone id table for LicenseKey, PhoneId,
                /// SoftwareVersion and PhoneStatus, and adds an INT Reason and a TEXT ReasonString.
                /// </summary>
                private static void ninja_keys_license_codes_logs()
                {
                    ArrayList fields = new ArrayList();
                    fields.Add(new TableField("GUID", FieldType.MySQL_CHAR_32, "", false, "", true));
                    fields.Add(new TableField("LicenseKey", FieldType.MySQL_CHAR, "GUID"));
                    fields.Add(new TableField("PhoneId", FieldType.MySQL_VARCHAR_255, "LicenseKey"));
                    // Here SoftwareVersion comes before PhoneStatus, the reverse of the phone id
                    // table, and the chain arguments follow this order.
                    fields.Add(new TableField("SoftwareVersion", FieldType.MySQL_CHAR, "PhoneId"));
                    fields.Add(new TableField("PhoneStatus", FieldType.MySQL_TINY_INT, "SoftwareVersion"));
                    fields.Add(new TableField("Reason", FieldType.INT, "PhoneStatus"));
                    fields.Add(new TableField("ReasonString", FieldType.TEXT, "Reason"));
                    // As in the phone id table, the last two fields carry no preceding field name.
                    fields.Add(new TableField("CreatedDate", FieldType.MySQL_DATETIME));
                    fields.Add(new TableField("RoboTimeStamp", FieldType.MySQL_AUTO_TIMESTAMP));
                    // This is the last check that CheckTables runs, so it runs only if the nine
                    // checks before it finished without throwing.
                    SQL2.CheckDBTable(DB.GetTableName(AutoprovConsts.dbTables.ninja_keys_license_codes_logs), fields);
                }
            }
        }
    }
}
