/*
 * Checks the Enums business rules: building enum rows from code, saving labels to the database and
 * reading them back, refreshing rows from code with stored labels, deleting enums, filling a combo
 * box and a tree of labels, and the fixed display list. Save stores "Label NAME" for every member
 * of one enum so that the other tests have known labels to expect.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BussinessRule;
using Data;
using DataAccess;
using Xunit;

public class EnumsTests
{
    private readonly Enums enums = new Enums();

    private static dsEnum.EnumRow[] All(dsEnum ds, string enumName)
    {
        return ds.Enum.Cast<dsEnum.EnumRow>().Where(r => r.EnumName == enumName).ToArray();
    }

    /// <summary>Stores labels "Label NAME" for the rows of one enum, as from code.</summary>
    private dsEnum Save(Type type)
    {
        var ds = new dsEnum();
        enums.GetAllEnumFormCode(ds);
        foreach (var row in All(ds, type.Name))
        {
            row.Display = "Label " + row.Name;
            Assert.True(new DaEnum().UpdateOrInsertEnum(row));
        }
        return ds;
    }

    [Fact]
    public void SaveAndReadLabels()
    {
        var ds = new dsEnum();
        Assert.True(enums.GetAllEnumFormCode(ds));
        // Rows for all enums built from code, 39 in total.
        Assert.Equal(39, ds.Enum.Count);
        Assert.Equal(Enum.GetNames(typeof(MemoStatus)), All(ds, "MemoStatus").Select(r => r.Name));
        // Rows from code carry Id -1, an empty label and the member's integer value.
        Assert.All(All(ds, "MemoStatus"), r => Assert.Equal(new object[] { -1, "", (int)Enum.Parse(typeof(MemoStatus), r.Name) }, new object[] { r.Id, r.Display, r.Value }));

        foreach (dsEnum.EnumRow row in ds.Enum)
        {
            row.Display = "Label " + row.Name;
        }
        Assert.True(enums.SaveEnumToDB(ds));
        var stored = new dsEnum();
        enums.GetAllEnumsFromDB(stored);
        Assert.Equal("Label Half_Done", stored.Enum.FindByEnumNameName("MemoStatus", "Half_Done").Display);
        Assert.Equal("Label Last_7_Days", stored.Enum.FindByEnumNameName("DateRange", "Last_7_Days").Display);

        var one = new dsEnum();
        Assert.True(enums.GetEnums(one, typeof(MemoStatus)));
        // GetEnums fills only the rows of the given enum; MemoStatus has nine members, with Done
        // at 16.
        Assert.Equal(All(one, "MemoStatus"), one.Enum.Cast<dsEnum.EnumRow>());
        Assert.Equal(9, one.Enum.Count);
        Assert.Equal(16, one.Enum.FindByEnumNameName("MemoStatus", "Done").Value);
        enums.GetEnums(one, typeof(TaskStatus));
        Assert.Equal(9, one.Enum.Count);
    }

    [Fact]
    public void RefreshFromDB()
    {
        Save(typeof(VersionStatus));
        new DaEnum().DeleteEnumByName("VersionType");
        var ds = new dsEnum();
        enums.GetAllEnumFormCode(ds);
        // Stored rows give their label and Id to the rows from code; VersionType, deleted from the
        // database above, keeps Id -1 and an empty label.
        enums.RefreshFromDB(ds);

        var deployed = ds.Enum.FindByEnumNameName("VersionStatus", "Deployed");
        Assert.Equal("Label Deployed", deployed.Display);
        Assert.True(deployed.Id > 0);
        Assert.All(All(ds, "VersionType"), r => Assert.Equal(new object[] { -1, "" }, new object[] { r.Id, r.Display }));
    }

    [Fact]
    public void DeleteEnum()
    {
        Save(typeof(DateRange));
        Save(typeof(UpLoadType));
        var ds = new dsEnum();
        enums.GetEnums(ds, typeof(DateRange));
        Assert.Equal(7, ds.Enum.Count);
        // DeleteEnum removes from the database the enums whose rows the set holds; UpLoadType is
        // removed by name instead.
        Assert.True(enums.DeleteEnum(ds));
        Assert.True(new DaEnum().DeleteEnumByName("UpLoadType"));

        var stored = new dsEnum();
        enums.GetAllEnumsFromDB(stored);
        Assert.Empty(All(stored, "DateRange"));
        Assert.Empty(All(stored, "UpLoadType"));
    }

    [Fact]
    public void SetEnumToCombox()
    {
        Save(typeof(AlarmStatus));
        // The combo box sits on a shown form so that it gets the binding context that a data-bound
        // SelectedValue needs.
        using (var form = new Form())
        {
            var cb = new ComboBox();
            form.Controls.Add(cb);
            form.Show();
            enums.SetEnumToCombox(typeof(AlarmStatus), cb);

            // Items show the stored labels, and SelectedValue is the member's value: index 2 is
            // All, with value 2.
            Assert.Equal(new[] { "Label Not_Set", "Label Set", "Label All" }, cb.Items.Cast<object>().Select(cb.GetItemText));
            cb.SelectedIndex = 2;
            Assert.Equal(2, cb.SelectedValue);
        }
    }

    [Fact]
    public void GetDisplay()
    {
        var display = new dsDisplay();
        enums.GetDisplay(display);
        // Six fixed rows valued 0 to 5 in order.
        Assert.Equal(new[] { "Telephone", "Fax", "Mobile", "Address", "Email", "Web" }, display._Display.Cast<dsDisplay.DisplayRow>().Select(r => r.Display));
        Assert.Equal(Enumerable.Range(0, 6), display._Display.Cast<dsDisplay.DisplayRow>().Select(r => r.Value));
    }
}
