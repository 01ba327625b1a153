/*
 * Wraps calendar stored procedures in SQL Server for the typed dsCalendar dataset. Reads fill the
 * caller's Calendar table through SqlHelper.FillDataset, and writes turn each CalendarRow into
 * parameters and run a non-query. Every public call catches its own exceptions, publishes them
 * through ExceptionManager and reports failure as false instead of throwing. The batch overloads
 * loop over rows and delegate to the single-row methods, and IsExisted builds on
 * GetCalendarByIdGUID. The only state kept between calls is the connection string, so the methods
 * can be called in any order.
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
    public class DaCalendar
    {
        /// <summary>
        /// Connection string read from application settings when the instance is created; each
        /// SqlHelper call opens its own connection from it.
        /// </summary>
        private readonly String _conn = Settings.Default.DataBase;

        #region 私有方法

        /// <summary>
        /// Maps all eleven columns of one CalendarRow, so px_Calendar_Update and px_Calendar_Insert
        /// receive the same parameter set, Id included.
        /// </summary>
        private SqlParameter[] NewSqlParameter(dsCalendar.CalendarRow row)
        {
            return new[]
                       {
                           new SqlParameter("@id", row.Id),
                           new SqlParameter("@GUID", row.GUID),
                           new SqlParameter("@MemoGUID ", row.MemoGUID),
                           new SqlParameter("@Note", row.Note),
                           new SqlParameter("@StartDate", row.StartDate),
                           new SqlParameter("@EndDate", row.EndDate),
                           new SqlParameter("@Border", row.Border),
                           new SqlParameter("@Font", row.Font),
                           new SqlParameter("@Color", row.Color),
                           new SqlParameter("@dateCreated", row.DateCreated),
                           new SqlParameter("@dateLastChanged", row.DateLastChanged)
                       };
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Loads the calendar rows for one memo GUID into the caller's Calendar table; nothing here
        /// clears the dataset first, so new rows are added to what it already holds.
        /// </summary>
        public Boolean GetCalendarByMemoGuid(dsCalendar calendar, string memoGuid)
        {
            try
            {
                SqlParameter[] parms = new[]
                                {
                                    new SqlParameter("@MemoGUID", memoGuid)
                                };
                // The single result set is mapped onto the table named Calendar; a mismatch raises
                // an exception and the method returns false.
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Calendar_GetByMemoGUID", calendar, new[] { "Calendar" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// True only when the lookup succeeds and returns at least one row. A failed query counts
        /// as not existing, because GetCalendarByIdGUID swallows the error. A fresh dataset is
        /// used, so rows left in a caller's dataset cannot make the count positive.
        /// </summary>
        public Boolean IsExisted(string guid, int id)
        {
            var ds = new dsCalendar();
            if (GetCalendarByIdGUID(ds, guid, id) && ds.Calendar.Count > 0)
            {
                return true;
            }
            return false;
        }

        public Boolean GetCalendarByIdGUID(dsCalendar calendar, string guid, Int32 id)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@GUID", guid),
                                    new SqlParameter("@Id", id)
                                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Calendar_GetByIdGuid", calendar, new[] { "Calendar" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Updates each row in turn and discards the per-row results, so this returns true even
        /// when rows fail; those failures appear only in the published exceptions. An empty table
        /// sends nothing and still returns true.
        /// </summary>
        public Boolean UpdateCalendarByGUID(dsCalendar calendar)
        {
            foreach (dsCalendar.CalendarRow row in calendar.Calendar)
            {
                UpdateCalendarByGUID(row);
            }
            return true;
        }

        /// <summary>
        /// Sends every mapped column of the row to px_Calendar_Update. Returns false only when the
        /// mapping or the database call throws.
        /// </summary>
        public Boolean UpdateCalendarByGUID(dsCalendar.CalendarRow row)
        {
            try
            {
                SqlParameter[] parms = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Calendar_Update", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        }

        /// <summary>
        /// Same pattern as the update batch: each row goes to the single-row InsertCalendar, and
        /// the result is true whatever those calls report.
        /// </summary>
        public Boolean InsertCalendar(dsCalendar calendar)
        {
            foreach (dsCalendar.CalendarRow row in calendar.Calendar)
            {
                InsertCalendar(row);
            }
            return true;
        }

        public Boolean InsertCalendar(dsCalendar.CalendarRow row)
        {
            try
            {
                SqlParameter[] parms = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Calendar_Insert", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        }

        /// <summary>
        /// Deletes by each row's Id, not its GUID, with one database call per row. Like the other
        /// batch methods, it returns true regardless of the individual results.
        /// </summary>
        public Boolean DeleteCalendar(dsCalendar calendar)
        {
            foreach (dsCalendar.CalendarRow row in calendar.Calendar)
            {
                DeleteCalendarById(row.Id);
            }
            return true;
        }

        public Boolean DeleteCalendarById(Int32 id)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@id", id)
                                };
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Calendar_Delete", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Removes rows by GUID through px_Calendar_DeleteByGUID; no id is involved.
        /// </summary>
        public Boolean DeleteCalendarByGUID(string guid)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@guid", guid)
                                };
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Calendar_DeleteByGUID", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Passes the search text and a memo GUID to px_Calendar_Search and adds the matches to
        /// Calendar. How the text is matched is decided by the procedure.
        /// </summary>
        public Boolean SearchCalendar(dsCalendar calendar, string str, string memeGUID)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@str", str),
                                    new SqlParameter("@memoGUID", memeGUID)
                                };

                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Calendar_Search", calendar, new[] { "Calendar" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        #endregion
    }
}
