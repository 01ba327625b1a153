/*
 * Reads and writes rows of the typed dsEnum table through stored procedures on the DataBase
 * connection string. Reads fill the caller's dataset in place. Writes send one procedure call per
 * row, with NewSqlParameter mapping a row's columns to parameters. Every database call is wrapped
 * so that an exception is published through ExceptionManager and turned into a false result
 * instead of propagating.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;

namespace DataAccess
{
    public class DaEnum
    {
        string _conn = DataAccess.Properties.Settings.Default.DataBase;
        /// <summary>
        /// Builds the five parameters for px_Enum_UpdateOrInsert from a row; SQL Server rejects a
        /// named argument that the procedure does not declare.
        /// </summary>
        private SqlParameter[] NewSqlParameter(dsEnum.EnumRow row)
        {
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@id", row.Id),
					new SqlParameter("@Name", row.Name),
					new SqlParameter("@Value ", row.Value),
					new SqlParameter("@Display", row.Display),
					new SqlParameter("@EnumName", row.EnumName)
					};
            return parameters;
        }

        /// <summary>
        /// 根据枚举名获取
        /// </summary>
        public bool GetEnumByEnumName(dsEnum enums, string enumName)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@EnumName", enumName)};
                // The table-name array maps the procedure's first result set onto the typed Enum
                // table, so rows land in enums.Enum rather than in a generic table.
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Enum_GetByEnumName", enums, new string[] { enums.Enum.TableName }, parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        /// <summary>
        /// 获取所有
        /// </summary>
        public bool GetEnumAll(dsEnum enums)
        {
            try
            {
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Enum_GetAll", enums, new string[] { enums.Enum.TableName });
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        /// <summary>
        /// 更改或添加记录
        /// </summary>
        public bool UpdateOrInsertEnum(dsEnum enums)
        {
            // Every row is attempted even after a failure, and result only records that some row
            // failed. For three rows where the second throws, all three calls still run and the
            // method returns false.
            bool result = true;
            foreach (dsEnum.EnumRow row in enums.Enum)
            {
                if (UpdateOrInsertEnum(row) == false)
                    result = false;
            }
            return result;
        }

        public bool UpdateOrInsertEnum(dsEnum.EnumRow row)
        {
            try
            {
                SqlParameter[] parameter = NewSqlParameter(row);
                // Whether the row is updated or inserted is decided inside px_Enum_UpdateOrInsert;
                // this side only passes the row's values, including Id.
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Enum_UpdateOrInsert", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }



        /// <summary>
        /// 删除
        /// </summary>
        public bool DeleteEnum(dsEnum enums)
        {
            // Each row is deleted by its Id through DeleteEnumById, which publishes its own
            // failures; the value returned here does not reflect them.
            foreach (dsEnum.EnumRow row in enums.Enum)
            {
                DeleteEnumById(row.Id);
            }
            return true;
        }

        public bool DeleteEnumById(int id)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@id", id)};
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Enum_DeleteById", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool DeleteEnumByName(string enumName)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@EnumName", enumName)};
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Enum_DeleteByEnumName", parameter);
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
