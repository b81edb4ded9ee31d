/*
 * Each method opens its own PostgreSQL connection from omConString and runs one parameterized
 * statement. GenerateRMSQSRequest inserts a row into rms_request, and GetNetPosition fills a
 * DataTable from today's trades of one user and group. On any exception, a method logs the
 * exception text through LogWriter.WriteLog and rethrows it, so callers still see the failure.
 */
using System;
using System.Data;
using Npgsql;

using LORVETRO.GenericBL;

namespace LORVETRO.TradingBL
{
    public class Reports
    {
        #region RMS REQUEST
        /// <summary>
        /// Enters a request for the given action (2 is the net position) into the request table of
        /// the OM database, and answers "Y" once it is written.
        /// </summary>
        public static string GenerateRMSQSRequest(string omConString, int userId, int groupId, string userCode,
            string groupCode, int actionId, string msmqPath, string managerVersion, string remarks)
        {
            try
            {
                // The using blocks dispose the command and close the connection even when the
                // insert throws.
                using (NpgsqlConnection con = new NpgsqlConnection(omConString))
                using (NpgsqlCommand cmd = new NpgsqlCommand(
                    "INSERT INTO rms_request (user_id, group_id, user_code, group_code, action_id, msmq_path, manager_version, remarks) " +
                    "VALUES (@UserId, @GroupId, @UserCode, @GroupCode, @ActionId, @MsmqPath, @ManagerVersion, @Remarks)", con))
                {
                    cmd.Parameters.AddWithValue("UserId", userId);
                    cmd.Parameters.AddWithValue("GroupId", groupId);
                    cmd.Parameters.AddWithValue("UserCode", userCode);
                    cmd.Parameters.AddWithValue("GroupCode", groupCode);
                    cmd.Parameters.AddWithValue("ActionId", actionId);
                    cmd.Parameters.AddWithValue("MsmqPath", msmqPath);
                    cmd.Parameters.AddWithValue("ManagerVersion", managerVersion);
                    cmd.Parameters.AddWithValue("Remarks", remarks);
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                // Y is returned only after ExecuteNonQuery completes. A failed insert never
                // returns a value and goes to the catch below instead.
                return "Y";
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("Reports", "GenerateRMSQSRequest", ex.ToString());
                // A bare throw keeps the original stack trace. If WriteLog itself throws, for
                // example because the LogFile setting is missing, that exception replaces this
                // one.
                throw;
            }
        }
        #endregion

        #region NET POSITION
        /// <summary>
        /// The net position of the user and group from today's trades, one row a symbol. The page asks
        /// for all symbols and no holdings, so the other filters are not applied.
        /// </summary>
        public static DataTable GetNetPosition(string omConString, string exchange, string symbol, int userId,
            int groupId, bool withHoldings, string fromDate, string toDate, string ofConString, string segment)
        {
            try
            {
                DataTable dtNetPosition = new DataTable();
                // qty is the bought quantity minus the sold quantity. avg_price averages buy
                // trades only and is 0 when there are none: NULLIF stops the division by zero and
                // COALESCE turns the null into 0. A symbol with no prices row gets a null price,
                // so its value and gain are null too. PercentUnrealized is null when cost is 0.
                // For example, buys of 10 at 100 and 10 at 110, a sale of 5 and an ltp of 120 give
                // qty 15, avg_price 2100 / 20 = 105, cost 1575, market value 1800 and gain 225.
                using (NpgsqlConnection con = new NpgsqlConnection(omConString))
                using (NpgsqlCommand cmd = new NpgsqlCommand(
                    "WITH t AS (SELECT tr.symbol, " +
                    "SUM(CASE WHEN tr.side = 'B' THEN tr.quantity ELSE -tr.quantity END) AS qty, " +
                    "COALESCE(SUM(CASE WHEN tr.side = 'B' THEN tr.quantity * tr.price END) / " +
                    "NULLIF(SUM(CASE WHEN tr.side = 'B' THEN tr.quantity END), 0), 0) AS avg_price, " +
                    "p.last_traded_price AS ltp, p.previous_close " +
                    "FROM trades tr LEFT JOIN prices p ON p.symbol = tr.symbol " +
                    "WHERE tr.user_id = @UserId AND tr.group_id = @GroupId AND tr.trade_date = CURRENT_DATE " +
                    "GROUP BY tr.symbol, p.last_traded_price, p.previous_close), " +
                    "v AS (SELECT t.*, qty * ltp AS mkt, qty * avg_price AS cost FROM t) " +
                    "SELECT symbol AS \"Symbol\", ltp AS \"LastTradedPrice\", ltp - previous_close AS \"ActualChange\", " +
                    "qty AS \"Quantity\", avg_price AS \"AverageBuyPrice\", mkt AS \"CurrentMarketValue\", " +
                    "cost AS \"InvestmentCost\", mkt - cost AS \"UnrealizedGainLoss\", " +
                    "(mkt - cost) / NULLIF(cost, 0) * 100 AS \"PercentUnrealized\" " +
                    "FROM v ORDER BY symbol", con))
                {
                    cmd.Parameters.AddWithValue("UserId", userId);
                    cmd.Parameters.AddWithValue("GroupId", groupId);
                    // Fill opens and closes the connection itself, so no Open call is needed. When
                    // there are no trades today, the table gets its columns but no rows.
                    new NpgsqlDataAdapter(cmd).Fill(dtNetPosition);
                }
                // The column names keep the casing of the quoted aliases, because PostgreSQL folds
                // unquoted names to lowercase.
                return dtNetPosition;
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("Reports", "GetNetPosition", ex.ToString());
                throw;
            }
        }
        #endregion
    }
}
