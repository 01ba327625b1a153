/*
 * Builds memo and calendar rows with every column set, so tests can compare what they read back
 * field by field. All rows share the fixed instant Time, a new GUID and Id -1. Each row is added
 * to its table before it is returned, so changes a caller makes afterwards still reach the insert.
 * Unique appends 32 hex digits to a prefix, so a search matches only the rows of the current run.
 */
using System;
using Data;

/// <summary>Rows with every field set, for the data access tests.</summary>
static class Rows
{
    public static readonly DateTime Time = new DateTime(2026, 3, 1, 10, 0, 0);

    /// <summary>
    /// The defaults are status 1, alarm status 0 and category 2; GetByParamRules overrides them to
    /// tell two rows apart.
    /// </summary>
    public static dsMemo.MemoRow Memo(dsMemo ds, string subject, int status = 1, int alarmStatus = 0, int category = 2)
    {
        var row = ds.Memo.NewMemoRow();
        row.Id = -1;
        row.GUID = Guid.NewGuid().ToString();
        row.Type = 1;
        row.Status = status;
        row.Subject = subject;
        row.Place = "Office";
        row.People = "Ann";
        row.Time = Time;
        row.Memo = "Text of " + subject;
        row.Description = "Description";
        row.AlarmStatus = alarmStatus;
        row.AlarmTime = Time;
        row.AlarmOffTime = Time.AddHours(1);
        row.AlarmInterval = 5;
        row.AlarmDuration = 10;
        row.AlarmCount = 3;
        row.IsIterate = false;
        row.Category = category;
        row.DateCreated = Time;
        row.DateLastChanged = Time;
        ds.Memo.AddMemoRow(row);
        return row;
    }

    public static dsCalendar.CalendarRow Calendar(dsCalendar ds, string memoGuid, string note)
    {
        var row = ds.Calendar.NewCalendarRow();
        row.Id = -1;
        row.GUID = Guid.NewGuid().ToString();
        row.MemoGUID = memoGuid;
        row.Note = note;
        row.StartDate = Time;
        // A two-hour span, which DaCalendarTests checks on read-back.
        row.EndDate = Time.AddHours(2);
        row.Border = 1;
        row.Font = "Arial";
        row.Color = -1;
        row.DateCreated = Time;
        row.DateLastChanged = Time;
        ds.Calendar.AddCalendarRow(row);
        return row;
    }

    public static string Unique(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N");
    }
}
