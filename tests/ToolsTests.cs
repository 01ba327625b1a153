/*
 * Checks the Tools helpers for Windows Forms controls: filling a table from an enum, choosing a
 * grid row, mapping sort orders, summing checked check boxes and tree nodes into bit masks,
 * finding and checking nodes, highlighting grid rows, and converting alarm times between seconds
 * and units. Grid builds a grid with a fixed Status column and a Priority that doubles from row to
 * row.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BussinessRule;
using Data;
using Xunit;

public class ToolsTests
{
    private readonly Tools tools = new Tools();

    /// <summary>
    /// Every row has Status 32 and Priority 8 &lt;&lt; i: row 0 gets 8, row 1 16, row 2 32.
    /// </summary>
    private static DataGridView Grid(int rows)
    {
        var gv = new DataGridView { AllowUserToAddRows = false };
        new Form().Controls.Add(gv);
        gv.Columns.Add("Status", "Status");
        gv.Columns.Add("Priority", "Priority");
        for (int i = 0; i < rows; i++)
        {
            gv.Rows.Add(32, 8 << i);
        }
        return gv;
    }

    [Fact]
    public void SetCombox()
    {
        var table = new DataTable();
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Value", typeof(int));
        table.Rows.Add("Existing", 99);
        tools.SetCombox(typeof(NotepadStatus), table);

        // One row per enum member is appended after the row already in the table.
        Assert.Equal(new object[] { "Existing", "Need Read", "Begining", "Half Read", "Almost Read", "Reading", "Finished", "Not Need Read" },
            table.Rows.Cast<DataRow>().Select(r => r[0]));
        Assert.Equal(new object[] { 99, 1, 2, 4, 8, 16, 32, 64 }, table.Rows.Cast<DataRow>().Select(r => r[1]));
    }

    [Fact]
    public void SeleteLastRow()
    {
        var gv = Grid(3);
        int selected = -1;
        // With -1 the last row (index 2) is selected.
        tools.SeleteLastRow(gv, ref selected);
        Assert.Equal(2, selected);
        Assert.True(gv.Rows[2].Selected);

        // An index past the end falls back to row 0, and on an empty grid the index stays -1.
        selected = 5;
        tools.SeleteLastRow(gv, ref selected);
        Assert.Equal(0, selected);
        Assert.True(gv.Rows[0].Selected);

        selected = -1;
        tools.SeleteLastRow(Grid(0), ref selected);
        Assert.Equal(-1, selected);
    }

    [Fact]
    public void GetSortParam()
    {
        Assert.Equal(ListSortDirection.Ascending, tools.GetSortParam(SortOrder.Ascending));
        Assert.Equal(ListSortDirection.Descending, tools.GetSortParam(SortOrder.Descending));
        // SortOrder.None maps to Descending.
        Assert.Equal(ListSortDirection.Descending, tools.GetSortParam(SortOrder.None));
    }

    [Fact]
    public void CheckBoxPanel()
    {
        var panel = new Panel();
        panel.Controls.AddRange(new Control[] { new CheckBox { Name = "cb4" }, new CheckBox { Name = "cb16" }, new CheckBox { Name = "cb1" } });
        tools.SelectAll(true, panel);
        Assert.All(panel.Controls.Cast<CheckBox>(), c => Assert.True(c.Checked));
        // The sum of the numbers in the names of checked boxes: 4 + 16 + 1 = 21, and unchecking
        // cb1 gives 20.
        Assert.Equal(21, tools.GetSelection(panel));
        ((CheckBox)panel.Controls[2]).Checked = false;
        Assert.Equal(20, tools.GetSelection(panel));
        tools.SelectAll(false, panel);
        Assert.Equal(0, tools.GetSelection(panel));
    }

    [Fact]
    public void IsHighlight()
    {
        var gv = Grid(2);
        // Column names and values are paired by position, and row 1 holds Status 32 and Priority
        // 16: a match in either column is enough, so "1,16" and "32,1" highlight the row while
        // "1,8" does not.
        Assert.True(tools.IsHighlight("Status,Priority", "1,16", gv, 1));
        Assert.True(tools.IsHighlight("Status,Priority", "32,1", gv, 1));
        Assert.False(tools.IsHighlight("Status,Priority", "1,8", gv, 1));
    }

    [Fact]
    public void SelectionTree()
    {
        var enums = new dsEnum();
        enums.Enum.AddEnumRow(-1, "AlarmStatus", "Set ", 1, "Alarm on");
        var tv = new TreeView { CheckBoxes = true };
        tools.FillSelectionTreeView(tv, typeof(TaskPriority), 0);
        // The dsEnum row gives AlarmStatus member Set the label "Alarm on"; the other members keep
        // their own names.
        tools.FillSelectionTreeView(tv, typeof(AlarmStatus), 1, enums);
        Assert.Equal(new[] { "TaskPriority", "AlarmStatus" }, tv.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(new[] { "Not_Set", "Alarm on", "All" }, tv.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));

        tools.InitTreeView(tv);
        Assert.True(tv.Nodes[1].Checked);
        // After InitTreeView checks every node, TaskPriority sums to 63 over its six bits, and
        // AlarmStatus to 0 + 1 + 2 = 3.
        Assert.Equal(63, tools.GetSelection(tv.Nodes[0]));
        Assert.Equal(3, tools.GetSelection(tv.Nodes[1]));

        tools.CheckNodeByText(tv, false, "Highest");
        tools.CheckNodeByName(tv, false, "Lowest");
        // Unchecking Highest and Lowest takes 33 from 63, leaving 30.
        Assert.Equal(30, tools.GetSelection(tv.Nodes[0]));
        Assert.Same(tv.Nodes[1].Nodes[1], tools.GetNodeByName(tv, "Set"));
        Assert.Same(tv.Nodes[1].Nodes[1], tools.GetNodeByText(tv, "Alarm on"));
        Assert.Same(tv.Nodes[1], tools.GetNodeByText(tv, "AlarmStatus"));
        Assert.Null(tools.GetNodeByText(tv, "Missing"));

        tv.Nodes[1].Checked = false;
        // Calling the AfterCheck handler by hand carries the parent's unchecked state down to its
        // children, so the sum becomes 0.
        tools.tvSelection_AfterCheck(tv, new TreeViewEventArgs(tv.Nodes[1]));
        Assert.Equal(0, tools.GetSelection(tv.Nodes[1]));
    }

    [Fact]
    public void GetAuthencatedKey()
    {
        Assert.Equal("{6F9619FF-8B86-D011-B42D-00CF4FC964FF}", Tools.GetAuthencatedKey());
    }

    [Fact]
    public void AlarmTimeUnits()
    {
        int timer;
        // The largest whole unit is chosen: 7200 seconds are 2 hours and 120 seconds are 2
        // minutes, while 90 seconds stay 90 seconds; GetTime gives the seconds in one unit, and an
        // unknown unit 7 gives 0.
        Assert.Equal(2, tools.GetTimeFromSeconds(7200, out timer));
        Assert.Equal(7200, 2 * tools.GetTime(timer));
        Assert.Equal(TimeCategory.Hours, (TimeCategory)timer);
        Assert.Equal(2, tools.GetTimeFromSeconds(120, out timer));
        Assert.Equal(TimeCategory.Minutes, (TimeCategory)timer);
        Assert.Equal(120, 2 * tools.GetTime(timer));
        Assert.Equal(90, tools.GetTimeFromSeconds(90, out timer));
        Assert.Equal(TimeCategory.Seconds, (TimeCategory)timer);
        Assert.Equal(90, 90 * tools.GetTime(timer));
        Assert.Equal(0, tools.GetTime(7));
    }
}
