/*
 * Checks the guidejs look-ups against the sample data: a guide's groups, the find-or-create of the
 * bz row, and each reference list, compared as a comma-joined column.
 */
using Xunit;

namespace iRs2.Tests;

public class GuideJSReadTests
{
    [Fact]
    public void GetGroupNo_answers_the_groups_of_the_guide()
    {
        var answer = Site.Json("guidejs_GetGroupNo", "{\"personid\":\"1\"}");
        Assert.Equal(Site.Group, Site.Column(answer, "groupno"));
        Assert.Equal("2026-12-05", Site.Column(answer, "enddate"));
    }

    [Fact]
    public void GetBzNo_makes_the_report_once_and_refuses_an_unknown_group()
    {
        string ibz = Site.Ibz();
        // A second call must return the same ibz, and the store must hold exactly one bz row for
        // the group and guide, which shows the insert ran once.
        Assert.Equal(ibz, Site.Ibz());
        Assert.Equal("1", Site.Sql($"SELECT count(*) FROM bz WHERE groupno = '{Site.Group}' AND personid = 1"));

        // An unknown groupno is refused before any bz row is created.
        var answer = Site.Json("guidejs_GetBzNo", "{\"groupno\":\"NOSUCH\",\"personid\":\"1\",\"person\":\"张导\"}");
        Assert.Equal(0, (int)answer["retcode"]!);
        Assert.Equal("团号不存在.", (string)answer["retmsg"]!);
    }

    [Theory]
    [InlineData("guidejs_GetSpot", "{}", "name", "故宫,长城")]
    [InlineData("guidejs_GetHotel", "{}", "name", "和平宾馆")]
    [InlineData("guidejs_GetObjType", "{}", "name", "餐厅,购物店")]
    [InlineData("guidejs_GetCar", "{}", "cd", "首汽车队,北旅车队")]
    [InlineData("guidejs_GetSpotPrice", "{\"jd\":\"2\"}", "crjg", "45")]
    [InlineData("guidejs_GetHotelPrice", "{\"hotel\":\"1\"}", "srjg", "320")]
    [InlineData("guidejs_GetObj", "{\"objtype\":\"1\"}", "name", "全聚德,东来顺")]
    [InlineData("guidejs_GetGuest", "{\"groupno\":\"BJ20261201\"}", "tel", "13900000001,13900000002")]
    [InlineData("guidejs_GetCarInfo", "{\"cd\":\"北旅车队\"}", "cph", "京B54321")]
    public void Lookups_answer_the_sample_rows(string type, string json, string field, string expected)
    {
        // The expected strings list rows in the order the answer returns them, so the order of the
        // sample rows matters.
        Assert.Equal(expected, Site.Column(Site.Json(type, json), field));
    }
}
