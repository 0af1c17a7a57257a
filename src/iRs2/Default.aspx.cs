/*
 * Serves as a single HTTP endpoint that picks one operation from the "type" request value and
 * replies with JSON text. The JSON-style operations read a "JSON" field and turn it into a typed
 * request object with a helper (LoginHelper, DownHelper, GuideJSHelper or BcdyHelper). They then
 * call one helper method and serialize that method's response object as the reply. The form-style
 * operations instead read individual request fields, may save one uploaded file as a .jpg under
 * the folder named by the "file" connection string, and pass the strings to a GuideJSHelper or
 * BcdyHelper save method. Before each helper call, the static SQLHelper.ConnectionString is filled
 * from the "WS" connection string if it is still empty, so the first request in the process sets
 * it for all later requests. Each branch sets json_result, writes it and ends the response, while
 * WriteLog appends request, reply and error lines to a daily file in the application's log folder.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class _Default : System.Web.UI.Page
{
    /// <summary>
    /// Reply text for the current request. Each branch assigns it before calling Response.Write,
    /// and ASP.NET creates a new page instance for each request, so one request's value never
    /// carries over to the next.
    /// </summary>
    private string json_result = "{\"retcode\":{0},\"retmsg\":{1}}";
    /// <summary>
    /// Physical root folder of the application, resolved in Page_Load. While it is empty, WriteLog
    /// returns at once, so a failed lookup turns off logging rather than the request.
    /// </summary>
    private string m_ApplicationPath = "";

    /// <summary>
    /// Dispatches on "type" through a chain of independent if blocks, and each block ends the
    /// response. At most one branch therefore runs, and the order of the blocks does not matter as
    /// long as the type names stay distinct. The comparisons use == on strings, which is ordinal
    /// and case-sensitive. For example, "Login" matches nothing and gets the unknown-type reply at
    /// the end.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Resolving the root path may throw. The empty catch lets the request continue to its
        // reply, and because m_ApplicationPath stays "" in that case, every later WriteLog call
        // does nothing.
        try
        {
            m_ApplicationPath = Server.MapPath(Request.ApplicationPath);
        }
        catch
        {
        }

        // The Request indexer looks in the query string, then form fields, cookies and server
        // variables, and returns null when the key is absent. A type can therefore arrive by GET
        // or POST.
        string strType = Request["type"];

        // Null and empty are treated alike. Either one gets retcode 0 with a fixed message saying
        // the request type cannot be empty. Retcode 0 is the failure code used by every reply this
        // page builds itself.
        if (string.IsNullOrEmpty(strType))
        {
            json_result = "{\"retcode\":0,\"retmsg\":\"请求字符串类型不能为空.\"}";
            Response.Write(json_result);
            // Response.End stops the rest of the page from running. The return that follows keeps
            // this branch from falling through to the type checks below if End ever returns.
            Response.End();
            return;
        }

        // Login takes a JSON body that becomes a LoginRequestInfo. LoginHelper.LoginValid decides
        // the outcome, and its LoginResponseInfo, serialized, is the whole reply.
        if (strType == "login")
        {
            string strJSON = Request["JSON"];
            // The body check runs before any helper is created. A missing body therefore causes no
            // deserialization, no configuration read and no log line, only the fixed reply saying
            // the request content cannot be empty.
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                LoginHelper objLoginHelper = new LoginHelper();
                // Deserialization is the first step inside the try. Malformed JSON therefore goes
                // straight to the catch: the client gets the parser's exception message, and no
                // request line is logged.
                LoginRequestInfo objLoginRequestInfo = objLoginHelper.DeSerialize<LoginRequestInfo>(strJSON);
                // Unlike the other JSON branches, this branch logs only a fixed label and never
                // the submitted body.
                WriteLog("login请求", true);

                // SQLHelper.ConnectionString is static and shared by every request in the process.
                // It is read from the "WS" entry only while it equals the empty string, so the
                // first request that gets here fixes it for the process lifetime. If "WS" is
                // missing from configuration, the collection indexer returns null, the
                // .ConnectionString access throws, and the catch turns this into an error reply.
                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // This runs after the connection string step, so any database access through
                // SQLHelper inside the helper sees the configured value. The returned object is
                // serialized unchanged, so its fields define the reply format.
                LoginResponseInfo objLoginResponseInfo = objLoginHelper.LoginValid(objLoginRequestInfo);
                json_result = objLoginHelper.Serialize<LoginResponseInfo>(objLoginResponseInfo);
                // The complete serialized reply is logged, so whatever the login response contains
                // also appears in the daily log file.
                WriteLog("login返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                // Any exception from deserialization, configuration or the helper is turned into
                // retcode 0, with the exception's Message as retmsg. The same text is also logged
                // under the login error label.
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("login错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            // Write and End sit after the try/catch so that success and failure share one exit. In
            // classic ASP.NET, End aborts the thread with a ThreadAbortException; keeping it
            // outside the try stops the catch above from reporting that abort as an error.
            Response.End();
            return;
        }


        // Same JSON pattern, using DownHelper: the body becomes a GetDownTypeRequestInfo, and
        // DownHelper.GetDownType returns the GetDownTypeResponseInfo that is sent back.
        if (strType == "GetDownType")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                DownHelper objDownHelper = new DownHelper();
                GetDownTypeRequestInfo objGetDownTypeRequestInfo = objDownHelper.DeSerialize<GetDownTypeRequestInfo>(strJSON);
                // From here on, the JSON branches log the raw body. The log call comes after
                // deserialization, so only bodies that parsed successfully are recorded as
                // requests.
                WriteLog("GetDownType请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The connection string is guaranteed to be set by this point, because the check
                // above runs on every request and not only the first.
                GetDownTypeResponseInfo objGetDownTypeResponseInfo = objDownHelper.GetDownType(objGetDownTypeRequestInfo);
                json_result = objDownHelper.Serialize<GetDownTypeResponseInfo>(objGetDownTypeResponseInfo);
                WriteLog("GetDownType返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("GetDownType错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Also served by DownHelper, but through DownloadData with a DownRequestInfo. The whole
        // serialized reply is logged, so a large download result produces an equally large log
        // line.
        if (strType == "down")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                DownHelper objDownHelper = new DownHelper();
                // A new DownHelper is created for each request, so no helper state carries over
                // between requests handled by this page.
                DownRequestInfo objDownRequestInfo = objDownHelper.DeSerialize<DownRequestInfo>(strJSON);
                WriteLog("down请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                DownResponseInfo objDownResponseInfo = objDownHelper.DownloadData(objDownRequestInfo);
                json_result = objDownHelper.Serialize<DownResponseInfo>(objDownResponseInfo);
                WriteLog("down返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("down错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // The guidejs_Get* branches from here on share one GuideJSHelper shape. Each deserializes
        // its own request type, logs the type label and body, makes sure the connection string is
        // set, calls the Get method of the same name and serializes the matching response type.
        // This one pairs GetGroupNoRequestInfo with GetGroupNo.
        if (strType == "guidejs_GetGroupNo")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                // The generic type argument must match the request class the helper method
                // expects. Passing a different Info type here would deserialize the JSON into the
                // wrong shape without any error at this point.
                GetGroupNoRequestInfo objGetGroupNoRequestInfo = objGuideJSHelper.DeSerialize<GetGroupNoRequestInfo>(strJSON);
                WriteLog("guidejs_GetGroupNo请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // GetGroupNo receives only the deserialized object. Nothing from the raw request
                // other than the JSON body reaches the helper in this branch.
                GetGroupNoResponseInfo objGetGroupNoResponseInfo = objGuideJSHelper.GetGroupNo(objGetGroupNoRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetGroupNoResponseInfo>(objGetGroupNoResponseInfo);
                WriteLog("guidejs_GetGroupNo返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetGroupNo错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetBzNo uses GetBzNoRequestInfo and GetBzNo, and GetBzNoResponseInfo is what the
        // client receives.
        if (strType == "guidejs_GetBzNo")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetBzNoRequestInfo objGetBzNoRequestInfo = objGuideJSHelper.DeSerialize<GetBzNoRequestInfo>(strJSON);
                WriteLog("guidejs_GetBzNo请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The helper's result is serialized with the same GuideJSHelper instance that
                // deserialized the request. Both directions therefore use that helper's JSON
                // conventions.
                GetBzNoResponseInfo objGetBzNoResponseInfo = objGuideJSHelper.GetBzNo(objGetBzNoRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetBzNoResponseInfo>(objGetBzNoResponseInfo);
                WriteLog("guidejs_GetBzNo返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetBzNo错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }


        // guidejs_GetSpot follows the same shape through GetSpotRequestInfo, GetSpot and
        // GetSpotResponseInfo.
        if (strType == "guidejs_GetSpot")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                // If the body parses but lacks fields GetSpot needs, the parse still succeeds
                // here. Any failure then comes from inside the helper and reaches the client
                // through the catch below.
                GetSpotRequestInfo objGetSpotRequestInfo = objGuideJSHelper.DeSerialize<GetSpotRequestInfo>(strJSON);
                WriteLog("guidejs_GetSpot请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetSpotResponseInfo objGetSpotResponseInfo = objGuideJSHelper.GetSpot(objGetSpotRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetSpotResponseInfo>(objGetSpotResponseInfo);
                WriteLog("guidejs_GetSpot返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetSpot错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetSpotPrice uses GetSpotPriceRequestInfo and GetSpotPrice. The type string must
        // be matched exactly, because "guidejs_GetSpot" is a separate branch and the comparison is
        // whole-string, not prefix.
        if (strType == "guidejs_GetSpotPrice")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetSpotPriceRequestInfo objGetSpotPriceRequestInfo = objGuideJSHelper.DeSerialize<GetSpotPriceRequestInfo>(strJSON);
                WriteLog("guidejs_GetSpotPrice请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The reply is logged after serialization, so the log shows exactly the text sent
                // to the client.
                GetSpotPriceResponseInfo objGetSpotPriceResponseInfo = objGuideJSHelper.GetSpotPrice(objGetSpotPriceRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetSpotPriceResponseInfo>(objGetSpotPriceResponseInfo);
                WriteLog("guidejs_GetSpotPrice返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetSpotPrice错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetSpotZB pairs GetSpotZBRequestInfo with GetSpotZB and returns
        // GetSpotZBResponseInfo.
        if (strType == "guidejs_GetSpotZB")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetSpotZBRequestInfo objGetSpotZBRequestInfo = objGuideJSHelper.DeSerialize<GetSpotZBRequestInfo>(strJSON);
                WriteLog("guidejs_GetSpotZB请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetSpotZBResponseInfo objGetSpotZBResponseInfo = objGuideJSHelper.GetSpotZB(objGetSpotZBRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetSpotZBResponseInfo>(objGetSpotZBResponseInfo);
                WriteLog("guidejs_GetSpotZB返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetSpotZB错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetZBDJ goes through GetZBDJRequestInfo and GetZBDJ and returns
        // GetZBDJResponseInfo.
        if (strType == "guidejs_GetZBDJ")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetZBDJRequestInfo objGetZBDJRequestInfo = objGuideJSHelper.DeSerialize<GetZBDJRequestInfo>(strJSON);
                WriteLog("guidejs_GetZBDJ请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // As in every branch, an exception thrown here skips the success log line, and
                // only the error line with ex.Message is written.
                GetZBDJResponseInfo objGetZBDJResponseInfo = objGuideJSHelper.GetZBDJ(objGetZBDJRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetZBDJResponseInfo>(objGetZBDJResponseInfo);
                WriteLog("guidejs_GetZBDJ返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetZBDJ错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetZBData uses GetZBDataRequestInfo, GetZBData and GetZBDataResponseInfo.
        if (strType == "guidejs_GetZBData")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetZBDataRequestInfo objGetZBDataRequestInfo = objGuideJSHelper.DeSerialize<GetZBDataRequestInfo>(strJSON);
                WriteLog("guidejs_GetZBData请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetZBDataResponseInfo objGetZBDataResponseInfo = objGuideJSHelper.GetZBData(objGetZBDataRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetZBDataResponseInfo>(objGetZBDataResponseInfo);
                WriteLog("guidejs_GetZBData返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetZBData错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetHotel deserializes a GetHotelRequestInfo and returns GetHotel's
        // GetHotelResponseInfo.
        if (strType == "guidejs_GetHotel")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetHotelRequestInfo objGetHotelRequestInfo = objGuideJSHelper.DeSerialize<GetHotelRequestInfo>(strJSON);
                WriteLog("guidejs_GetHotel请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetHotelResponseInfo objGetHotelResponseInfo = objGuideJSHelper.GetHotel(objGetHotelRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetHotelResponseInfo>(objGetHotelResponseInfo);
                WriteLog("guidejs_GetHotel返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetHotel错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetHotelPrice is handled by GetHotelPriceRequestInfo and GetHotelPrice. Like the
        // spot pair, it is a separate exact-match branch from guidejs_GetHotel.
        if (strType == "guidejs_GetHotelPrice")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetHotelPriceRequestInfo objGetHotelPriceRequestInfo = objGuideJSHelper.DeSerialize<GetHotelPriceRequestInfo>(strJSON);
                WriteLog("guidejs_GetHotelPrice请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetHotelPriceResponseInfo objGetHotelPriceResponseInfo = objGuideJSHelper.GetHotelPrice(objGetHotelPriceRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetHotelPriceResponseInfo>(objGetHotelPriceResponseInfo);
                WriteLog("guidejs_GetHotelPrice返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetHotelPrice错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }


        // guidejs_GetGuest maps to GetGuestRequestInfo, GetGuest and GetGuestResponseInfo.
        if (strType == "guidejs_GetGuest")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetGuestRequestInfo objGetGuestRequestInfo = objGuideJSHelper.DeSerialize<GetGuestRequestInfo>(strJSON);
                WriteLog("guidejs_GetGuest请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetGuestResponseInfo objGetGuestResponseInfo = objGuideJSHelper.GetGuest(objGetGuestRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetGuestResponseInfo>(objGetGuestResponseInfo);
                WriteLog("guidejs_GetGuest返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetGuest错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }


        // guidejs_GetObjType deserializes a GetObjTypeRequestInfo for GetObjType.
        if (strType == "guidejs_GetObjType")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetObjTypeRequestInfo objGetObjTypeRequestInfo = objGuideJSHelper.DeSerialize<GetObjTypeRequestInfo>(strJSON);
                WriteLog("guidejs_GetObjType请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetObjTypeResponseInfo objGetObjTypeResponseInfo = objGuideJSHelper.GetObjType(objGetObjTypeRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetObjTypeResponseInfo>(objGetObjTypeResponseInfo);
                WriteLog("guidejs_GetObjType返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetObjType错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetObj uses GetObjRequestInfo and GetObj, returning GetObjResponseInfo.
        if (strType == "guidejs_GetObj")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetObjRequestInfo objGetObjRequestInfo = objGuideJSHelper.DeSerialize<GetObjRequestInfo>(strJSON);
                WriteLog("guidejs_GetObj请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetObjResponseInfo objGetObjResponseInfo = objGuideJSHelper.GetObj(objGetObjRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetObjResponseInfo>(objGetObjResponseInfo);
                WriteLog("guidejs_GetObj返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetObj错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetCar pairs GetCarRequestInfo with GetCar.
        if (strType == "guidejs_GetCar")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetCarRequestInfo objGetCarRequestInfo = objGuideJSHelper.DeSerialize<GetCarRequestInfo>(strJSON);
                WriteLog("guidejs_GetCar请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetCarResponseInfo objGetCarResponseInfo = objGuideJSHelper.GetCar(objGetCarRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetCarResponseInfo>(objGetCarResponseInfo);
                WriteLog("guidejs_GetCar返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetCar错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_GetCarInfo uses GetCarInfoRequestInfo and GetCarInfo, the last GuideJSHelper
        // lookup branch before the form-style save branches.
        if (strType == "guidejs_GetCarInfo")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GetCarInfoRequestInfo objGetCarInfoRequestInfo = objGuideJSHelper.DeSerialize<GetCarInfoRequestInfo>(strJSON);
                WriteLog("guidejs_GetCarInfo请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                GetCarInfoResponseInfo objGetCarInfoResponseInfo = objGuideJSHelper.GetCarInfo(objGetCarInfoRequestInfo);
                json_result = objGuideJSHelper.Serialize<GetCarInfoResponseInfo>(objGetCarInfoResponseInfo);
                WriteLog("guidejs_GetCarInfo返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_GetCarInfo错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // The first form-style branch. There is no JSON body and no emptiness check, so each field
        // is read on its own, and a missing one reaches SaveGuideJS_J as null rather than being
        // rejected here.
        if (strType == "guidejs_j")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strJD = Request["jd"];
                string strCrsl = Request["crsl"];
                string strCrjg = Request["crjg"];
                string strEtsl = Request["etsl"];
                string strEtjg = Request["etjg"];
                string strLrsl = Request["lrsl"];
                string strLrjg = Request["lrjg"];
                string strZjmoney = Request["zjmoney"];
                string strXsmoney = Request["xsmoney"];
                string strQdmoney = Request["qdmoney"];
                string strXfmoney = Request["xfmoney"];
                string strQdh = Request["qdh"];
                // The "file" connection string holds a folder path, not a database connection. If
                // that entry is missing, the property access throws and the request fails through
                // the catch before anything is saved.
                string appath = System.Configuration.ConfigurationManager.ConnectionStrings["file"].ConnectionString;
                string ph = "";
                // Only Request.Files[0] is saved, even if more files are posted. When nothing is
                // uploaded, ph stays "" and the helper receives that empty string as the file
                // identifier.
                if (Request.Files.Count > 0)
                {
                    // A new GUID gives each upload a distinct name, so two requests cannot
                    // overwrite each other's image. The value is the 36-character hyphenated form,
                    // and the file becomes that name followed by .jpg.
                    ph = Guid.NewGuid().ToString();//获取唯一标识
                    HttpPostedFile file = Request.Files[0];
                    file.SaveAs(appath + ph + ".jpg");
                }
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // Only ibz, groupno, jd and personid go into the request log. The prices and money
                // fields are not recorded for this branch.
                WriteLog("guidejs_j请求:" + strIBZ + "/" + strGroupNo + "/" + strJD + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The folder and the bare GUID are passed separately rather than as one full path,
                // so the helper receives both parts. The money arguments go in zjmoney, xsmoney,
                // qdmoney, xfmoney order. Because every parameter is a string, a swapped position
                // would still compile.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_J(strIBZ, strGroupNo, strJD, strCrsl, strCrjg, strEtsl, strEtjg, strLrsl, strLrjg, strZjmoney, strXsmoney, strQdmoney, strXfmoney, strQdh, appath, ph , strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_j返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_j错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Same form shape as guidejs_j, but for SaveGuideJS_F. It has a hotel field, count and
        // price pairs for several categories (bzsl/bzjg through mfsl/mfjg) and an hz field, and it
        // can also take an uploaded image.
        if (strType == "guidejs_f")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strHotel = Request["hotel"];
                string strBzsl = Request["bzsl"];
                string strBzjg = Request["bzjg"];
                string strSrsl = Request["srsl"];
                string strSrjg = Request["srjg"];
                string strDjsl = Request["djsl"];
                string strDjjg = Request["djjg"];
                string strQpsl = Request["qpsl"];
                string strQpjg = Request["qpjg"];
                string strJcsl = Request["jcsl"];
                string strJcjg = Request["jcjg"];
                string strMfsl = Request["mfsl"];
                string strMfjg = Request["mfjg"];
                string strHz = Request["hz"];
                string strZjmoney = Request["zjmoney"];
                string strXsmoney = Request["xsmoney"];
                string strQdmoney = Request["qdmoney"];
                string strXfmoney = Request["xfmoney"];
                string strQdh = Request["qdh"];
                // Each branch reads the "file" setting again for every request. Unlike the SQL
                // connection string, it is not cached in shared state.
                string appath = System.Configuration.ConfigurationManager.ConnectionStrings["file"].ConnectionString;
                string ph = "";
                if (Request.Files.Count > 0)
                {
                    ph = Guid.NewGuid().ToString();//获取唯一标识
                    HttpPostedFile file = Request.Files[0];
                    file.SaveAs(appath + ph + ".jpg");
                }
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // The log records ibz, groupno, hotel and personid joined with slashes. A null
                // field appears as nothing between two slashes, for example "1//H1/7" when groupno
                // is absent.
                WriteLog("guidejs_f请求:" + strIBZ + "/" + strGroupNo + "/" + strHotel + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // This call takes 25 positional string arguments: the upload folder and GUID go in
                // after qdh, and personid and person are always last.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_F(strIBZ, strGroupNo, strHotel, strBzsl, strBzjg, strSrsl, strSrjg, strDjsl, strDjjg, strQpsl, strQpjg, strJcsl, strJcjg, strMfsl, strMfjg, strHz, strZjmoney, strXsmoney, strQdmoney, strXfmoney, strQdh, appath, ph, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_f返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_f错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_c carries ct and cttype with adult and child count/price pairs, an optional
        // image, and goes to SaveGuideJS_C.
        if (strType == "guidejs_c")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strCT = Request["ct"];
                string strCTType = Request["cttype"];
                string strCrsl = Request["crsl"];
                string strCrjg = Request["crjg"];
                string strEtsl = Request["etsl"];
                string strEtjg = Request["etjg"];
                string strZjmoney = Request["zjmoney"];
                // The money fields are read in zjmoney, qdmoney, xfmoney, xsmoney order and passed
                // in that same order. This differs from SaveGuideJS_J, which takes xsmoney second.
                string strQdmoney = Request["qdmoney"];
                string strXfmoney = Request["xfmoney"];
                string strXsmoney = Request["xsmoney"];
                string strQdh = Request["qdh"];
                string appath = System.Configuration.ConfigurationManager.ConnectionStrings["file"].ConnectionString;
                string ph = "";
                if (Request.Files.Count > 0)
                {
                    ph = Guid.NewGuid().ToString();//获取唯一标识
                    HttpPostedFile file = Request.Files[0];
                    file.SaveAs(appath + ph + ".jpg");
                }
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // This is the only log line here that includes both ct and cttype along with the
                // common ibz, groupno and personid.
                WriteLog("guidejs_c请求:" + strIBZ + "/" + strGroupNo + "/" + strCT + "/" + strCTType + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_C(strIBZ, strGroupNo, strCT, strCTType, strCrsl, strCrjg, strEtsl, strEtjg, strZjmoney, strQdmoney, strXfmoney, strXsmoney, strQdh, appath, ph, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_c返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_c错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_car saves through SaveGuideJS_Car with no file upload, so neither Request.Files
        // nor the "file" setting is used.
        if (strType == "guidejs_car")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strCD = Request["cd"];
                string strSJ = Request["sj"];
                // The value stored as strSJDH comes from the request key "lxdh", not from a key
                // named after the variable. Clients must send lxdh.
                string strSJDH = Request["lxdh"];
                string strCPH = Request["cph"];
                string strCXZS = Request["cxzs"];
                string strYCXS = Request["ycxs"];
                string strCF = Request["cf"];
                string strQSRQ = Request["qsrq"];
                string strJSRQ = Request["jsrq"];
                string strXFMoney = Request["xfmoney"];
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // The log shows ibz, groupno, cd, sj and personid. The plate, dates and amount are
                // not logged.
                WriteLog("guidejs_car请求:" + strIBZ + "/" + strGroupNo + "/" + strCD + "/" + strSJ + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // There are 14 arguments, ending with xfmoney, personid and person. This branch
                // has no qdh or image arguments.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_Car(strIBZ, strGroupNo, strCD, strSJ, strSJDH, strCPH, strCXZS, strYCXS, strCF, strQSRQ, strJSRQ, strXFMoney, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_car返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_car错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_qtzc gathers lb, dx, fyzt, zcsm, quantity, unit, price and je fields for
        // SaveGuideJS_qtzc. It also reads qdh and can save an image.
        if (strType == "guidejs_qtzc")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strLB = Request["lb"];
                string strDX = Request["dx"];
                string strFYZT = Request["fyzt"];
                string strZCSM = Request["zcsm"];
                string strSL = Request["sl"];
                string strSLDW = Request["sldw"];
                string strDJ = Request["dj"];
                string strJE = Request["je"];
                string strXFMoney = Request["xfmoney"];
                string strQdmoney = Request["qdmoney"];
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                string strQdh = Request["qdh"];

                string appath = System.Configuration.ConfigurationManager.ConnectionStrings["file"].ConnectionString;
                string ph = "";
                // The upload block here comes after personid and person are read, but its
                // behaviour is the same: at most one file, named by a new GUID.
                if (Request.Files.Count > 0)
                {
                    ph = Guid.NewGuid().ToString();//获取唯一标识
                    HttpPostedFile file = Request.Files[0];
                    file.SaveAs(appath + ph + ".jpg");
                }
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // Only the lb and dx fields join ibz, groupno and personid in the log line.
                WriteLog("guidejs_qtzc请求:" + strIBZ + "/" + strGroupNo + "/" + strLB + "/" + strDX + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // Here xfmoney comes before qdmoney, followed by qdh, the folder, the GUID and
                // then the person fields.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_qtzc(strIBZ, strGroupNo, strLB, strDX, strFYZT, strZCSM, strSL, strSLDW, strDJ, strJE, strXFMoney, strQdmoney, strQdh, appath, ph, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_qtzc返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_qtzc错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_zb sends the per-category money_* amounts with hjmoney, qdmoney and xfmoney to
        // SaveGuideJS_zb. There is no image and no "file" lookup, so this branch still works if
        // the "file" entry is missing.
        if (strType == "guidejs_zb")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strDJS = Request["djs"];
                string strMoneyJ = Request["money_j"];
                string strMoneyF = Request["money_f"];
                string strMoneyC = Request["money_c"];
                string strMoneyCar = Request["money_car"];
                string strMoneyD = Request["money_d"];
                string strMoneyQt = Request["money_qt"];
                string strMoneyRTF = Request["money_rtf"];
                string strHjmoney = Request["hjmoney"];
                string strQdmoney = Request["qdmoney"];
                string strXfmoney = Request["xfmoney"];
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];

                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // djs is logged with ibz, groupno and personid. None of the money values are
                // written to the log.
                WriteLog("guidejs_zb请求:" + strIBZ + "/" + strGroupNo + "/" + strDJS + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The money_* values are passed in the order they are read: j, f, c, car, d, qt,
                // rtf, then hjmoney, qdmoney, xfmoney.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_zb(strIBZ, strGroupNo, strDJS, strMoneyJ, strMoneyF, strMoneyC, strMoneyCar, strMoneyD, strMoneyQt, strMoneyRTF, strHjmoney, strQdmoney, strXfmoney, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_zb返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_zb错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_dsdt is the smallest save branch, with eight arguments: ibz, groupno, rq, fs,
        // xm, je and the two person fields.
        if (strType == "guidejs_dsdt")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strRQ = Request["rq"];
                string strFS = Request["fs"];
                string strXM = Request["xm"];
                string strJE = Request["je"];
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // The log includes fs and xm but leaves out rq and je.
                WriteLog("guidejs_dsdt请求:" + strIBZ + "/" + strGroupNo + "/" + strFS + "/" + strXM + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_dsdt(strIBZ, strGroupNo, strRQ, strFS, strXM, strJE, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_dsdt返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_dsdt错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_qtsr mirrors guidejs_qtzc's layout but uses fylb and srsm, an xsmoney amount and
        // a ywrq field for SaveGuideJS_qtsr.
        if (strType == "guidejs_qtsr")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strLB = Request["lb"];
                string strDX = Request["dx"];
                string strFYLB = Request["fylb"];
                string strSRSM = Request["srsm"];
                string strSL = Request["sl"];
                string strSLDW = Request["sldw"];
                string strDJ = Request["dj"];
                string strJE = Request["je"];
                string strXSMoney = Request["xsmoney"];
                string strQdmoney = Request["qdmoney"];
                string strYWRQ = Request["ywrq"];
                string strQdh = Request["qdh"];
                // As in the other upload branches, a missing "file" entry throws here, before the
                // upload is saved or the helper is called.
                string appath = System.Configuration.ConfigurationManager.ConnectionStrings["file"].ConnectionString;
                string ph = "";
                if (Request.Files.Count > 0)
                {
                    ph = Guid.NewGuid().ToString();//获取唯一标识
                    HttpPostedFile file = Request.Files[0];
                    file.SaveAs(appath + ph + ".jpg");
                }
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // The log line has the same fields as guidejs_qtzc: ibz, groupno, lb, dx and
                // personid.
                WriteLog("guidejs_qtsr请求:" + strIBZ + "/" + strGroupNo + "/" + strLB + "/" + strDX + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // ywrq is placed after qdmoney and before qdh, which only SaveGuideJS_qtsr expects
                // in that position.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_qtsr(strIBZ, strGroupNo, strLB, strDX, strFYLB, strSRSM, strSL, strSLDW, strDJ, strJE, strXSMoney, strQdmoney, strYWRQ, strQdh, appath, ph, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_qtsr返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_qtsr错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // guidejs_jd sends 30 positional string arguments to SaveGuideJS_JD. These are 12 sl_/jg_
        // count and price fields for the _s and _z groups, then lr, five tc values, xfmoney,
        // qdmoney, dyystc, qdh, the folder, the GUID and the person fields.
        if (strType == "guidejs_jd")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strJD = Request["jd"];
                string strKr = Request["kr"];
                string strSL_D_S = Request["sl_d_s"];
                string strJG_D_S = Request["jg_d_s"];
                string strSL_X_S = Request["sl_x_s"];
                string strJG_X_S = Request["jg_x_s"];
                string strSL_L_S = Request["sl_l_s"];
                string strJG_L_S = Request["jg_l_s"];
                string strSL_D_Z = Request["sl_d_z"];
                string strJG_D_Z = Request["jg_d_z"];
                string strSL_X_Z = Request["sl_x_z"];
                string strJG_X_Z = Request["jg_x_z"];
                string strSL_L_Z = Request["sl_l_z"];
                string strJG_L_Z = Request["jg_l_z"];
                string strLr = Request["lr"];
                // The request key names differ from the variable names in places. dytcratio fills
                // strDyTcRatio, dytc fills strDyTcMoney, and dyystc fills strDyyTcMoney, so a
                // client must use these exact keys.
                string strDyTcRatio = Request["dytcratio"];
                string strDyTcMoney = Request["dytc"];
                string strSjTcMoney = Request["sjtc"];
                // This branch reads the key "qptc", while guidejs_gw reads its matching value from
                // "pttc".
                string strQpTcMoney = Request["qptc"];
                string strGsTcMoney = Request["gstc"];
                string strXfmoney = Request["xfmoney"];
                string strQdmoney = Request["qdmoney"];
                string strDyyTcMoney = Request["dyystc"];
                string strQdh = Request["qdh"];
                string appath = System.Configuration.ConfigurationManager.ConnectionStrings["file"].ConnectionString;
                string ph = "";
                // The upload runs before the log line below, so ph already holds the new GUID, or
                // "", when it is logged.
                if (Request.Files.Count > 0)
                {
                    ph = Guid.NewGuid().ToString();//获取唯一标识
                    HttpPostedFile file = Request.Files[0];
                    file.SaveAs(appath + ph + ".jpg");
                }
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // Unlike the other save branches, this one logs every field joined with commas,
                // including the upload folder and GUID. A missing field shows as an empty slot, so
                // a request without kr produces ",," at that position.
                WriteLog("guidejs_jd请求:" + strIBZ + "," + strGroupNo + "," + strJD + "," + strKr + "," + strSL_D_S + "," + strJG_D_S + "," + strSL_X_S + "," + strJG_X_S
                    + "," + strSL_L_S + "," + strJG_L_S + "," + strSL_D_Z + "," + strJG_D_Z + "," + strSL_X_Z + "," + strJG_X_Z + "," + strSL_L_Z + "," + strJG_L_Z + ","
                    + strLr + "," + strDyTcRatio + "," + strDyTcMoney + "," + strSjTcMoney + "," + strQpTcMoney + "," + strGsTcMoney + "," + strXfmoney + "," + strQdmoney + "," + strDyyTcMoney + "," + strQdh + "," + appath + "," + ph
                    + "," + strPersonId + "," + strPerson, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The argument order follows the log order exactly, which can be used to check a
                // position against a logged request.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_JD(strIBZ, strGroupNo, strJD, strKr, strSL_D_S, strJG_D_S, strSL_X_S, strJG_X_S, strSL_L_S, strJG_L_S, strSL_D_Z, strJG_D_Z, strSL_X_Z, strJG_X_Z, strSL_L_Z, strJG_L_Z, strLr, strDyTcRatio, strDyTcMoney, strSjTcMoney, strQpTcMoney, strGsTcMoney, strXfmoney, strQdmoney, strDyyTcMoney, strQdh, appath, ph, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_jd返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_jd错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }


        // guidejs_gw is the largest save branch. It has six gwje amounts with six ratios, six dytc
        // ratios with six dytc amounts, several totals, three tc values, qdh, an optional image
        // and the person fields.
        if (strType == "guidejs_gw")
        {
            try
            {
                string strIBZ = Request["ibz"];
                string strGroupNo = Request["groupno"];
                string strGWD = Request["gwd"];
                string strSL_D = Request["sl_d"];
                string strSL_X = Request["sl_x"];
                string strSL_L = Request["sl_l"];
                string strJG = Request["jg"];
                string strGWJEA = Request["gwjea"];
                string strGWJEB = Request["gwjeb"];
                string strGWJEC = Request["gwjec"];
                string strGWJED = Request["gwjed"];
                string strGWJEE = Request["gwjee"];
                string strGWJEF = Request["gwjef"];
                string strGWJEA_RATIO = Request["gwjea_ratio"];
                string strGWJEB_RATIO = Request["gwjeb_ratio"];
                string strGWJEC_RATIO = Request["gwjec_ratio"];
                string strGWJED_RATIO = Request["gwjed_ratio"];
                string strGWJEE_RATIO = Request["gwjee_ratio"];
                string strGWJEF_RATIO = Request["gwjef_ratio"];
                string strXTJE = Request["xtje"];
                string strTCJE = Request["tcje"];
                string strGWJE = Request["gwje"];
                string strGZJE = Request["gzje"];
                string strAVEJE = Request["aveje"];
                string strDYTCA_RATIO = Request["dytca_ratio"];
                string strDYTCB_RATIO = Request["dytcb_ratio"];
                string strDYTCC_RATIO = Request["dytcc_ratio"];
                string strDYTCD_RATIO = Request["dytcd_ratio"];
                string strDYTCE_RATIO = Request["dytce_ratio"];
                string strDYTCF_RATIO = Request["dytcf_ratio"];
                string strDYTCA = Request["dytca"];
                string strDYTCB = Request["dytcb"];
                string strDYTCC = Request["dytcc"];
                string strDYTCD = Request["dytcd"];
                string strDYTCE = Request["dytce"];
                string strDYTCF = Request["dytcf"];
                // strTCSJMONEY comes from "sjtc" and strTCQPMONEY comes from "pttc". These keys do
                // not follow the variable names, so the mapping has to be kept in step with the
                // client.
                string strTCSJMONEY = Request["sjtc"];
                string strTCQPMONEY = Request["pttc"];
                string strTCGSMONEY = Request["gstc"];
                string strQdh = Request["qdh"];
                string appath = System.Configuration.ConfigurationManager.ConnectionStrings["file"].ConnectionString;
                string ph = "";
                if (Request.Files.Count > 0)
                {
                    ph = Guid.NewGuid().ToString();//获取唯一标识
                    HttpPostedFile file = Request.Files[0];
                    file.SaveAs(appath + ph + ".jpg");
                }
                string strPersonId = Request["personid"];
                string strPerson = Request["person"];
                GuideJSHelper objGuideJSHelper = new GuideJSHelper();
                GuideJSResponseInfo objGuideJSResponseInfo;

                // Only ibz, groupno, gwd and personid are logged, so the log alone cannot show the
                // other 40 submitted values.
                WriteLog("guidejs_gw请求:" + strIBZ + "/" + strGroupNo + "/" + strGWD + "/" + strPersonId, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // There are 44 positional string arguments in groups of six (A to F) for amounts,
                // ratios, dytc ratios and dytc amounts. A shift within a group compiles without
                // error, so keep the A to F order exactly as it is.
                objGuideJSResponseInfo = objGuideJSHelper.SaveGuideJS_GW(strIBZ, strGroupNo, strGWD, strSL_D, strSL_X, strSL_L, strJG, strGWJEA, strGWJEB, strGWJEC, strGWJED, strGWJEE, strGWJEF, strGWJEA_RATIO, strGWJEB_RATIO, strGWJEC_RATIO, strGWJED_RATIO, strGWJEE_RATIO, strGWJEF_RATIO, strXTJE, strTCJE, strGWJE, strGZJE, strAVEJE, strDYTCA_RATIO, strDYTCB_RATIO, strDYTCC_RATIO, strDYTCD_RATIO, strDYTCE_RATIO, strDYTCF_RATIO, strDYTCA, strDYTCB, strDYTCC, strDYTCD, strDYTCE, strDYTCF, strTCSJMONEY, strTCQPMONEY, strTCGSMONEY, strQdh, appath, ph, strPersonId, strPerson);
                json_result = objGuideJSHelper.Serialize<GuideJSResponseInfo>(objGuideJSResponseInfo);
                WriteLog("guidejs_gw返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("guidejs_gw错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }


        // The Bcdy branches use BcdyHelper. BcdyInfo is JSON-style: it deserializes a
        // BcdyinfoRequestInfo, whose name has a lowercase "info", and returns a
        // BcdyinfoResponseInfo.
        if (strType == "BcdyInfo")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                BcdyHelper objBcdyHelper = new BcdyHelper();
                BcdyinfoRequestInfo objBcdyinfoRequestInfo = objBcdyHelper.DeSerialize<BcdyinfoRequestInfo>(strJSON);
                WriteLog("BcdyInfo请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The local variable is named objBcdyResponseInfo, but its type is
                // BcdyinfoResponseInfo. The variable name does not decide which type is
                // serialized.
                BcdyinfoResponseInfo objBcdyResponseInfo = objBcdyHelper.BcdyInfo(objBcdyinfoRequestInfo);
                json_result = objBcdyHelper.Serialize<BcdyinfoResponseInfo>(objBcdyResponseInfo);
                WriteLog("BcdyInfo返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("BcdyInfo错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdyend is form-style, with fields ch, bcdy, rq and js. It has no body check, so missing
        // fields reach UpdateBcdyend as null.
        if (strType == "Bcdyend")
        {
            try
            {
                string strCH = Request["ch"];
                string strBCDY = Request["bcdy"];
                string strRQ = Request["rq"];
                string strJS = Request["js"];

                BcdyHelper objBcdyHelper = new BcdyHelper();

                // The log holds ch, bcdy and rq, but js is not included.
                WriteLog("Bcdyend请求:" + strCH + "/" + strBCDY + "/" + strRQ, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // The argument order differs from the read order: bcdy comes first, then ch, rq
                // and js.
                BcdyResponseInfo objBcdyResponseInfo = objBcdyHelper.UpdateBcdyend(strBCDY, strCH, strRQ, strJS);
                json_result = objBcdyHelper.Serialize<BcdyResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdyend返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdyend错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdyspot is JSON-style, deserializing a BcdyspotRequestInfo for BcdyHelper.Bcdyspot.
        if (strType == "Bcdyspot")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                BcdyHelper objBcdyHelper = new BcdyHelper();
                BcdyspotRequestInfo objBcdyspotRequestInfo = objBcdyHelper.DeSerialize<BcdyspotRequestInfo>(strJSON);
                WriteLog("Bcdyspot请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                BcdyspotResponseInfo objBcdyResponseInfo = objBcdyHelper.Bcdyspot(objBcdyspotRequestInfo);
                json_result = objBcdyHelper.Serialize<BcdyspotResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdyspot返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdyspot错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdyjdperson is JSON-style, going through BcdyjdpersonRequestInfo and Bcdyjdperson.
        if (strType == "Bcdyjdperson")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                BcdyHelper objBcdyHelper = new BcdyHelper();
                BcdyjdpersonRequestInfo objBcdyjdpersonRequestInfo = objBcdyHelper.DeSerialize<BcdyjdpersonRequestInfo>(strJSON);
                WriteLog("Bcdyjdperson请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                BcdyjdpersonResponseInfo objBcdyResponseInfo = objBcdyHelper.Bcdyjdperson(objBcdyjdpersonRequestInfo);
                json_result = objBcdyHelper.Serialize<BcdyjdpersonResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdyjdperson返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdyjdperson错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdyjd is form-style and saves through SaveBcdyjd with eight fields: bcdy, ch, jd, rq,
        // key, xsfs, sk and bz.
        if (strType == "Bcdyjd")
        {
            try
            {
                string strCH = Request["ch"];
                string strJD = Request["jd"];
                string strBCDY = Request["bcdy"];
                string strRQ = Request["rq"];
                string strKEY = Request["key"];
                string strXSFS = Request["xsfs"];
                string strSK = Request["sk"];
                string strBZ = Request["bz"];

                BcdyHelper objBcdyHelper = new BcdyHelper();

                // The log records ch, key, bcdy and rq. jd, xsfs, sk and bz are not logged.
                WriteLog("Bcdyjd请求:" + strCH + "/" + strKEY + "/" + strBCDY + "/" + strRQ, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // As in Bcdyend, bcdy is passed first, ahead of ch, even though ch is read first.
                BcdyResponseInfo objBcdyResponseInfo = objBcdyHelper.SaveBcdyjd(strBCDY, strCH, strJD, strRQ, strKEY, strXSFS, strSK, strBZ);
                json_result = objBcdyHelper.Serialize<BcdyResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdyjd返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdyjd错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdypc is JSON-style, through BcdypcRequestInfo and Bcdypc.
        if (strType == "Bcdypc")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                BcdyHelper objBcdyHelper = new BcdyHelper();
                BcdypcRequestInfo objBcdypcRequestInfo = objBcdyHelper.DeSerialize<BcdypcRequestInfo>(strJSON);
                WriteLog("Bcdypc请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                BcdypcResponseInfo objBcdyResponseInfo = objBcdyHelper.Bcdypc(objBcdypcRequestInfo);
                json_result = objBcdyHelper.Serialize<BcdypcResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdypc返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdypc错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdydmperson is JSON-style, deserializing a BcdydmpersonRequestInfo for Bcdydmperson.
        if (strType == "Bcdydmperson")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                BcdyHelper objBcdyHelper = new BcdyHelper();
                BcdydmpersonRequestInfo objBcdydmpersonRequestInfo = objBcdyHelper.DeSerialize<BcdydmpersonRequestInfo>(strJSON);
                WriteLog("Bcdydmperson请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                BcdydmpersonResponseInfo objBcdyResponseInfo = objBcdyHelper.Bcdydmperson(objBcdydmpersonRequestInfo);
                json_result = objBcdyHelper.Serialize<BcdydmpersonResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdydmperson返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdydmperson错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdydm is form-style. The value stored as strDM comes from the key "driver", not from a
        // key named dm.
        if (strType == "Bcdydm")
        {
            try
            {
                string strCH = Request["ch"];
                string strDM = Request["driver"];
                string strBCDY = Request["bcdy"];
                string strRQ = Request["rq"];
                string strKEY = Request["key"];
                string strMX = Request["mx"];
                string strFLAG = Request["flag"];
                string strBZ = Request["bz"];

                BcdyHelper objBcdyHelper = new BcdyHelper();

                // This branch's request, reply and error log lines carry the label "Bcdywj", not
                // "Bcdydm", so search the log for that label.
                WriteLog("Bcdywj请求:" + strCH + "/" + strKEY + "/" + strBCDY + "/" + strRQ + "/" + strMX, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // mx is read before flag and bz but passed last. The order is bcdy, ch, driver,
                // rq, key, flag, bz, mx.
                BcdyResponseInfo objBcdyResponseInfo = objBcdyHelper.SaveBcdydm(strBCDY, strCH, strDM, strRQ, strKEY, strFLAG, strBZ, strMX);
                json_result = objBcdyHelper.Serialize<BcdyResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdywj返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdywj错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdydmpersoncx is JSON-style, with BcdydmpersoncxRequestInfo and Bcdydmpersoncx. It is
        // an exact-match branch separate from Bcdydmperson.
        if (strType == "Bcdydmpersoncx")
        {
            string strJSON = Request["JSON"];
            if (string.IsNullOrEmpty(strJSON))
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"请求内容不能为空.\"}";
                Response.Write(json_result);
                Response.End();
                return;
            }

            try
            {
                BcdyHelper objBcdyHelper = new BcdyHelper();
                BcdydmpersoncxRequestInfo objBcdydmpersoncxRequestInfo = objBcdyHelper.DeSerialize<BcdydmpersoncxRequestInfo>(strJSON);
                WriteLog("Bcdydmpersoncx请求:" + strJSON, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                BcdydmpersoncxResponseInfo objBcdyResponseInfo = objBcdyHelper.Bcdydmpersoncx(objBcdydmpersoncxRequestInfo);
                json_result = objBcdyHelper.Serialize<BcdydmpersoncxResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdydmpersoncx返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdydmpersoncx错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Bcdybz is form-style. strPerson is read from the key "ch", and strBCID is read from
        // "bc".
        if (strType == "Bcdybz")
        {
            try
            {
                string strPerson = Request["ch"];
                string strBCID = Request["bc"];
                string strDM = Request["driver"];
                string strBCDY = Request["bcdy"];
                string strRQ = Request["rq"];
                // The amounts come from "dfmoney" and "tcmoney", and the detail text comes from
                // "mx". They are passed on unparsed, as strings.
                string strBZ_DF = Request["dfmoney"];
                string strBZ_TC = Request["tcmoney"];
                string strBZ_MX = Request["mx"];

                BcdyHelper objBcdyHelper = new BcdyHelper();

                // The log uses ch (here called strPerson), driver, bcdy and rq. The amounts and
                // detail text are not logged.
                WriteLog("Bcdybz请求:" + strPerson + "/" + strDM + "/" + strBCDY + "/" + strRQ, true);

                if (SQLHelper.ConnectionString == "")
                {
                    SQLHelper.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["WS"].ConnectionString;
                }

                // bcdy again leads the argument list, followed by ch, bc, driver, rq and the two
                // amounts, with mx last.
                BcdyResponseInfo objBcdyResponseInfo = objBcdyHelper.SaveBcdybz(strBCDY, strPerson, strBCID, strDM, strRQ, strBZ_DF, strBZ_TC, strBZ_MX);
                json_result = objBcdyHelper.Serialize<BcdyResponseInfo>(objBcdyResponseInfo);
                WriteLog("Bcdybz返回:" + json_result, true);
            }
            catch (Exception ex)
            {
                json_result = "{\"retcode\":0,\"retmsg\":\"" + ex.Message + "\"}";
                WriteLog("Bcdybz错误:" + ex.Message, true);
            }
            Response.Write(json_result);
            Response.End();
            return;
        }

        // Reached only when no branch above matched the type. The reply is retcode 0 with a fixed
        // message saying the request type is unknown, and nothing is logged for it.
        json_result = "{\"retcode\":0,\"retmsg\":\"未知的请求类型.\"}";

        Response.Write(json_result);
        Response.End();
        return;
    }

    //以追加模式写入文本
    void WriteLog(string strText, bool blnNewLine)
    {
        // Empty text and an unresolved application root both skip logging. With an empty root, the
        // path below would start with a backslash and point at the root of the current drive.
        if (strText == "") return;
        if (m_ApplicationPath == "") return;

        StreamWriter sw = null;
        // One file per calendar day in server local time. The name is "app" followed by the date
        // as yyyyMMdd and ".Log", inside the root's log subfolder. That folder must already exist,
        // because AppendText creates files but not directories.
        string logpath = m_ApplicationPath + "\\log\\app" + string.Format("{0:yyyyMMdd}", DateTime.Now) + ".Log";

        try
        {
            // AppendText opens the file for appending and creates it if needed. If it throws, sw
            // stays null, the write below fails into the outer catch, and that entry is dropped
            // without affecting the request.
            sw = System.IO.File.AppendText(logpath);
        }
        catch
        {
        }

        // Bare line feeds are widened to CRLF so that multi-line messages keep their line breaks
        // in Windows text tools. For example, "a\nb" is written as "a\r\nb".
        strText = strText.Replace("\n", "\r\n");

        try
        {
            // Every call in this page passes true, so each entry is one timestamped line. With
            // false, the text would be appended with no timestamp and no line terminator.
            if (blnNewLine)
            {
                // The timestamp uses 24-hour time followed by two spaces, so a line reads like
                // "YYYY-MM-DD HH:MM:SS  login请求".
                sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + strText);
            }

            else
            {
                sw.Write(strText);
            }
            // Flush and Close run after each entry, so nothing stays buffered and the file handle
            // is released before the next request appends.
            sw.Flush();
            sw.Close();
        }
        catch
        {
            // Close is attempted again after a failed write. When sw is null this also throws and
            // is ignored, so logging errors never reach Page_Load.
            try
            {
                sw.Close();
            }

            catch
            {
            }
        }
    }
}
