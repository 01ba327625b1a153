/*
 * Keeps a table of deployed versions keyed by version string and type, reading and writing through
 * stored procedures on the DataBase connection string. Queries fill the Version table of a
 * caller's dsVersion, and IsExisted builds a throwaway dataset to test for a match. The latest
 * version for a type comes back as an output parameter. Bulk update and insert walk the rows in
 * order and stop at the first failure, and every database error is published and returned as
 * false.
 */
using System;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Data;

namespace DataAccess
{
    public class DaVersion
    {
        string _conn = DataAccess.Properties.Settings.Default.DataBase;
        /// <summary>
        /// Maps all seven Version columns to same-named parameters; px_Version_Update and
        /// px_Version_Insert both receive the full set.
        /// </summary>
        private SqlParameter[] NewSqlParameter(dsVersion.VersionRow row)
        {
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@Id", row.Id),
					new SqlParameter("@Version", row.Version),
					new SqlParameter("@LastVersion", row.LastVersion),
					new SqlParameter("@DeployTime", row.DeployTime),
					new SqlParameter("@Type", row.Type),
					new SqlParameter("@Status", row.Status),
					new SqlParameter("@Description", row.Description)
					};
            return parameters;
        }

        /// <summary>
        /// 根据版本类型获取最新版本
        /// </summary>
        public bool GetLastDeployedVersion(out string lastVersion, int type)
        {
            // Assigned first so the out parameter has a value even when the call fails; on failure
            // the caller gets an empty string.
            lastVersion = string.Empty;
            try
            {
                SqlParameter p = new SqlParameter("@LastVersion", lastVersion);
                p.Direction = ParameterDirection.InputOutput;
                // An output string parameter whose input is empty would otherwise get size 0,
                // which SqlClient rejects for variable-length output. Values longer than 255
                // characters come back cut to 255.
                p.Size = 255;

                SqlParameter[] parameters = new SqlParameter[]{
					p,
					new SqlParameter("@Type", type)
					};

                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Version_GetLastVersion", parameters);
                // Convert.ToString turns a DBNull result into an empty string, so a type with no
                // version looks the same as an empty version string.
                lastVersion = Convert.ToString(p.Value);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        /// <summary>
        /// 获取所有版本
        /// </summary>
        public bool GetVersionByType(dsVersion version, int type)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@Type", type) };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Version_GetByType", version, new string[] { version.Version.TableName }, parameter);
                return true;            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool IsExisted(string version, int type)
        {
            dsVersion ver = new dsVersion();
            // A failed query is treated as not existing: false is returned both when no row
            // matches and when the lookup threw.
            if (GetVersionByVersionType(ver, version, type) && ver.Version.Count > 0)
                return true;
            return false;
        }
        public bool GetVersionByVersionType(dsVersion version, string ver, int type)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@Version", ver), new SqlParameter("@Type", type)};
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Version_GetByVersionType", version, new string[]{version.Version.TableName}, parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool UpdateVersionByVersionType(dsVersion version)
        {
            foreach (dsVersion.VersionRow row in version.Version)
            {
                // Stops at the first failing row. Rows before it stay updated, because each row is
                // its own procedure call with no shared transaction. For rows A, B and C with B
                // failing, A is saved and C is never tried.
                if (UpdateVersionByVersionType(row) == false)
                    return false;
            }
            return true;
        }
        public bool UpdateVersionByVersionType(dsVersion.VersionRow row)
        {
            try
            {
                SqlParameter[] parameter = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Version_Update", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool InsertVersion(dsVersion version)
        {
            foreach (dsVersion.VersionRow row in version.Version)
            {
                if (InsertVersion(row) == false)
                    return false;
            }
            return true;
        }

        public bool InsertVersion(dsVersion.VersionRow row)
        {
            try
            {
                SqlParameter[] parameter = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Version_Insert", parameter);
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
