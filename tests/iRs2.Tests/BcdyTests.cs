/*
 * Exercises the Bcdy requests over HTTP against sample dispatch 1: reads of a guide's buses and
 * their driver, spots and passengers, then saves of a roll call, a spot record, an end flag and a
 * bz row, each checked by reading it back. The store is shared with other tests, so each check
 * picks its row by a value that only its own save writes.
 */
using Xunit;

namespace iRs2.Tests;

// The sample dispatch 1: guide 1 on 2026-12-11, bus "1" with passengers K001 and K002, spots 1 and 2.
public class BcdyTests
{
    /// <summary>
    /// JSON fragment naming dispatch 1 and bus 1, placed between braces by the requests that need
    /// both keys.
    /// </summary>
    const string Bus = "\"bcdy\":\"1\",\"ch\":\"1\"";

    /// <summary>
    /// Every successful save is expected to answer retcode 1 with the same message, whatever its
    /// type.
    /// </summary>
    static void Saved(string type, string fields)
    {
        var answer = Site.Form(type, fields);
        Assert.Equal(1, (int)answer["retcode"]!);
        Assert.Equal("保存成功.", (string)answer["retmsg"]!);
    }

    [Fact]
    public void BcdyInfo_answers_the_guides_buses_that_day()
    {
        var answer = Site.Json("BcdyInfo", "{\"personid\":\"1\",\"rq\":\"2026-12-11\"}");
        Assert.Equal("1", Site.Column(answer, "bcdy"));
        Assert.Equal("市区一日游", Site.Column(answer, "xl"));
        Assert.Equal("王师傅", Site.Column(answer, "driver"));
    }

    [Theory]
    [InlineData("Bcdypc", "{\"bcdy\":\"1\"}", "driver", "王师傅")]
    [InlineData("Bcdyspot", "{\"bcdy\":\"1\"}", "name", "故宫,长城")]
    [InlineData("Bcdydmperson", "{" + Bus + "}", "name", "孙三,李四")]
    public void Reads_answer_the_sample_dispatch(string type, string json, string field, string expected)
    {
        Assert.Equal(expected, Site.Column(Site.Json(type, json), field));
    }

    [Fact]
    public void A_roll_call_shows_in_Bcdydmpersoncx()
    {
        Saved("Bcdydm", "ch=1&driver=王师傅&bcdy=1&rq=2026-12-11&key=K001&mx=上车&flag=1&bz=准时");
        // Single on bz picks this save's row even when the bus has other roll calls.
        var row = Site.Json("Bcdydmpersoncx", "{" + Bus + "}")["data"]!.AsArray().Single(r => (string?)r!["bz"] == "准时")!;
        Assert.Equal("K001", (string)row["key"]!);
        Assert.Equal("上车", (string)row["mx"]!);
        Assert.Equal("1", (string)row["flag"]!);
    }

    [Fact]
    public void A_spot_record_shows_for_that_passenger_at_that_spot_only()
    {
        Saved("Bcdyjd", "ch=1&jd=2&bcdy=1&rq=2026-12-11&key=K002&xsfs=步行&sk=10:30&bz=已到");
        var atSpot = Site.Json("Bcdyjdperson", "{" + Bus + ",\"jd\":\"2\"}");
        // Both passengers are listed at the spot. The one without a record has no sk or xsfs, and
        // Column joins a missing value as an empty string, which gives the leading comma.
        Assert.Equal("K001,K002", Site.Column(atSpot, "key"));
        Assert.Equal(",10:30", Site.Column(atSpot, "sk"));
        Assert.Equal(",步行", Site.Column(atSpot, "xsfs"));
        // Spot 1 has no record for either passenger, so both values are empty and join to a single
        // comma.
        Assert.Equal(",", Site.Column(Site.Json("Bcdyjdperson", "{" + Bus + ",\"jd\":\"1\"}"), "sk"));
    }

    [Fact]
    public void Bcdyend_sets_js_on_the_bus()
    {
        Saved("Bcdyend", "ch=1&bcdy=1&rq=2026-12-11&js=1");
        Assert.Equal("1", Site.Column(Site.Json("Bcdypc", "{\"bcdy\":\"1\"}"), "js"));
        Assert.Equal("1", Site.Column(Site.Json("BcdyInfo", "{\"personid\":\"1\",\"rq\":\"2026-12-11\"}"), "js"));
    }

    [Fact]
    public void Bcdybz_saves_its_row()
    {
        Saved("Bcdybz", "ch=张导&bc=1&driver=王师傅&bcdy=1&rq=2026-12-11&dfmoney=100&tcmoney=20&mx=门票代付");
        // Site.Sql returns the sqlite3 shell's pipe-separated row, and the amounts read back with
        // .0.
        Assert.Equal("张导|1|王师傅|2026-12-11|100.0|20.0", Site.Sql("SELECT person, bc, driver, rq, dfmoney, tcmoney FROM bcdy_bz WHERE mx = '门票代付'"));
    }

    [Theory]
    [InlineData("Bcdybz", "ch=张导&bcdy=999&dfmoney=1")]
    [InlineData("Bcdyend", "ch=9&bcdy=1&js=1")]
    public void Saves_on_a_dispatch_or_bus_that_does_not_exist_are_refused(string type, string fields)
    {
        var answer = Site.Form(type, fields);
        Assert.Equal(0, (int)answer["retcode"]!);
        Assert.Equal("调度单不存在.", (string)answer["retmsg"]!);
    }
}
