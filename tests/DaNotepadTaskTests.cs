/*
 * Checks the notepad and task data access: each test inserts a row titled with a unique word,
 * finds it by search, then checks reads by Id or GUID, the bit-mask filters of the GetByParam
 * methods, an update and a delete. The task test also adds a child row so that the parent filter
 * can be checked.
 */
using System;
using System.Linq;
using Data;
using DataAccess;
using Xunit;

public class DaNotepadTaskTests
{
    private static dsNotepad Notepad(string title)
    {
        var ds = new dsNotepad();
        // The four numbers after the GUID are read back below as Status 1, Type 4, SubType 8 and
        // Priority 8.
        ds.Notepad.AddNotepadRow(-1, Guid.NewGuid().ToString(), 1, 4, 8, 8, title, "http://localhost/" + title,
            Rows.Time, Rows.Time.AddDays(1), "Content", "Description", Rows.Time, Rows.Time);
        return ds;
    }

    private static dsTask Task(string subject, int parentId)
    {
        var ds = new dsTask();
        // parentId 0 marks a task with no parent; the child below gets the parent's stored Id.
        ds.Task.AddTaskRow(-1, Guid.NewGuid().ToString(), parentId, 1, 4, 8, subject, Rows.Time, Rows.Time.AddDays(1),
            "Task", "Description", Rows.Time, Rows.Time);
        return ds;
    }

    [Fact]
    public void NotepadRecords()
    {
        var da = new DaNotepad();
        string word = Rows.Unique("Title");
        Assert.True(da.InsertNotepad(Notepad(word)));
        // An empty data set gives false.
        Assert.False(da.InsertNotepad(new dsNotepad()));

        var found = new dsNotepad();
        Assert.True(da.SearchNotepad(found, word));
        var row = found.Notepad[0];
        Assert.Equal(new object[] { 1, 1, 4, 8, 8, "http://localhost/" + word, Rows.Time.AddDays(1), "Content" },
            new object[] { found.Notepad.Count, row.Status, row.Type, row.SubType, row.Priority, row.Link, row.EndTime, row.Content });
        var byId = new dsNotepad();
        Assert.True(da.GetNotepadByIdGuid(byId, row.Id, null));
        Assert.Equal(row.GUID, byId.Notepad[0].GUID);

        // Each argument is a bit mask, and the row is found only when its value's bit is in every
        // mask; note that priority comes before subType here.
        Func<int, int, int, int, bool> finds = (status, type, priority, subType) =>
        {
            var ds = new dsNotepad();
            Assert.True(da.GetNotepadByParam(ds, status, type, priority, subType));
            return ds.Notepad.Cast<dsNotepad.NotepadRow>().Any(r => r.GUID == row.GUID);
        };
        // Every mask holds the row's bit (1, 4, 8 and 8), so the row is found; each later call
        // misses one bit and fails.
        Assert.True(finds(1 + 2, 4 + 16, 8 + 1, 8 + 2));
        Assert.False(finds(2, 4, 8, 8));
        Assert.False(finds(1, 16, 8, 8));
        Assert.False(finds(1, 4, 16, 8));
        Assert.False(finds(1, 4, 8, 4));

        row.Title = "Changed " + word;
        Assert.True(da.UpdateNotepadById(found));
        byId = new dsNotepad();
        // The result is not asserted; the title check that follows covers the update.
        da.GetNotepadByIdGuid(byId, row.Id, null);
        Assert.Equal("Changed " + word, byId.Notepad[0].Title);

        Assert.True(da.DeleteNotepadById(row.Id));
        byId = new dsNotepad();
        da.GetNotepadByIdGuid(byId, row.Id, null);
        Assert.Equal(0, byId.Notepad.Count);
    }

    [Fact]
    public void TaskRecords()
    {
        var da = new DaTask();
        string word = Rows.Unique("Subject");
        Assert.True(da.InsertTask(Task(word, 0)));
        var found = new dsTask();
        Assert.True(da.SearchTask(found, word));
        var parent = found.Task[0];
        Assert.Equal(new object[] { 1, 0, 1, 4, 8, Rows.Time.AddDays(1), "Task" },
            new object[] { found.Task.Count, parent.ParentId, parent.Status, parent.Type, parent.Priority, parent.EndTime, parent.Task });
        Assert.True(da.InsertTask(Task(word + " child", parent.Id)));

        Func<int, int, int, int, string[]> find = (status, type, priority, parentId) =>
        {
            var ds = new dsTask();
            Assert.True(da.GetTaskByParam(ds, status, type, priority, parentId));
            return ds.Task.Cast<dsTask.TaskRow>().Where(r => r.Subject.StartsWith(word)).Select(r => r.Subject).ToArray();
        };
        // parentId -1 applies no parent filter, so parent and child are both found; passing the
        // parent's Id leaves only the child.
        Assert.Equal(new[] { word, word + " child" }, find(1 + 2, 4 + 8, 8 + 16, -1));
        Assert.Equal(new[] { word + " child" }, find(1, 4, 8, parent.Id));
        Assert.Empty(find(2, 4, 8, -1));
        Assert.Empty(find(1, 8, 8, -1));
        Assert.Empty(find(1, 4, 16, -1));

        parent.Subject = word + " changed";
        Assert.True(da.UpdateTaskById(found));
        var byId = new dsTask();
        Assert.True(da.GetTaskByIdGuid(byId, parent.Id, null));
        Assert.Equal(word + " changed", byId.Task[0].Subject);

        Assert.True(da.DeleteTaskById(parent.Id));
        byId = new dsTask();
        // After the delete, a read by GUID with Id -1 finds nothing.
        da.GetTaskByIdGuid(byId, -1, parent.GUID);
        Assert.Equal(0, byId.Task.Count);
    }
}
