/*
 * Reads and writes memo records through SQL Server stored procedures, moving data between them and
 * the typed dsMemo dataset. Queries build a small parameter set and fill the caller's Memo table
 * with SqlHelper.FillDataset. Writes map a whole MemoRow through NewSqlParameter before a
 * non-query. Errors never escape: each method publishes the exception through ExceptionManager and
 * returns false, so callers rely on the boolean. Batch methods loop over the Memo table and call
 * the single-row overloads, while SynchonizeMemo stops at its first failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess.Properties;
using Microsoft.ApplicationBlocks.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Data;

namespace DataAccess
{
    public class DaMemo
    {
        /// <summary>
        /// Connection string taken from settings once per instance and handed to every SqlHelper
        /// call.
        /// </summary>
        private readonly String _conn = Settings.Default.DataBase;

        #region 私有方法

        /// <summary>
        /// Builds the twenty parameters for insert, update and synchronize from one MemoRow. All
        /// three procedures receive the same set, including id and guid.
        /// </summary>
        private SqlParameter[] NewSqlParameter(dsMemo.MemoRow row)
        {
            return new[]
                       {
                           new SqlParameter("@id", row.Id),
                           new SqlParameter("@guid", row.GUID),
                           new SqlParameter("@type", row.Type),
                           new SqlParameter("@status", row.Status),
                           new SqlParameter("@subject", row.Subject),
                           new SqlParameter("@place", row.Place),
                           new SqlParameter("@people", row.People),
                           new SqlParameter("@time", row.Time),
                           new SqlParameter("@memo", row.Memo),
                           new SqlParameter("@description", row.Description),
                           new SqlParameter("@alarmStatus", row.AlarmStatus),
                           new SqlParameter("@alarmTime", row.AlarmTime),
                           new SqlParameter("@alarmOffTime", row.AlarmOffTime),
                           new SqlParameter("@alarmInterval", row.AlarmInterval),
                           new SqlParameter("@alarmDuration", row.AlarmDuration),
                           new SqlParameter("@alarmCount", row.AlarmCount),
                           new SqlParameter("@isIterate", row.IsIterate),
                           new SqlParameter("@category", row.Category),
                           new SqlParameter("@dateCreated", row.DateCreated),
                           new SqlParameter("@dateLastChanged", row.DateLastChanged)
                       };
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Looks up by guid with a fixed id of -1 and reports true when any row comes back.
        /// GetMemoByIdGuid already catches database errors, and its false result is ignored here. A
        /// failed query therefore leaves the table empty and yields false, so the catch below only
        /// sees errors raised outside that call.
        /// </summary>
        public Boolean IsExisted(string guid)
        {
            try
            {
                var dsMemo = new dsMemo();
                GetMemoByIdGuid(dsMemo, -1, guid);
                if(dsMemo.Memo.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        } 

        /// <summary>
        /// Fills Memo from px_Memo_GetByIdGuid with both id and guid. Rows are added to the
        /// caller's dataset, which is not cleared first.
        /// </summary>
        public Boolean GetMemoByIdGuid(dsMemo memo, int id, string guid)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@id", id),
                                    new SqlParameter("@guid", guid)
                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_GetByIdGuid", memo, new[] { "Memo" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Runs the single-row update for each row and returns true regardless of their results; an
        /// empty table does nothing.
        /// </summary>
        public Boolean UpdateMemoById(dsMemo memo)
        {
            foreach (dsMemo.MemoRow row in memo.Memo)
            {
                UpdateMemoById(row);
            }
            return true;
        }

        /// <summary>
        /// Sends the full row to px_Memo_Update. Returns false only when the mapping or the
        /// database call throws.
        /// </summary>
        public Boolean UpdateMemoById(dsMemo.MemoRow row)
        {
            try
            {
                SqlParameter[] parms = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Memo_Update", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        }

        /// <summary>
        /// Inserts row by row through the single-row overload. Individual failures are published,
        /// but the batch still reports true.
        /// </summary>
        public Boolean InsertMemo(dsMemo memo)
        {
            foreach (dsMemo.MemoRow row in memo.Memo)
            {
                InsertMemo(row);
            }
            return true;
        }

        public Boolean InsertMemo(dsMemo.MemoRow row)
        {
            try
            {
                SqlParameter[] parms = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Memo_Insert", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        }

        /// <summary>
        /// Pushes each row to px_Memo_Synchonize, one call per row, with no transaction around the
        /// loop. The first failure publishes the error and returns false at once, so rows sent
        /// before it stay applied and rows after it are never sent. An empty table returns true.
        /// </summary>
        public Boolean SynchonizeMemo(dsMemo ds)
        {
            foreach (dsMemo.MemoRow row in ds.Memo)
            {
                try
                {
                    SqlParameter[] parms =NewSqlParameter(row);
                    SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure,
                                              "px_Memo_Synchonize", parms);
                }
                catch (Exception e)
                {
                    ExceptionManager.Publish(e);
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Deletes the memo with this id through px_Memo_Delete.
        /// </summary>
        public Boolean DeleteMemoById(Int32 id)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@id", id)
                                };
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Memo_Delete", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Passes alarm status, status, the enabledTime flag, lastTime, nowTime and category to
        /// px_Memo_GetByParam. The parameters are matched by name, so their order in the array does
        /// not matter.
        /// </summary>
        public Boolean GetMemoByParam(dsMemo memo, Int32 alarmStatus, Int32 status, Boolean enabledTime, DateTime lastTime, DateTime nowTime, Int32 category)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@status", status), 
                                    new SqlParameter("@alarmStatus", alarmStatus),
                                    new SqlParameter("@enabledTime", enabledTime),
                                    new SqlParameter("@lastTime", lastTime),
                                    new SqlParameter("@category", category),
                                    new SqlParameter("@nowTime", nowTime)
                                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_GetByParam", memo, new[] {"Memo"}, parms);
                return true;
            }
            catch(Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        public Boolean GetMemoByParam(dsMemo memo, Int32 alarmStatus, Int32 status, DateTime lastTime, DateTime nowTime)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@status", status), 
                                    new SqlParameter("@alarmStatus", alarmStatus),
                                    new SqlParameter("@lastTime", lastTime),
                                    new SqlParameter("@nowTime", nowTime)
                                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_GetByParam", memo, new[] { "Memo" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Fills Memo from px_Memo_GetAlarm, filtered by a single status value.
        /// </summary>
        public Boolean GetMemoAlarm(dsMemo memo, Int32 status)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@status", status), 
                                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_GetAlarm", memo, new[] { "Memo" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// The procedure's first result set goes into the Memo table and the second into the
        /// Calendar table of dsMemo. The order of the names in this array must therefore match the
        /// order of the result sets.
        /// </summary>
        public Boolean GetMemoBuGUID(dsMemo memo, string guid)
        {
            try
            {
                SqlParameter[] parms = new[]
                                {
                                    new SqlParameter("@Guid", guid)
                                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_GetByGUID", memo, new[] { "Memo", "Calendar" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Text search that sends only the string, the time flag and the two times. It omits the
        /// status, category and alarm filters that the longer overload sends to the same procedure.
        /// </summary>
        public Boolean SearchMemo(dsMemo memo, string str, Boolean enabledTime, DateTime lastTime, DateTime nowTime)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@str", str),
                                    new SqlParameter("@enabledTime", enabledTime),
                                    new SqlParameter("@lastTime", lastTime),
                                    new SqlParameter("@nowTime", nowTime)
                                };

                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_Search", memo, new[] { "Memo" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Same procedure as the shorter SearchMemo, but it also passes status, category and alarm
        /// status. Both overloads load into the Memo table.
        /// </summary>
        public Boolean SearchMemo(dsMemo memo, string str, Boolean enabledTime, DateTime lastTime, DateTime nowTime, Int32 alarmStatus, Int32 status, Int32 category)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@str", str),
                                    new SqlParameter("@enabledTime", enabledTime),
                                    new SqlParameter("@lastTime", lastTime),
                                    new SqlParameter("@nowTime", nowTime),
                                    new SqlParameter("@status", status),
                                    new SqlParameter("@category", category),
                                    new SqlParameter("@alarmStatus", alarmStatus)
                                };

                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_Search", memo, new[] { "Memo" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// px_Memo_GetRescent takes no parameters, so the SqlHelper overload without a parameter
        /// array is used.
        /// </summary>
        public bool GetRescentMemo(dsMemo memo)
        {
            try
            {
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Memo_GetRescent", memo, new[] { "Memo"});
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Runs px_Memo_UpdateIterate with no parameters and no dataset; the caller gets nothing
        /// back beyond the success flag.
        /// </summary>
        public Boolean UpdateIterate()
        {
            try
            {
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Memo_UpdateIterate");
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        }
        #endregion
    }
}
