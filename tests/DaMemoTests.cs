/*
 * Checks the memo data access against a database shared by all tests. MemoRecords follows one pair
 * of rows through insert, read, update, synchronization and delete. MemoQueries inserts eleven
 * memos and runs the query methods and UpdateIterate over them. GetByParamRules shows how the
 * status, alarm status, time and category filters of GetMemoByParam combine. Searches use a unique
 * word, and the assertions look only at the rows the test itself inserted.
 */
using System;
using System.Linq;
using Data;
using DataAccess;
using Xunit;

public class DaMemoTests
{
    private readonly DaMemo da = new DaMemo();

    private static dsMemo.MemoRow[] All(dsMemo ds)
    {
        return ds.Memo.Cast<dsMemo.MemoRow>().ToArray();
    }

    /// <summary>
    /// Passes -1 as the Id so that the GUID selects the row; the result is null when no memo has
    /// that GUID.
    /// </summary>
    private dsMemo.MemoRow Read(string guid)
    {
        var ds = new dsMemo();
        Assert.True(da.GetMemoByIdGuid(ds, -1, guid));
        return All(ds).SingleOrDefault();
    }

    [Fact]
    public void MemoRecords()
    {
        var ds = new dsMemo();
        var first = Rows.Memo(ds, "First");
        var second = Rows.Memo(ds, "Second");
        Assert.True(da.InsertMemo(ds));

        var stored = Read(first.GUID);
        // The expected values are the defaults that Rows.Memo writes.
        Assert.Equal(new object[] { "First", "Office", "Ann", Rows.Time, "Text of First", 5, 10, 3, false, 2 },
            new object[] { stored.Subject, stored.Place, stored.People, stored.Time, stored.Memo, stored.AlarmInterval, stored.AlarmDuration, stored.AlarmCount, stored.IsIterate, stored.Category });
        Assert.True(da.IsExisted(second.GUID));
        Assert.False(da.IsExisted(Guid.NewGuid().ToString()));

        stored.Subject = "Changed";
        stored.IsIterate = true;
        Assert.True(da.UpdateMemoById(stored));
        Assert.Equal("Changed", Read(first.GUID).Subject);
        Assert.True(Read(first.GUID).IsIterate);

        var sync = new dsMemo();
        // This row reuses the second memo's GUID, so synchronizing must overwrite that memo, while
        // the "Added" row has a new GUID and must be inserted.
        Rows.Memo(sync, "Synchronized").GUID = second.GUID;
        var added = Rows.Memo(sync, "Added");
        Assert.True(da.SynchonizeMemo(sync));
        Assert.Equal("Synchronized", Read(second.GUID).Subject);
        Assert.Equal("Added", Read(added.GUID).Subject);

        Assert.True(da.DeleteMemoById(stored.Id));
        Assert.False(da.IsExisted(first.GUID));
    }

    [Fact]
    public void MemoQueries()
    {
        string word = Rows.Unique("Word");
        var ds = new dsMemo();
        var alarm = Rows.Memo(ds, word + " alarm", alarmStatus: 1);
        var plain = Rows.Memo(ds, "Plain " + word);
        // A last-change date 100 years ahead puts this memo first in GetRescentMemo below.
        plain.DateLastChanged = DateTime.Now.AddYears(100);
        var iterate = Rows.Memo(ds, "Iterate");
        iterate.IsIterate = true;
        // An iterating alarm three days ago at 8:30; UpdateIterate must move it to the next 8:30
        // after now, which is today's if that time is still ahead and otherwise tomorrow's.
        iterate.AlarmTime = DateTime.Today.AddDays(-3).AddHours(8).AddMinutes(30);
        // Eight fillers plus the three memos above make eleven rows, one more than the ten that
        // GetRescentMemo is expected to return.
        for (int i = 0; i < 8; i++)
        {
            Rows.Memo(ds, "Filler");
        }
        da.InsertMemo(ds);
        var calendar = new dsCalendar();
        Rows.Calendar(calendar, alarm.GUID, "Entry");
        new DaCalendar().InsertCalendar(calendar);

        var found = new dsMemo();
        Assert.True(da.GetMemoByParam(found, 2, 1, Rows.Time.AddDays(-1), Rows.Time.AddDays(1)));
        Assert.Contains(All(found), r => r.GUID == alarm.GUID);
        found = new dsMemo();
        // Alarm status 1 keeps only memos whose alarm is set, so the plain memo (alarm status 0)
        // is excluded, while the value 2 above admits both.
        Assert.True(da.GetMemoByParam(found, 1, 1, true, Rows.Time.AddDays(-1), Rows.Time.AddDays(1), 2));
        Assert.Contains(All(found), r => r.GUID == alarm.GUID);
        Assert.DoesNotContain(All(found), r => r.GUID == plain.GUID);

        found = new dsMemo();
        Assert.True(da.GetMemoAlarm(found, 1));
        Assert.Contains(All(found), r => r.GUID == alarm.GUID);
        Assert.DoesNotContain(All(found), r => r.GUID == plain.GUID);

        found = new dsMemo();
        Assert.True(da.GetMemoBuGUID(found, alarm.GUID));
        Assert.Equal(alarm.GUID, All(found).Single().GUID);
        // The linked calendar entry arrives in the Calendar table of the same dsMemo.
        Assert.Equal("Entry", found.Calendar.Cast<dsMemo.CalendarRow>().Single().Note);

        found = new dsMemo();
        // Both memos whose subject holds the word are found by the short overload; the longer one
        // with its extra filters leaves only the memo with the alarm.
        Assert.True(da.SearchMemo(found, word, false, Rows.Time, Rows.Time));
        Assert.Equal(2, found.Memo.Count);
        found = new dsMemo();
        Assert.True(da.SearchMemo(found, word, true, Rows.Time.AddDays(-1), Rows.Time.AddDays(1), 1, 1, 2));
        Assert.Equal(alarm.GUID, All(found).Single().GUID);

        found = new dsMemo();
        Assert.True(da.GetRescentMemo(found));
        Assert.Equal(10, found.Memo.Count);
        Assert.Equal(plain.GUID, found.Memo[0].GUID);

        Assert.True(da.UpdateIterate());
        var next = DateTime.Today.AddHours(8).AddMinutes(30);
        Assert.Equal(next > DateTime.Now ? next : next.AddDays(1), Read(iterate.GUID).AlarmTime);
        // A memo that does not iterate keeps its alarm time.
        Assert.Equal(Rows.Time, Read(alarm.GUID).AlarmTime);
    }

    [Fact]
    public void GetByParamRules()
    {
        var ds = new dsMemo();
        var ready = Rows.Memo(ds, "Ready", status: 1, alarmStatus: 1, category: 2);
        var done = Rows.Memo(ds, "Done", status: 16, alarmStatus: 0, category: 8);
        done.Time = Rows.Time.AddDays(30);
        da.InsertMemo(ds);

        // Filters the result down to this test's two rows and returns their subjects in table
        // order.
        Func<int, int, bool, int, string[]> find = (alarmStatus, status, enabledTime, cat) =>
        {
            var found = new dsMemo();
            Assert.True(da.GetMemoByParam(found, alarmStatus, status, enabledTime, Rows.Time.AddDays(-1), Rows.Time.AddDays(1), cat));
            return All(found).Where(r => r.GUID == ready.GUID || r.GUID == done.GUID).Select(r => r.Subject).ToArray();
        };
        // Status and category act as bit masks: 1+16 admits both Ready (1) and Done (16), and
        // alarm status 2 admits both alarm values.
        Assert.Equal(new[] { "Ready", "Done" }, find(2, 1 + 16, false, 2 + 8));
        // With status mask 16+4, Ready (status 1) is excluded.
        Assert.Equal(new[] { "Done" }, find(2, 16 + 4, false, 2 + 8));
        Assert.Equal(new[] { "Ready" }, find(1, 1 + 16, false, 2 + 8));
        Assert.Equal(new[] { "Done" }, find(0, 1 + 16, false, 2 + 8));
        // With the time filter on, only memos whose Time falls in the one-day window pass; Done is
        // 30 days later.
        Assert.Equal(new[] { "Ready" }, find(2, 1 + 16, true, 2 + 8));
        // Category mask 8+32 excludes Ready, whose category is 2.
        Assert.Equal(new[] { "Done" }, find(2, 1 + 16, false, 8 + 32));
    }
}
