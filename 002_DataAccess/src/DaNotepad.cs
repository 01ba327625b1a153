/*
 * Moves notepad records between SQL Server stored procedures and the typed dsNotepad dataset.
 * Lookups by id and GUID, by status, type, priority and subtype, or by search text fill the
 * Notepad table of a dataset the caller supplies. Update and insert take the first Notepad row and
 * send all fourteen of its columns through NewSqlParameter. Each method catches any exception,
 * publishes it through ExceptionManager and returns false, so callers learn of failures only
 * through the bool.
 */
using System;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Data;

namespace DataAccess
{
    public class DaNotepad
    {
        string _conn = DataAccess.Properties.Settings.Default.DataBase;
        /// <summary>
        /// Maps every column of a Notepad row to a parameter of the same name. Both the update and
        /// the insert procedure receive this full set, so a parameter added here must be accepted
        /// by both, since SQL Server rejects arguments a procedure does not declare.
        /// </summary>
        private SqlParameter[] NewSqlParameter(dsNotepad.NotepadRow row)
        {
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@Id", row.Id),
					new SqlParameter("@GUID", row.GUID),
					new SqlParameter("@Status", row.Status),
					new SqlParameter("@Type", row.Type),
					new SqlParameter("@SubType", row.SubType),
					new SqlParameter("@Priority", row.Priority),
					new SqlParameter("@Title", row.Title),
					new SqlParameter("@Link", row.Link),
					new SqlParameter("@BeginTime", row.BeginTime),
					new SqlParameter("@EndTime", row.EndTime),
					new SqlParameter("@Content", row.Content),
					new SqlParameter("@Description", row.Description),
					new SqlParameter("@DateCreated", row.DateCreated),
					new SqlParameter("@DateLastChanged", row.DateLastChanged)
					};
            return parameters;
        }


        public bool GetNotepadByIdGuid(dsNotepad article, int id, string guid)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter ( "@id", id),
                    new SqlParameter ( "@guid", guid) 
                    };
                // FillDataset fills the existing Notepad table, so rows already in the dataset
                // stay there unless the caller clears it first.
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Notepad_GetByIdGuid", article, new string[] { article.Notepad.TableName }, parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }
        public bool UpdateNotepadById(dsNotepad article)
        {
            try
            {
                // Only the first row is sent and any extra rows are ignored. An empty table throws
                // IndexOutOfRangeException here, which the catch publishes before returning false.
                dsNotepad.NotepadRow row = article.Notepad[0];
                SqlParameter[] parameter = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Notepad_Update", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool InsertNotepad(dsNotepad article)
        {
            try
            {
                // Follows the same single-row rule as UpdateNotepadById. Id and GUID are passed
                // from the row as they stand, and nothing the procedure produces is read back into
                // the row.
                dsNotepad.NotepadRow row = article.Notepad[0];
                SqlParameter[] parameter = NewSqlParameter(row);
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Notepad_Insert", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool DeleteNotepadById(int id)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@id", id)};
                SqlHelper.ExecuteNonQuery(_conn, CommandType.StoredProcedure, "px_Notepad_Delete", parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool GetNotepadByParam(dsNotepad article, int status, int type, int priority, int subType)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter ( "@status", status),
                    new SqlParameter ( "@type", type),
                    new SqlParameter ( "@priority", priority),
                    new SqlParameter ( "@subType", subType)
                    };
                // All four filters are always sent as integers; how each value is matched is left
                // to px_Notepad_GetByParam.
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Notepad_GetByParam", article, new string[] { article.Notepad.TableName }, parameter);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            return false;
        }

        public bool SearchNotepad(dsNotepad article, string str)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter ( "@str", str)
                    };
                SqlHelper.FillDataset(_conn, CommandType.StoredProcedure, "px_Notepad_Search", article, new string[] { article.Notepad.TableName }, parameter);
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
