/*
 * Reads and writes the bcdy tables. Each read method passes its request fields to Rows in the
 * order its SQL placeholders appear and wraps the rows in a response type that adds no members.
 * The insert methods go through SaveRow, which refuses when the first value is not an id in the
 * bcdy table. UpdateBcdyend instead updates bcdy_car directly and refuses when the update matches
 * no row.
 */
using System;
using System.Collections.Generic;

public class BcdyinfoRequestInfo
{
    public string personid { get; set; }
    public string rq { get; set; }
}

//调度单(bcdy)的查询
public class BcdypcRequestInfo
{
    public string bcdy { get; set; }
}

public class BcdyspotRequestInfo : BcdypcRequestInfo
{
}

//调度单中一辆车(ch)的查询
public class BcdydmpersonRequestInfo
{
    public string bcdy { get; set; }
    public string ch { get; set; }
}

public class BcdydmpersoncxRequestInfo : BcdydmpersonRequestInfo
{
}

public class BcdyjdpersonRequestInfo : BcdydmpersonRequestInfo
{
    public string jd { get; set; }
}

public class BcdyinfoResponseInfo : ListResponseInfo
{
}

public class BcdypcResponseInfo : ListResponseInfo
{
}

public class BcdyspotResponseInfo : ListResponseInfo
{
}

public class BcdydmpersonResponseInfo : ListResponseInfo
{
}

public class BcdydmpersoncxResponseInfo : ListResponseInfo
{
}

public class BcdyjdpersonResponseInfo : ListResponseInfo
{
}

public class BcdyResponseInfo : ResponseInfo
{
}

//班车调度:调度单,车辆,景点,点名,景点签到,结束与报账
public class BcdyHelper : BaseHelper
{
    //导游当天的调度单,每辆车一行
    public BcdyinfoResponseInfo BcdyInfo(BcdyinfoRequestInfo objRequest)
    {
        // Inner JOIN gives one row per bcdy_car row; a bcdy with no car rows returns an empty
        // list, not a row with null car fields.
        return Rows<BcdyinfoResponseInfo>("SELECT bcdy.id AS bcdy, bcdy.rq, bcdy.xl, bcdy_car.ch, bcdy_car.driver, bcdy_car.js FROM bcdy JOIN bcdy_car ON bcdy_car.bcdy = bcdy.id WHERE bcdy.personid = ? AND bcdy.rq = ?",
            objRequest.personid, objRequest.rq);
    }

    public BcdypcResponseInfo Bcdypc(BcdypcRequestInfo objRequest)
    {
        return Rows<BcdypcResponseInfo>("SELECT ch, driver, js FROM bcdy_car WHERE bcdy = ?", objRequest.bcdy);
    }

    public BcdyspotResponseInfo Bcdyspot(BcdyspotRequestInfo objRequest)
    {
        // LEFT JOIN keeps every bcdy_spot row; a jd with no matching spot id comes back with name
        // null.
        return Rows<BcdyspotResponseInfo>("SELECT bcdy_spot.jd, spot.name FROM bcdy_spot LEFT JOIN spot ON spot.id = bcdy_spot.jd WHERE bcdy_spot.bcdy = ?", objRequest.bcdy);
    }

    public BcdydmpersonResponseInfo Bcdydmperson(BcdydmpersonRequestInfo objRequest)
    {
        return Rows<BcdydmpersonResponseInfo>("SELECT key, name, tel, rs FROM bcdy_person WHERE bcdy = ? AND ch = ?", objRequest.bcdy, objRequest.ch);
    }

    public BcdydmpersoncxResponseInfo Bcdydmpersoncx(BcdydmpersoncxRequestInfo objRequest)
    {
        return Rows<BcdydmpersoncxResponseInfo>("SELECT * FROM bcdy_dm WHERE bcdy = ? AND ch = ?", objRequest.bcdy, objRequest.ch);
    }

    //车上的乘客及其在该景点最后一次的记录
    public BcdyjdpersonResponseInfo Bcdyjdperson(BcdyjdpersonRequestInfo objRequest)
    {
        // For each person the subquery takes the highest bcdy_jd id for that bcdy, ch, key and jd,
        // so repeated sign-ins show only the latest record; with none, xsfs, sk and bz become ''
        // through ifnull. The jd value is passed first because its ? appears in the subquery
        // before the WHERE placeholders.
        return Rows<BcdyjdpersonResponseInfo>("SELECT p.key, p.name, p.tel, p.rs, ifnull(j.xsfs, '') AS xsfs, ifnull(j.sk, '') AS sk, ifnull(j.bz, '') AS bz FROM bcdy_person p"
            + " LEFT JOIN bcdy_jd j ON j.id = (SELECT max(id) FROM bcdy_jd WHERE bcdy = p.bcdy AND ch = p.ch AND key = p.key AND jd = ?) WHERE p.bcdy = ? AND p.ch = ?",
            objRequest.jd, objRequest.bcdy, objRequest.ch);
    }

    private BcdyResponseInfo SaveRow(string strTable, string strColumns, params object[] objValues)
    {
        // Every caller puts strBCDY first, which Save uses as the bcdy id to check and as the bcdy
        // column value.
        return Save<BcdyResponseInfo>("bcdy", "调度单不存在.", strTable, strColumns, objValues);
    }

    //点名
    public BcdyResponseInfo SaveBcdydm(string strBCDY, string strCH, string strDM, string strRQ, string strKEY, string strFLAG, string strBZ, string strMX)
    {
        // Values map by position onto the column list, so strDM is stored in the driver column and
        // strMX in mx.
        return SaveRow("bcdy_dm", "bcdy, ch, driver, rq, key, flag, bz, mx", strBCDY, strCH, strDM, strRQ, strKEY, strFLAG, strBZ, strMX);
    }

    //景点签到
    public BcdyResponseInfo SaveBcdyjd(string strBCDY, string strCH, string strJD, string strRQ, string strKEY, string strXSFS, string strSK, string strBZ)
    {
        return SaveRow("bcdy_jd", "bcdy, ch, jd, rq, key, xsfs, sk, bz", strBCDY, strCH, strJD, strRQ, strKEY, strXSFS, strSK, strBZ);
    }

    //结束:设置该车的js
    public BcdyResponseInfo UpdateBcdyend(string strBCDY, string strCH, string strRQ, string strJS)
    {
        // Execute returns the affected row count; 0 means no bcdy_car row has this bcdy and ch,
        // and if several rows match, all get the new js.
        if (SQLHelper.Execute("UPDATE bcdy_car SET js = ? WHERE bcdy = ? AND ch = ?", strJS, strBCDY, strCH) == 0)
        {
            return Reply<BcdyResponseInfo>(0, "调度单不存在.");
        }
        return Reply<BcdyResponseInfo>(1, "保存成功.");
    }

    //报账
    public BcdyResponseInfo SaveBcdybz(string strBCDY, string strPerson, string strBCID, string strDM, string strRQ, string strBZ_DF, string strBZ_TC, string strBZ_MX)
    {
        // Positional mapping stores strBCID in bc, strDM in driver, and the two amounts in dfmoney
        // and tcmoney as the strings passed.
        return SaveRow("bcdy_bz", "bcdy, person, bc, driver, rq, dfmoney, tcmoney, mx", strBCDY, strPerson, strBCID, strDM, strRQ, strBZ_DF, strBZ_TC, strBZ_MX);
    }
}
