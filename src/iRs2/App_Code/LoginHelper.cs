using System;
using System.Collections.Generic;

public class LoginRequestInfo
{
    public string usercode { get; set; }
    public string password { get; set; }
}

public class LoginResponseInfo : ResponseInfo
{
    public string personid { get; set; }
    public string person { get; set; }
}

//导游登录
public class LoginHelper : BaseHelper
{
    public LoginResponseInfo LoginValid(LoginRequestInfo objRequest)
    {
        List<Dictionary<string, object>> lstRows = SQLHelper.Query("SELECT id, name FROM person WHERE code = ? AND password = ?", objRequest.usercode, objRequest.password);
        if (lstRows.Count == 0)
        {
            return Reply<LoginResponseInfo>(0, "用户名或密码错误.");
        }

        LoginResponseInfo objResponse = Reply<LoginResponseInfo>(1, "");
        objResponse.personid = lstRows[0]["id"].ToString();
        objResponse.person = (string)lstRows[0]["name"];
        return objResponse;
    }
}
