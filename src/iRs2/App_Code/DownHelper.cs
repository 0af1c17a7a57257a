/*
 * Lists the download types and returns the whole content of the table a type names, with request
 * and response classes that carry only what these two methods use.
 */
using System;
using System.Collections.Generic;

public class GetDownTypeRequestInfo
{
}

public class GetDownTypeResponseInfo : ListResponseInfo
{
}

public class DownRequestInfo
{
    public string downtype { get; set; }
}

public class DownResponseInfo : ListResponseInfo
{
}

//基础数据下载:downtype的code即下载的表名
public class DownHelper : BaseHelper
{
    public GetDownTypeResponseInfo GetDownType(GetDownTypeRequestInfo objRequest)
    {
        return Rows<GetDownTypeResponseInfo>("SELECT code, name FROM downtype");
    }

    public DownResponseInfo DownloadData(DownRequestInfo objRequest)
    {
        // The table name is read back from the stored downtype row, not taken from the request, so
        // only codes present in downtype can be read.
        List<Dictionary<string, object>> lstRows = SQLHelper.Query("SELECT code FROM downtype WHERE code = ?", objRequest.downtype);
        if (lstRows.Count == 0)
        {
            return Reply<DownResponseInfo>(0, "下载类型不存在.");
        }
        // Returns every row and column of that table in one response.
        return Rows<DownResponseInfo>("SELECT * FROM " + lstRows[0]["code"]);
    }
}
