/*
 * Gives the other helpers shared JSON conversion through JavaScriptSerializer and builders for the
 * response objects they return. Reply fills retcode and retmsg. Rows calls Reply with code 1, then
 * attaches the rows that SQLHelper.Query returns as data. Save first checks the owning record
 * through SQLHelper and only then inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

//应答:retcode 1为成功,0为拒绝或失败
public class ResponseInfo
{
    public int retcode { get; set; }
    public string retmsg { get; set; }
}

//列表应答,data为查询的行
public class ListResponseInfo : ResponseInfo
{
    public List<Dictionary<string, object>> data { get; set; }
}

//LoginHelper,DownHelper,GuideJSHelper,BcdyHelper共用的JSON序列化
public class BaseHelper
{
    public T DeSerialize<T>(string strJSON)
    {
        return new JavaScriptSerializer().Deserialize<T>(strJSON);
    }

    public string Serialize<T>(T obj)
    {
        return new JavaScriptSerializer().Serialize(obj);
    }

    /// <summary>
    /// The new() constraint lets one method build any response subtype, so each helper returns its
    /// own named type without its own constructor code.
    /// </summary>
    protected T Reply<T>(int intRetCode, string strRetMsg) where T : ResponseInfo, new()
    {
        T objResponse = new T();
        objResponse.retcode = intRetCode;
        objResponse.retmsg = strRetMsg;
        return objResponse;
    }

    protected T Rows<T>(string strSQL, params object[] objParams) where T : ListResponseInfo, new()
    {
        T objResponse = Reply<T>(1, "");
        objResponse.data = SQLHelper.Query(strSQL, objParams);
        return objResponse;
    }

    //写入一行并应答保存成功;objValues[0]为所属单据(strOwner表的id),单据不存在时拒绝
    protected T Save<T>(string strOwner, string strRefuse, string strTable, string strColumns, params object[] objValues) where T : ResponseInfo, new()
    {
        // Precondition: objValues must hold at least one value, and the first is both the owner id
        // looked up here and the first inserted column.
        if (SQLHelper.Query("SELECT id FROM " + strOwner + " WHERE id = ?", objValues[0]).Count == 0)
        {
            return Reply<T>(0, strRefuse);
        }
        // One ? is generated per value, so strColumns must name exactly objValues.Length columns
        // in the same order; with 8 values the list is eight ?s followed by the SQLite local
        // timestamp for createdate.
        SQLHelper.Execute("INSERT INTO " + strTable + " (" + strColumns + ", createdate) VALUES ("
            + string.Join(", ", Enumerable.Repeat("?", objValues.Length)) + ", datetime('now', 'localtime'))", objValues);
        return Reply<T>(1, "保存成功.");
    }
}
