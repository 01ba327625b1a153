/*
 * Persists per-machine synchronisation content and load times through stored procedures on the
 * DEVData3QA connection string, which is separate from the DataBase string the other classes use.
 * Content is written and read by machine name and time stamp. Each machine's last load time is
 * stored, and it is read back through an input-output parameter. Failures are published through
 * ExceptionManager and reported as false.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using System.Data.SqlClient;
using Data;

namespace DataAccess
{
    public class DaSycho
    {
        private string _conn = DataAccess.Properties.Settings.Default.DEVData3QA;
        public bool InsertOrUpdateSyncho(string machineName, string xml, DateTime timeStamp)
        {
            // The parameter array is built before the try, so only the database call itself is
            // guarded.
            SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter ( "@MachineName", machineName) ,
                    new SqlParameter("@TimeStamp", timeStamp),
                    new SqlParameter("@Content", xml)
                    };
            try
            {
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Syncho_InsertOrUpdate", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        /// <summary>
        /// 从数据库加载同步数据
        /// </summary>
        public bool LoadSyncho(string machineName, dsSycho sycho, DateTime timeStamp)
        {
            SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter ( "@MachineName", machineName) ,
                    new SqlParameter("@TimeStamp", timeStamp)
            };
            try
            {
                // Returned rows land in the Sycho table of the caller's dataset.
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Syncho_Load", sycho, new string[] { sycho.Sycho.TableName }, parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool UpdateLoadTime(string machineName, DateTime loadTime)
        {
            SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter ( "@MachineName", machineName) ,
                    new SqlParameter("@LoadTime", loadTime)
                    };
            try
            {
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_SynchoInfo_InsertOrUpdateLoadTime", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool LoadTime(string machineName, out DateTime loadTime)
        {
            // The out value must be assigned on every path. Starting at the current UTC time gives
            // it a defined value if the call fails, and that time is also sent in as the input
            // half of @LoadTime.
            loadTime = DateTime.UtcNow;
            SqlParameter p = new SqlParameter("@LoadTime", loadTime);
            p.Direction = ParameterDirection.InputOutput;
            SqlParameter[] parameter = new SqlParameter[] { 
                     p,
                    new SqlParameter("@MachineName", machineName) 
                    };
            try
            {
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_SynchoInfo_LoadTime", parameter);
                // The procedure's output replaces the input. If the parameter comes back as
                // DBNull, Convert.ToDateTime throws, the catch returns false, and loadTime keeps
                // the UTC time set above.
                loadTime = Convert.ToDateTime(p.Value);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

    }
}
