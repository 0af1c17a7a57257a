/*
 * Covers login, the download type list, download itself, and the page's routing errors. Login is
 * tried with the right and a wrong password for dy001, and download with a listed table and an
 * unlisted one.
 */
using Xunit;

namespace iRs2.Tests;

public class LoginDownTests
{
    [Fact]
    public void Login_with_the_sample_guide_answers_his_id_and_name()
    {
        var answer = Site.Json("login", "{\"usercode\":\"dy001\",\"password\":\"123456\"}");
        Assert.Equal(1, (int)answer["retcode"]!);
        Assert.Equal("1", (string)answer["personid"]!);
        Assert.Equal("张导", (string)answer["person"]!);
        // The stored password must not contain the plain text, which holds because only the salted
        // hash form is stored.
        Assert.DoesNotContain("123456", Site.Sql("SELECT password FROM person WHERE code = 'dy001'"));
    }

    [Fact]
    public void Login_with_a_wrong_password_is_refused()
    {
        var answer = Site.Json("login", "{\"usercode\":\"dy001\",\"password\":\"654321\"}");
        Assert.Equal(0, (int)answer["retcode"]!);
        Assert.Equal("用户名或密码错误.", (string)answer["retmsg"]!);
    }

    [Fact]
    public void GetDownType_answers_the_downtype_rows()
    {
        Assert.Equal("spot,hotel,objtype,obj,car", Site.Column(Site.Json("GetDownType", "{}"), "code"));
    }

    [Fact]
    public void Down_answers_the_rows_of_the_table_the_type_names()
    {
        // car is one of the codes GetDownType lists, and down answers its rows.
        Assert.Equal("京A12345,京B54321", Site.Column(Site.Json("down", "{\"downtype\":\"car\"}"), "cph"));
    }

    [Fact]
    public void Down_refuses_a_table_that_is_not_a_downtype()
    {
        var answer = Site.Json("down", "{\"downtype\":\"person\"}");
        Assert.Equal(0, (int)answer["retcode"]!);
        Assert.Equal("下载类型不存在.", (string)answer["retmsg"]!);
        // A refusal carries no data field at all, not an empty list.
        Assert.Null(answer["data"]);
    }

    [Theory]
    [InlineData("", "请求字符串类型不能为空.")]
    [InlineData("?type=nosuchtype", "未知的请求类型.")]
    [InlineData("?type=login", "请求内容不能为空.")]
    public void The_page_refuses_requests_it_cannot_route(string query, string message)
    {
        // Send with no content posts an empty body, so the login type arrives with no JSON and is
        // refused.
        var answer = Site.Send(query);
        Assert.Equal(0, (int)answer["retcode"]!);
        Assert.Equal(message, (string)answer["retmsg"]!);
    }
}
