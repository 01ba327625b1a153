/*
 * Checks version records and machine synchronization data. Versions builds a chain V1, V2, V3
 * under a random type and checks ordering, the last deployed version and an update of status.
 * Syncho checks that one machine's content replaces its earlier content, that loading returns only
 * other machines' newer rows, and that load times are stored per machine.
 */
using System;
using System.Linq;
using Data;
using DataAccess;
using Xunit;

public class DaVersionSychoTests
{
    [Fact]
    public void Versions()
    {
        var da = new DaVersion();
        // A random type keeps rows from earlier runs out of these assertions, since every query
        // here filters by type.
        int type = new Random().Next(100, int.MaxValue);
        var ds = new dsVersion();
        // V1 and V2 have status 4, V3 has 1; each row names its predecessor as LastVersion.
        ds.Version.AddVersionRow(-1, "V1", "", Rows.Time, type, 4, "first");
        ds.Version.AddVersionRow(-1, "V2", "V1", Rows.Time.AddDays(2), type, 4, "second");
        ds.Version.AddVersionRow(-1, "V3", "V2", Rows.Time.AddDays(4), type, 1, "ready");
        Assert.True(da.InsertVersion(ds));

        var stored = new dsVersion();
        Assert.True(da.GetVersionByType(stored, type));
        // Rows come newest deploy time first.
        Assert.Equal(new[] { "V3", "V2", "V1" }, stored.Version.Cast<dsVersion.VersionRow>().Select(r => r.Version));
        Assert.True(da.GetLastDeployedVersion(out string last, type));
        // The last deployed version is the newest row with status 4, so V2 until V3's status is
        // changed to 4 below.
        Assert.Equal("V2", last);

        var one = new dsVersion();
        Assert.True(da.GetVersionByVersionType(one, "V3", type));
        Assert.Equal(new object[] { 1, "V2", Rows.Time.AddDays(4), "ready" },
            new object[] { one.Version.Count, one.Version[0].LastVersion, one.Version[0].DeployTime, one.Version[0].Description });
        Assert.True(da.IsExisted("V3", type));
        Assert.False(da.IsExisted("V3", type + 1));

        one.Version[0].Status = 4;
        Assert.True(da.UpdateVersionByVersionType(one));
        da.GetLastDeployedVersion(out last, type);
        Assert.Equal("V3", last);

        // A type with no deployed version is expected to give true and an empty string.
        Assert.True(da.GetLastDeployedVersion(out last, type - 1));
        Assert.Equal("", last);
    }

    [Fact]
    public void Syncho()
    {
        var da = new DaSycho();
        string mine = Rows.Unique("Mine"), other = Rows.Unique("Other");
        Assert.True(da.InsertOrUpdateSyncho(other, "<old/>", Rows.Time));
        // Writing again for the same machine replaces the content and time, so only "<new/>" comes
        // back below.
        Assert.True(da.InsertOrUpdateSyncho(other, "<new/>", Rows.Time.AddHours(1)));

        Func<string, DateTime, string[]> load = (machine, since) =>
        {
            var ds = new dsSycho();
            Assert.True(da.LoadSyncho(machine, ds, since));
            return ds.Sycho.Cast<dsSycho.SychoRow>().Where(r => r.MachineName == other).Select(r => r.Content).ToArray();
        };
        // Only rows later than the given time and from machines other than the caller are
        // returned: at Rows.Time the row one hour later is found, at that hour itself it is not.
        Assert.Equal(new[] { "<new/>" }, load(mine, Rows.Time));
        Assert.Empty(load(mine, Rows.Time.AddHours(1)));
        Assert.Empty(load(other, Rows.Time));

        Assert.True(da.UpdateLoadTime(mine, Rows.Time));
        // The second call overwrites the first load time.
        Assert.True(da.UpdateLoadTime(mine, Rows.Time.AddDays(1)));
        Assert.True(da.LoadTime(mine, out DateTime loaded));
        Assert.Equal(Rows.Time.AddDays(1), loaded);
        // A machine with no stored load time gives false.
        Assert.False(da.LoadTime(other, out loaded));
    }
}
