/*
 * Logs a guide in: LoginValid reads the person row by code, and PasswordValid checks the stored
 * value against the given password. On success the answer carries the person's id and name.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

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
        List<Dictionary<string, object>> lstRows = SQLHelper.Query("SELECT id, name, password FROM person WHERE code = ?", objRequest.usercode);
        // An unknown code and a wrong password get the same message, so the reply does not reveal
        // which one failed. If several rows share a code, only the first is checked.
        if (lstRows.Count == 0 || !PasswordValid(objRequest.password, lstRows[0]["password"] as string))
        {
            return Reply<LoginResponseInfo>(0, "用户名或密码错误.");
        }

        LoginResponseInfo objResponse = Reply<LoginResponseInfo>(1, "");
        objResponse.personid = lstRows[0]["id"].ToString();
        objResponse.person = (string)lstRows[0]["name"];
        return objResponse;
    }

    //person.password 存 PBKDF2-SHA256 的 次数$盐$哈希 (盐与哈希为 base64), 不存明文
    private static bool PasswordValid(string strPassword, string strStored)
    {
        // A null stored value becomes empty and splits into one part, so it fails the three-part
        // check instead of throwing.
        string[] arrPart = (strStored ?? "").Split('$');
        if (strPassword == null || arrPart.Length != 3)
        {
            return false;
        }

        // A non-numeric count or bad base64 in the stored value throws here instead of returning
        // false.
        using (Rfc2898DeriveBytes objKdf = new Rfc2898DeriveBytes(strPassword, Convert.FromBase64String(arrPart[1]), int.Parse(arrPart[0]), HashAlgorithmName.SHA256))
        {
            // Derives 32 bytes and compares them as base64 text, so the stored hash must encode
            // exactly 32 bytes.
            return Convert.ToBase64String(objKdf.GetBytes(32)) == arrPart[2];
        }
    }
}
