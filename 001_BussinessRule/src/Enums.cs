/*
 * Moves enum member data between code, a dsEnum data set, the database through DaEnum, and
 * WinForms combo boxes. GetAllEnumFormCode turns each member of the types array into a row with Id
 * -1 and an empty Display. RefreshFromDB then copies Display and Id from database rows that match
 * on enum name and member name. SaveEnumToDB passes a data set to DaEnum.UpdateOrInsertEnum.
 * GetEnums and SetEnumToCombox read the rows of one enum by its type name. Each method creates its
 * own DaEnum, so no connection state is kept between calls.
 */
using System;
using System.CodeDom;
using Data;
using DataAccess;
using System.Windows.Forms;

namespace BussinessRule
{
    public class Enums
    {
        /// <summary>
        /// Only these enum types get rows from GetAllEnumFormCode; each type's Name becomes the
        /// EnumName used in lookups.
        /// </summary>
        Type[] types = { typeof(DateRange), typeof(MemoStatus), typeof(AlarmStatus), typeof(MemoSelectedStatus), typeof(UpLoadType), typeof(MemoLoadType), typeof(MemoCategory), typeof(VersionStatus), typeof(VersionType) }; 
        /// <summary>
        /// Save Enums to DB
        /// </summary>
        /// <returns></returns>
        public bool SaveEnumToDB(dsEnum enums)
        {
            DaEnum da = new DaEnum();
            return da.UpdateOrInsertEnum(enums);
        }

        /// <summary>
        /// Delete  Enums From Db
        /// </summary>
        /// <param name="enums"></param>
        /// <returns></returns>
        public bool DeleteEnum(dsEnum enums)
        {
            DaEnum da = new DaEnum();        
            return da.DeleteEnum(enums);
        }

        /// <summary>
        /// Get All Enums From Db
        /// </summary>
        public void GetAllEnumsFromDB(dsEnum ds)
        {
            DaEnum da = new DaEnum();
            da.GetEnumAll(ds);
        }

        /// <summary>
        /// Get Enums from DB and Set to Combox
        /// </summary>
        public void SetEnumToCombox(Type type, ComboBox cb)
        {
            dsEnum ds = new dsEnum();
            DaEnum de = new DaEnum();
            // The lookup's return value is ignored, so the combo box is bound even when no rows
            // come back.
            de.GetEnumByEnumName(ds, type.Name);

            // The data source is the Enum table, so the members are its column names.
            cb.DataSource = ds.Enum;
            cb.DisplayMember = "Display";
            cb.ValueMember = "Value";
        }

        /// <summary>
        /// Refresh Enum from DB
        /// </summary>
        /// <param name="ds"></param>
        public void RefreshFromDB(dsEnum ds)
        {
            // Database rows go into a separate data set, so rows in ds are only updated and
            // database rows with no match in ds are not added.
            dsEnum d = new dsEnum();
            GetAllEnumsFromDB(d);

            dsEnum.EnumRow oldRow;
            foreach (dsEnum.EnumRow row in d.Enum)
            {
                // Matching uses the (EnumName, Name) key, not Value, so a row whose member name
                // differs finds no match and keeps its old Display.
                oldRow = ds.Enum.FindByEnumNameName(row.EnumName, row.Name);
                if (oldRow != null)
                {
                    oldRow.Display = row.Display;
                    // Replaces the Id of -1 that GetAllEnumFormCode gives rows built from code.
                    oldRow.Id = row.Id;
                }
            }
        }

        /// <summary>
        /// Get Enums from Global DB
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool GetEnums(dsEnum ds, Type type)
        {
            DaEnum da = new DaEnum();
            dsEnum enums = new dsEnum();
            // Merging happens only when the lookup reports success; on false, ds is left
            // unchanged.
            if (da.GetEnumByEnumName(enums, type.Name))
            {
                // DataSet.Merge matches rows on the table's primary key (EnumName, Name), so rows
                // already in ds are updated rather than added again.
                ds.Merge(enums);
                return true;
            }
            return false;
        }        

        /// <summary>
        /// Get Enums from Code
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public bool GetAllEnumFormCode(dsEnum ds)
        {
            dsEnum.EnumRow row;
            foreach (Type type in types)
            {
                // Unboxing each value to int works because every listed enum has the default int
                // underlying type.
                foreach (int value in System.Enum.GetValues(type))
                {
                    row = ds.Enum.NewEnumRow();
                    // Id stays -1 until RefreshFromDB copies the Id from a matching database row.
                    row.Id = -1;
                    row.EnumName = type.Name;
                    row.Name = System.Enum.GetName(type, value);
                    row.Value = value;
                    row.Display = string.Empty;
                    // The (EnumName, Name) primary key rejects a second row with the same pair, so
                    // ds should not already hold rows for these types.
                    ds.Enum.AddEnumRow(row);
                }
            }
            // Returns true on every completed run; a failing row add ends the call with an
            // exception instead.
            return true;
        }

        #region For Contact
        /// <summary>
        /// Appends six fixed contact kinds, valued 0 to 5 in order, after any rows already in the
        /// _Display table.
        /// </summary>
        public void GetDisplay(dsDisplay display)
        {
            dsDisplay.DisplayRow row = display._Display.NewDisplayRow();
            row.Display = "Telephone";
            row.Value = 0;
            display._Display.AddDisplayRow(row);
            row = display._Display.NewDisplayRow();
            row.Display = "Fax";
            row.Value = 1;
            display._Display.AddDisplayRow(row);
            row = display._Display.NewDisplayRow();
            row.Display = "Mobile";
            row.Value = 2;
            display._Display.AddDisplayRow(row);
            row = display._Display.NewDisplayRow();
            row.Display = "Address";
            row.Value = 3;
            display._Display.AddDisplayRow(row);
            row = display._Display.NewDisplayRow();
            row.Display = "Email";
            row.Value = 4;
            display._Display.AddDisplayRow(row);
            row = display._Display.NewDisplayRow();
            row.Display = "Web";
            row.Value = 5;
            display._Display.AddDisplayRow(row);
        } 
        #endregion
    }
}
