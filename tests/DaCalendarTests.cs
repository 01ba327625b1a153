/*
 * Takes the calendar data access through one scenario under a fresh memo GUID: insert three
 * entries, read them by memo GUID and by Id, check existence, change a note, search for a unique
 * word with and without a memo filter, then delete by Id, by GUID and by data set. Each step
 * relies on the rows the earlier steps left.
 */
using System;
using System.Linq;
using Data;
using DataAccess;
using Xunit;

public class DaCalendarTests
{
    private readonly DaCalendar da = new DaCalendar();

    /// <summary>
    /// Keeps the order of the rows in the table, so comparisons against it also check the order the
    /// query returned.
    /// </summary>
    private static string[] Guids(dsCalendar ds)
    {
        return ds.Calendar.Cast<dsCalendar.CalendarRow>().Select(r => r.GUID).ToArray();
    }

    private dsCalendar ByMemo(string memoGuid)
    {
        var ds = new dsCalendar();
        Assert.True(da.GetCalendarByMemoGuid(ds, memoGuid));
        return ds;
    }

    [Fact]
    public void CalendarEntries()
    {
        string memo = Guid.NewGuid().ToString();
        string word = Rows.Unique("Note");
        var ds = new dsCalendar();
        var first = Rows.Calendar(ds, memo, word + " first");
        var second = Rows.Calendar(ds, memo, "second " + word);
        second.StartDate = Rows.Time.AddDays(-1);
        Rows.Calendar(ds, Guid.NewGuid().ToString(), word + " other memo");
        Assert.True(da.InsertCalendar(ds));

        var stored = ByMemo(memo);
        // The second entry starts a day earlier and comes first, so the expected order is by start
        // date; the entry under the other memo is left out.
        Assert.Equal(new[] { second.GUID, first.GUID }, Guids(stored));
        var entry = stored.Calendar[1];
        Assert.Equal(new object[] { memo, Rows.Time, Rows.Time.AddHours(2), 1, "Arial", -1 },
            new object[] { entry.MemoGUID, entry.StartDate, entry.EndDate, entry.Border, entry.Font, entry.Color });

        var byId = new dsCalendar();
        // A null GUID with an Id finds the row by Id alone.
        Assert.True(da.GetCalendarByIdGUID(byId, null, entry.Id));
        Assert.Equal(new[] { first.GUID }, Guids(byId));
        Assert.True(da.IsExisted(first.GUID, -1));
        Assert.False(da.IsExisted(Guid.NewGuid().ToString(), -1));

        entry.Note = "changed";
        Assert.True(da.UpdateCalendarByGUID(stored));
        Assert.Equal("changed", ByMemo(memo).Calendar[1].Note);

        var found = new dsCalendar();
        // The first entry's note became "changed" above, so the word now occurs only in the second
        // entry and in the entry under the other memo: 2 rows without a memo filter, 1 with it.
        Assert.True(da.SearchCalendar(found, word, null));
        Assert.Equal(2, found.Calendar.Count);
        found = new dsCalendar();
        Assert.True(da.SearchCalendar(found, word, memo));
        Assert.Equal(new[] { second.GUID }, Guids(found));

        Assert.True(da.DeleteCalendarById(entry.Id));
        Assert.Equal(new[] { second.GUID }, Guids(ByMemo(memo)));
        Assert.True(da.DeleteCalendarByGUID(second.GUID));
        Assert.Empty(ByMemo(memo).Calendar);

        // found still holds the second entry, which was already deleted by GUID, and the call
        // still returns true.
        Assert.True(da.DeleteCalendar(found));
        Assert.False(da.IsExisted(second.GUID, -1));
    }
}
