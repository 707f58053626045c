/*
 * Names the ten tables of the auto-provisioning schema; the tests walk every member through
 * DB.GetTableName to drop each table before a run.
 */
namespace HelpersAutoprov
{
    public partial class AutoprovConsts
    {
        /// <summary>
        /// The database tables of the auto-provisioning system.
        /// </summary>
        public enum dbTables
        {
            ninja_poll_reload,
            ninja_poll_messages,
            ninja_poll_counter,
            ninja_poll_incoming,
            ninja_schemes,
            ninja_db_logs,
            ninja_keys_license_codes,
            ninja_keys_license_codes_phoneids,
            ninja_keys_license_codes_params,
            ninja_keys_license_codes_logs
        }
    }
}
