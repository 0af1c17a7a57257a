/*
 * Posts each kind of guide detail save and checks it through the ibz reads: the row itself, the
 * totals in GetZBData, the GetZBDJ list, a photo upload, the summary write and the refusals for an
 * unknown ibz. All tests share the one bz row of the sample group, so checks compare totals before
 * and after, or pick a row by a marker value.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace iRs2.Tests;

public class GuideJSSaveTests
{
    /// <summary>
    /// Adds the ibz, group and guide fields that every save posts, in the a=1&amp;b=2 form that
    /// Site.Form and Site.Fields split.
    /// </summary>
    static string Entry(string ibz, string fields) => $"ibz={ibz}&groupno={Site.Group}&{fields}&personid=1&person=张导";

    static JsonArray Rows(string type, string ibz) => Site.Json(type, $"{{\"ibz\":\"{ibz}\"}}")["data"]!.AsArray();

    /// <summary>
    /// GetZBData answers one row, and every column, including the djs count, is read as a double.
    /// </summary>
    static Dictionary<string, double> Sums(string ibz) =>
        Rows("guidejs_GetZBData", ibz).Single()!.AsObject().ToDictionary(p => p.Key, p => (double)p.Value!);

    static void Saved(JsonNode answer)
    {
        Assert.Equal(1, (int)answer["retcode"]!);
        Assert.Equal("保存成功.", (string)answer["retmsg"]!);
    }

    [Fact]
    public void A_spot_entry_shows_in_GetSpotZB()
    {
        string ibz = Site.Ibz();
        Saved(Site.Form("guidejs_j", Entry(ibz, "jd=2&crsl=3&crjg=45&zjmoney=135&qdh=SPOT-1")));
        // qdh SPOT-1 marks this save's row among earlier ones, and zjmoney is expected back as the
        // string 135.
        var row = Rows("guidejs_GetSpotZB", ibz).Single(r => (string?)r!["qdh"] == "SPOT-1")!;
        Assert.Equal("2", (string)row["jd"]!);
        Assert.Equal("135", (string)row["zjmoney"]!);
        Assert.Equal("张导", (string)row["person"]!);
    }

    // Each entry moves only its own sums in GetZBData; one with a 签单号 is a 单据 of its kind in GetZBDJ.
    [Theory]
    [InlineData("guidejs_j", "jd=1&crsl=2&crjg=60&zjmoney=120&qdmoney=100&xfmoney=20", "money_j=120&qdmoney=100&xfmoney=20&djs=1", "景点")]
    [InlineData("guidejs_f", "hotel=1&bzsl=1&bzjg=380&zjmoney=380&xfmoney=380", "money_f=380&xfmoney=380&djs=1", "酒店")]
    [InlineData("guidejs_c", "ct=1&cttype=1&crsl=5&crjg=10&zjmoney=50&qdmoney=50", "money_c=50&qdmoney=50&djs=1", "餐厅")]
    [InlineData("guidejs_car", "cd=首汽车队&cph=京A12345&cf=500&xfmoney=500", "money_car=500&xfmoney=500", null)]
    [InlineData("guidejs_qtzc", "lb=1&sl=3&dj=10&je=30&xfmoney=30", "money_qt=30&xfmoney=30&djs=1", "其他支出")]
    [InlineData("guidejs_dsdt", "rq=2026-12-02&fs=现金&xm=地接费&je=70", "money_d=70", null)]
    [InlineData("guidejs_qtsr", "lb=1&je=10&qdmoney=10", "qdmoney=10&djs=1", "其他收入")]
    [InlineData("guidejs_jd", "jd=2&kr=6&qdmoney=5&xfmoney=6", "qdmoney=5&xfmoney=6&djs=1", "加点")]
    [InlineData("guidejs_gw", "gwd=3&sl_d=1&sl_x=2&sl_l=3&jg=10", "money_rtf=60&djs=1", "购物")]
    public void Each_entry_moves_its_own_sums(string type, string fields, string moves, string? lb)
    {
        string ibz = Site.Ibz();
        var before = Sums(ibz);
        // When a kind should appear in GetZBDJ, qdh is set to the request type; that makes the row
        // count in djs and marks it for the lookup below.
        Saved(Site.Form(type, Entry(ibz, fields + (lb == null ? "" : "&qdh=" + type))));

        var expected = Site.Fields(moves).ToDictionary(m => m.Key, m => double.Parse(m.Value));
        // Every total is checked: a listed one must move by its amount, and GetValueOrDefault
        // gives 0 for the rest, so those must not move. For guidejs_gw this means money_rtf moves
        // by (1+2+3)*10 = 60.
        foreach (var (sum, value) in Sums(ibz))
        {
            Assert.Equal(before[sum] + expected.GetValueOrDefault(sum), value);
        }
        if (lb != null)
        {
            // lb is the kind name the GetZBDJ row must carry for the table that was saved.
            Assert.Contains(Rows("guidejs_GetZBDJ", ibz), r => (string)r!["lb"]! == lb && (string?)r["qdh"] == type);
        }
    }

    [Fact]
    public void A_photo_lands_in_the_folder_and_its_id_in_GetZBDJ()
    {
        string ibz = Site.Ibz();
        var form = new MultipartFormDataContent();
        foreach (var (name, value) in Site.Fields(Entry(ibz, "lb=2&zcsm=门票&je=8")))
        {
            form.Add(new StringContent(value), name);
        }
        // A few bytes posted as photo.jpg; the test only needs them to come back unchanged.
        byte[] photo = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 0xFF, 0xD9 };
        form.Add(new ByteArrayContent(photo), "photo", "photo.jpg");
        Saved(Site.Send("?type=guidejs_qtzc", form));

        // The only detail with a non-empty ph is this upload, and the file is expected at ph plus
        // .jpg in the folder that web.config names.
        var row = Rows("guidejs_GetZBDJ", ibz).Single(r => (string?)r!["ph"] is { Length: > 0 })!;
        Assert.Equal("其他支出", (string)row["lb"]!);
        Assert.Equal(photo, File.ReadAllBytes(Path.Combine(Site.PhotoFolder, (string)row["ph"]! + ".jpg")));
    }

    [Fact]
    public void The_summary_is_written_into_the_report()
    {
        string ibz = Site.Ibz();
        Saved(Site.Form("guidejs_zb", Entry(ibz, "djs=6&money_j=120&money_f=380&money_c=50&money_car=500&money_d=70&money_qt=30&money_rtf=60&hjmoney=1210&qdmoney=165&xfmoney=936")));
        // The read shows the posted totals as stored reals and 1 because zbdate is now set.
        Assert.Equal("6|120.0|500.0|1210.0|165.0|936.0|1",
            Site.Sql($"SELECT djs, money_j, money_car, hjmoney, qdmoney, xfmoney, zbdate IS NOT NULL FROM bz WHERE id = {ibz}"));
    }

    [Theory]
    [InlineData("guidejs_j")]
    [InlineData("guidejs_zb")]
    public void A_save_for_a_report_that_does_not_exist_is_refused(string type)
    {
        // Both a detail save and the summary are posted with ibz 999999 and must refuse it with
        // the same message.
        var answer = Site.Form(type, Entry("999999", "qdh=NONE"));
        Assert.Equal(0, (int)answer["retcode"]!);
        Assert.Equal("报账单不存在.", (string)answer["retmsg"]!);
    }
}
