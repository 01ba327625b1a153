/*
 * Maps task records between the typed dsTask dataset and SQL Server stored procedures. Lookups and
 * searches fill the caller's Task table through SqlHelper.FillDataset. Updates and inserts map a
 * single TaskRow through NewSqlParameter into a non-query. Each method publishes any exception
 * through ExceptionManager and returns false rather than throwing. Unlike the calendar and memo
 * classes, the update and insert methods take a whole dataset but act only on its first row.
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
    public class DaTask
    {
        /// <summary>
        /// Connection string read from settings when the instance is created and passed to every
        /// SqlHelper call.
        /// </summary>
        private readonly String _conn = Settings.Default.DataBase;

        #region 私有方法

        /// <summary>
        /// Maps all thirteen columns of a TaskRow, including Id and ParentId, so px_Task_Update and
        /// px_Task_Insert receive an identical parameter set.
        /// </summary>
        private SqlParameter[] NewSqlParameter(dsTask.TaskRow row)
        {
            return new[]
                       {
                           new SqlParameter("@Id",row.Id),
                           new SqlParameter("@GUID",row.GUID),
                           new SqlParameter("@ParentId",row.ParentId),
                           new SqlParameter("@Status",row.Status),
                           new SqlParameter("@Type",row.Type),
                           new SqlParameter("@Priority",row.Priority),
                           new SqlParameter("@Subject",row.Subject),
                           new SqlParameter("@BeginTime",row.BeginTime),
                           new SqlParameter("@EndTime",row.EndTime),
                           new SqlParameter("@Task",row.Task),
                           new SqlParameter("@Description",row.Description),
                           new SqlParameter("@DateCreated",row.DateCreated),
                           new SqlParameter("@DateLastChanged", row.DateLastChanged)
                       };
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Fills Task from px_Task_GetByIdGuid with both id and guid; rows already in the dataset
        /// are kept.
        /// </summary>
        public Boolean GetTaskByIdGuid(dsTask task, int id, string guid)
        {
            try
            {
                SqlParameter[] parms = new[]
                                {
                                    new SqlParameter("@id", id),
                                    new SqlParameter("@guid", guid)
                                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Task_GetByIdGuid", task, new[] { "Task" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }
        
        public Boolean UpdateTaskById(dsTask task)
        {
            try
            {
                // Only the first row is used and any further rows are ignored. An empty table
                // throws on this index, and the catch turns that into false.
                dsTask.TaskRow row = task.Task[0];
                SqlParameter[] parms = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Task_Update", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        }

        public Boolean InsertTask(dsTask task)
        {
            try
            {
                // As in UpdateTaskById, only row 0 is inserted, and an empty table ends in false.
                dsTask.TaskRow row = task.Task[0];
                SqlParameter[] parms = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Task_Insert", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
            }
            return false;
        }

        /// <summary>
        /// Deletes a task by id through px_Task_Delete.
        /// </summary>
        public Boolean DeleteTaskById(Int32 id)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@id", id)
                                };
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Task_Delete", parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Passes status, type, priority and parent id to px_Task_GetByParam. How each value
        /// narrows the result is decided by the procedure.
        /// </summary>
        public Boolean GetTaskByParam(dsTask task, Int32 status, Int32 type, Int32 priority, Int32 parentId)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@status", status), 
                                    new SqlParameter("@type", type),
                                    new SqlParameter("@priority", priority),
                                    new SqlParameter("@parentId", parentId)
                                };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Task_GetByParam", task, new[] { "Task" }, parms);
                return true;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return false;
            }
        }

        /// <summary>
        /// Adds the tasks matching the search text from px_Task_Search to the Task table.
        /// </summary>
        public Boolean SearchTask(dsTask task, string str)
        {
            try
            {
                var parms = new[]
                                {
                                    new SqlParameter("@str", str)
                                };

                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Task_Search", task, new[] { "Task" }, parms);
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
