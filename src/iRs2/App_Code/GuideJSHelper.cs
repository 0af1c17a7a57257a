/*
 * Runs a guide's expense reporting against SQLite. The request classes carry the posted fields,
 * and GuideJSHelper answers each one with a list or a reply. A guide first lists their tour groups
 * with GetGroupNo. GetBzNo then finds or creates the single bz row for that group and guide and
 * returns its id as ibz, and every later read and save is keyed by that ibz. Look-ups read the
 * reference tables and their prices, each detail save inserts one row through SaveEntry, GetZBData
 * totals those rows, and SaveGuideJS_zb writes the caller's totals back into the bz row.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The property names match the JSON keys the tests post, so {"personid":"1"} fills personid.
/// </summary>
public class GetGroupNoRequestInfo
{
    public string personid { get; set; }
}

/// <summary>
/// GetBzNo matches only on groupno and personid, so person is stored when the bz row is created and
/// is ignored on every later call.
/// </summary>
public class GetBzNoRequestInfo
{
    public string groupno { get; set; }
    public string personid { get; set; }
    public string person { get; set; }
}

/// <summary>
/// Holds the bz row id as text, and the tests pass it back unchanged as the key of every detail
/// save and ibz read.
/// </summary>
public class GetBzNoResponseInfo : ResponseInfo
{
    public string ibz { get; set; }
}

/// <summary>
/// Empty, because the look-up it feeds has no filter and reads every row; the three empty request
/// classes below follow the same pattern.
/// </summary>
public class GetSpotRequestInfo
{
}

public class GetHotelRequestInfo
{
}

public class GetObjTypeRequestInfo
{
}

public class GetCarRequestInfo
{
}

/// <summary>
/// jd is compared with spot.id, so a jd that matches no spot answers an empty list.
/// </summary>
public class GetSpotPriceRequestInfo
{
    public string jd { get; set; }
}

/// <summary>
/// hotel is compared with hotel.id.
/// </summary>
public class GetHotelPriceRequestInfo
{
    public string hotel { get; set; }
}

/// <summary>
/// objtype is compared with obj.objtype, using an id that GetObjType lists.
/// </summary>
public class GetObjRequestInfo
{
    public string objtype { get; set; }
}

/// <summary>
/// groupno is the same value GetGroupNo lists.
/// </summary>
public class GetGuestRequestInfo
{
    public string groupno { get; set; }
}

/// <summary>
/// cd is one of the distinct values GetCar returns, not a car id, and GetCarInfo answers every car
/// that shares it.
/// </summary>
public class GetCarInfoRequestInfo
{
    public string cd { get; set; }
}

//报账单(ibz)的查询
public class GetSpotZBRequestInfo
{
    /// <summary>
    /// Shared by the three ibz reads; the two subclasses add nothing, so all three post the same
    /// {"ibz":...} body.
    /// </summary>
    public string ibz { get; set; }
}

public class GetZBDJRequestInfo : GetSpotZBRequestInfo
{
}

public class GetZBDataRequestInfo : GetSpotZBRequestInfo
{
}

/// <summary>
/// List answers add no members; each one only gives a single look-up its own return type, and the
/// tests read its rows under data.
/// </summary>
public class GetGroupNoResponseInfo : ListResponseInfo
{
}

public class GetSpotResponseInfo : ListResponseInfo
{
}

public class GetSpotPriceResponseInfo : ListResponseInfo
{
}

public class GetHotelResponseInfo : ListResponseInfo
{
}

public class GetHotelPriceResponseInfo : ListResponseInfo
{
}

public class GetGuestResponseInfo : ListResponseInfo
{
}

public class GetObjTypeResponseInfo : ListResponseInfo
{
}

public class GetObjResponseInfo : ListResponseInfo
{
}

public class GetCarResponseInfo : ListResponseInfo
{
}

public class GetCarInfoResponseInfo : ListResponseInfo
{
}

public class GetSpotZBResponseInfo : ListResponseInfo
{
}

public class GetZBDJResponseInfo : ListResponseInfo
{
}

public class GetZBDataResponseInfo : ListResponseInfo
{
}

/// <summary>
/// Reply type for every save; the tests read back only retcode and retmsg.
/// </summary>
public class GuideJSResponseInfo : ResponseInfo
{
}

//导游报账:团号,报账单,基础数据查询,各类明细的保存与总报
public class GuideJSHelper : BaseHelper
{
    /// <summary>
    /// An unknown personid gets an empty list, not an error.
    /// </summary>
    public GetGroupNoResponseInfo GetGroupNo(GetGroupNoRequestInfo objRequest)
    {
        return Rows<GetGroupNoResponseInfo>("SELECT groupno, name, startdate, enddate FROM tourgroup WHERE personid = ?", objRequest.personid);
    }

    //导游在该团的报账单,第一次请求时新建
    public GetBzNoResponseInfo GetBzNo(GetBzNoRequestInfo objRequest)
    {
        // Refuses an unknown group before any insert, so a bz row never names a missing groupno.
        // This check does not look at whose group it is.
        if (SQLHelper.Query("SELECT groupno FROM tourgroup WHERE groupno = ?", objRequest.groupno).Count == 0)
        {
            return Reply<GetBzNoResponseInfo>(0, "团号不存在.");
        }

        // strSQL is reused after the insert, so a new row's id is read back the same way as an
        // existing row's id.
        string strSQL = "SELECT id FROM bz WHERE groupno = ? AND personid = ?";
        List<Dictionary<string, object>> lstRows = SQLHelper.Query(strSQL, objRequest.groupno, objRequest.personid);
        // The first request for a group and guide creates the bz row with a local-time createdate.
        // Later requests find that row, so two calls return the same ibz, which the read tests
        // check.
        if (lstRows.Count == 0)
        {
            SQLHelper.Execute("INSERT INTO bz (groupno, personid, person, createdate) VALUES (?, ?, ?, datetime('now', 'localtime'))", objRequest.groupno, objRequest.personid, objRequest.person);
            // Execute gives back an affected-row count, not the new id, so a second read is needed
            // to get the id.
            lstRows = SQLHelper.Query(strSQL, objRequest.groupno, objRequest.personid);
        }

        GetBzNoResponseInfo objResponse = Reply<GetBzNoResponseInfo>(1, "");
        // When several rows match, the first one's id is used, converted to text.
        objResponse.ibz = lstRows[0]["id"].ToString();
        return objResponse;
    }

    public GetSpotResponseInfo GetSpot(GetSpotRequestInfo objRequest)
    {
        return Rows<GetSpotResponseInfo>("SELECT id, name FROM spot");
    }

    public GetSpotPriceResponseInfo GetSpotPrice(GetSpotPriceRequestInfo objRequest)
    {
        // Answers one row per matching spot, with three price columns.
        return Rows<GetSpotPriceResponseInfo>("SELECT crjg, etjg, lrjg FROM spot WHERE id = ?", objRequest.jd);
    }

    public GetHotelResponseInfo GetHotel(GetHotelRequestInfo objRequest)
    {
        return Rows<GetHotelResponseInfo>("SELECT id, name FROM hotel");
    }

    public GetHotelPriceResponseInfo GetHotelPrice(GetHotelPriceRequestInfo objRequest)
    {
        // Six price columns; the hotel save posts each of them as a *jg value next to a *sl count,
        // for example bzjg with bzsl.
        return Rows<GetHotelPriceResponseInfo>("SELECT bzjg, srjg, djjg, qpjg, jcjg, mfjg FROM hotel WHERE id = ?", objRequest.hotel);
    }

    public GetGuestResponseInfo GetGuest(GetGuestRequestInfo objRequest)
    {
        return Rows<GetGuestResponseInfo>("SELECT id, name, tel FROM guest WHERE groupno = ?", objRequest.groupno);
    }

    public GetObjTypeResponseInfo GetObjType(GetObjTypeRequestInfo objRequest)
    {
        return Rows<GetObjTypeResponseInfo>("SELECT id, name FROM objtype");
    }

    public GetObjResponseInfo GetObj(GetObjRequestInfo objRequest)
    {
        return Rows<GetObjResponseInfo>("SELECT id, name FROM obj WHERE objtype = ?", objRequest.objtype);
    }

    public GetCarResponseInfo GetCar(GetCarRequestInfo objRequest)
    {
        // DISTINCT collapses cars that share a cd into one entry, so this list holds only cd
        // values and GetCarInfo is needed to get the cars themselves.
        return Rows<GetCarResponseInfo>("SELECT DISTINCT cd FROM car");
    }

    public GetCarInfoResponseInfo GetCarInfo(GetCarInfoRequestInfo objRequest)
    {
        return Rows<GetCarInfoResponseInfo>("SELECT id, sj, lxdh, cph, cxzs FROM car WHERE cd = ?", objRequest.cd);
    }

    public GetSpotZBResponseInfo GetSpotZB(GetSpotZBRequestInfo objRequest)
    {
        // SELECT * returns every stored column of bz_j, including person and qdh, which the save
        // tests read back.
        return Rows<GetSpotZBResponseInfo>("SELECT * FROM bz_j WHERE ibz = ?", objRequest.ibz);
    }

    //单据:有签单号或照片的明细(视图bz_mx见schema.sql)
    public GetZBDJResponseInfo GetZBDJ(GetZBDJRequestInfo objRequest)
    {
        // Returns only details with a non-empty qdh or ph, and lb tells which kind each row is. A
        // detail saved with neither field never shows up here.
        return Rows<GetZBDJResponseInfo>("SELECT lb, id, qdh, ph FROM bz_mx WHERE ibz = ? AND (qdh <> '' OR ph <> '')", objRequest.ibz);
    }

    //总报的合计
    public GetZBDataResponseInfo GetZBData(GetZBDataRequestInfo objRequest)
    {
        // Answers one row per bz id, and each figure is a correlated subquery on bz.id. total()
        // gives 0.0 instead of NULL when no rows match, so a new bz row reads all zeros. money_rtf
        // multiplies the sum of the three counts by jg: sl_d 1, sl_x 2, sl_l 3 and jg 10 give
        // (1+2+3)*10 = 60. djs counts the same rows GetZBDJ lists. qdmoney and xfmoney come from
        // bz_mx, not from the per-table sums. An unknown ibz matches no bz row and answers an
        // empty list.
        return Rows<GetZBDataResponseInfo>("SELECT (SELECT count(*) FROM bz_mx WHERE ibz = bz.id AND (qdh <> '' OR ph <> '')) AS djs,"
            + " (SELECT total(zjmoney) FROM bz_j WHERE ibz = bz.id) AS money_j,"
            + " (SELECT total(zjmoney) FROM bz_f WHERE ibz = bz.id) AS money_f,"
            + " (SELECT total(zjmoney) FROM bz_c WHERE ibz = bz.id) AS money_c,"
            + " (SELECT total(cf) FROM bz_car WHERE ibz = bz.id) AS money_car,"
            + " (SELECT total(je) FROM bz_dsdt WHERE ibz = bz.id) AS money_d,"
            + " (SELECT total(je) FROM bz_qtzc WHERE ibz = bz.id) AS money_qt,"
            + " (SELECT total((sl_d + sl_x + sl_l) * jg) FROM bz_gw WHERE ibz = bz.id) AS money_rtf,"
            + " (SELECT total(qdmoney) FROM bz_mx WHERE ibz = bz.id) AS qdmoney,"
            + " (SELECT total(xfmoney) FROM bz_mx WHERE ibz = bz.id) AS xfmoney"
            + " FROM bz WHERE id = ?", objRequest.ibz);
    }

    /// <summary>
    /// Every detail save goes through here and passes Save the bz table and its not-found message;
    /// the save tests expect an unknown ibz to be refused with that message. strColumns and
    /// objValues pair up by position, so both must keep the same count and order.
    /// </summary>
    private GuideJSResponseInfo SaveEntry(string strTable, string strColumns, params object[] objValues)
    {
        return Save<GuideJSResponseInfo>("bz", "报账单不存在.", strTable, strColumns, objValues);
    }

    //景点
    public GuideJSResponseInfo SaveGuideJS_J(string strIBZ, string strGroupNo, string strJD, string strCrsl, string strCrjg, string strEtsl, string strEtjg, string strLrsl, string strLrjg, string strZjmoney, string strXsmoney, string strQdmoney, string strXfmoney, string strQdh, string appath, string ph, string strPersonId, string strPerson)
    {
        // Amounts are stored exactly as posted, and nothing here multiplies crsl by crjg. zjmoney
        // is whatever the caller sends; the test sends 135 for 3 at 45.
        return SaveEntry("bz_j", "ibz, groupno, jd, crsl, crjg, etsl, etjg, lrsl, lrjg, zjmoney, xsmoney, qdmoney, xfmoney, qdh, ph, personid, person",
            strIBZ, strGroupNo, strJD, strCrsl, strCrjg, strEtsl, strEtjg, strLrsl, strLrjg, strZjmoney, strXsmoney, strQdmoney, strXfmoney, strQdh, ph, strPersonId, strPerson);
    }

    //酒店
    public GuideJSResponseInfo SaveGuideJS_F(string strIBZ, string strGroupNo, string strHotel, string strBzsl, string strBzjg, string strSrsl, string strSrjg, string strDjsl, string strDjjg, string strQpsl, string strQpjg, string strJcsl, string strJcjg, string strMfsl, string strMfjg, string strHz, string strZjmoney, string strXsmoney, string strQdmoney, string strXfmoney, string strQdh, string appath, string ph, string strPersonId, string strPerson)
    {
        // Each room kind arrives as a count and price pair, bzsl with bzjg through mfsl with mfjg,
        // followed by hz and the money fields.
        return SaveEntry("bz_f", "ibz, groupno, hotel, bzsl, bzjg, srsl, srjg, djsl, djjg, qpsl, qpjg, jcsl, jcjg, mfsl, mfjg, hz, zjmoney, xsmoney, qdmoney, xfmoney, qdh, ph, personid, person",
            strIBZ, strGroupNo, strHotel, strBzsl, strBzjg, strSrsl, strSrjg, strDjsl, strDjjg, strQpsl, strQpjg, strJcsl, strJcjg, strMfsl, strMfjg, strHz, strZjmoney, strXsmoney, strQdmoney, strXfmoney, strQdh, ph, strPersonId, strPerson);
    }

    //餐厅
    public GuideJSResponseInfo SaveGuideJS_C(string strIBZ, string strGroupNo, string strCT, string strCTType, string strCrsl, string strCrjg, string strEtsl, string strEtjg, string strZjmoney, string strQdmoney, string strXfmoney, string strXsmoney, string strQdh, string appath, string ph, string strPersonId, string strPerson)
    {
        // Here the order is zjmoney, qdmoney, xfmoney, xsmoney, which differs from the spot and
        // hotel saves. The column list and the argument list must change together.
        return SaveEntry("bz_c", "ibz, groupno, ct, cttype, crsl, crjg, etsl, etjg, zjmoney, qdmoney, xfmoney, xsmoney, qdh, ph, personid, person",
            strIBZ, strGroupNo, strCT, strCTType, strCrsl, strCrjg, strEtsl, strEtjg, strZjmoney, strQdmoney, strXfmoney, strXsmoney, strQdh, ph, strPersonId, strPerson);
    }

    //车辆
    public GuideJSResponseInfo SaveGuideJS_Car(string strIBZ, string strGroupNo, string strCD, string strSJ, string strSJDH, string strCPH, string strCXZS, string strYCXS, string strCF, string strQSRQ, string strJSRQ, string strXFMoney, string strPersonId, string strPerson)
    {
        // There is no qdh or ph column, and the car test expects djs not to move. Pairing is by
        // position, so strSJDH is stored in lxdh.
        return SaveEntry("bz_car", "ibz, groupno, cd, sj, lxdh, cph, cxzs, ycxs, cf, qsrq, jsrq, xfmoney, personid, person",
            strIBZ, strGroupNo, strCD, strSJ, strSJDH, strCPH, strCXZS, strYCXS, strCF, strQSRQ, strJSRQ, strXFMoney, strPersonId, strPerson);
    }

    //其他支出
    public GuideJSResponseInfo SaveGuideJS_qtzc(string strIBZ, string strGroupNo, string strLB, string strDX, string strFYZT, string strZCSM, string strSL, string strSLDW, string strDJ, string strJE, string strXFMoney, string strQdmoney, string strQdh, string appath, string ph, string strPersonId, string strPerson)
    {
        // The multipart photo test posts here and expects the stored ph to name the saved file.
        return SaveEntry("bz_qtzc", "ibz, groupno, lb, dx, fyzt, zcsm, sl, sldw, dj, je, xfmoney, qdmoney, qdh, ph, personid, person",
            strIBZ, strGroupNo, strLB, strDX, strFYZT, strZCSM, strSL, strSLDW, strDJ, strJE, strXFMoney, strQdmoney, strQdh, ph, strPersonId, strPerson);
    }

    //地接
    public GuideJSResponseInfo SaveGuideJS_dsdt(string strIBZ, string strGroupNo, string strRQ, string strFS, string strXM, string strJE, string strPersonId, string strPerson)
    {
        // Only je feeds a total (money_d), and like the car save this has no qdh or ph column.
        return SaveEntry("bz_dsdt", "ibz, groupno, rq, fs, xm, je, personid, person",
            strIBZ, strGroupNo, strRQ, strFS, strXM, strJE, strPersonId, strPerson);
    }

    //其他收入
    public GuideJSResponseInfo SaveGuideJS_qtsr(string strIBZ, string strGroupNo, string strLB, string strDX, string strFYLB, string strSRSM, string strSL, string strSLDW, string strDJ, string strJE, string strXSMoney, string strQdmoney, string strYWRQ, string strQdh, string appath, string ph, string strPersonId, string strPerson)
    {
        // No money_* total reads bz_qtsr; in the save test it moves only qdmoney and djs, both
        // through bz_mx.
        return SaveEntry("bz_qtsr", "ibz, groupno, lb, dx, fylb, srsm, sl, sldw, dj, je, xsmoney, qdmoney, ywrq, qdh, ph, personid, person",
            strIBZ, strGroupNo, strLB, strDX, strFYLB, strSRSM, strSL, strSLDW, strDJ, strJE, strXSMoney, strQdmoney, strYWRQ, strQdh, ph, strPersonId, strPerson);
    }

    //加点
    public GuideJSResponseInfo SaveGuideJS_JD(string strIBZ, string strGroupNo, string strJD, string strKr, string strSL_D_S, string strJG_D_S, string strSL_X_S, string strJG_X_S, string strSL_L_S, string strJG_L_S, string strSL_D_Z, string strJG_D_Z, string strSL_X_Z, string strJG_X_Z, string strSL_L_Z, string strJG_L_Z, string strLr, string strDyTcRatio, string strDyTcMoney, string strSjTcMoney, string strQpTcMoney, string strGsTcMoney, string strXfmoney, string strQdmoney, string strDyyTcMoney, string strQdh, string appath, string ph, string strPersonId, string strPerson)
    {
        // Parameter and column names differ near the end: strDyTcMoney goes to dytc, strSjTcMoney
        // to sjtc and strDyyTcMoney to dyystc. Position decides the pairing.
        return SaveEntry("bz_jd", "ibz, groupno, jd, kr, sl_d_s, jg_d_s, sl_x_s, jg_x_s, sl_l_s, jg_l_s, sl_d_z, jg_d_z, sl_x_z, jg_x_z, sl_l_z, jg_l_z, lr, dytcratio, dytc, sjtc, qptc, gstc, xfmoney, qdmoney, dyystc, qdh, ph, personid, person",
            strIBZ, strGroupNo, strJD, strKr, strSL_D_S, strJG_D_S, strSL_X_S, strJG_X_S, strSL_L_S, strJG_L_S, strSL_D_Z, strJG_D_Z, strSL_X_Z, strJG_X_Z, strSL_L_Z, strJG_L_Z, strLr, strDyTcRatio, strDyTcMoney, strSjTcMoney, strQpTcMoney, strGsTcMoney, strXfmoney, strQdmoney, strDyyTcMoney, strQdh, ph, strPersonId, strPerson);
    }

    //购物
    public GuideJSResponseInfo SaveGuideJS_GW(string strIBZ, string strGroupNo, string strGWD, string strSL_D, string strSL_X, string strSL_L, string strJG, string strGWJEA, string strGWJEB, string strGWJEC, string strGWJED, string strGWJEE, string strGWJEF, string strGWJEA_RATIO, string strGWJEB_RATIO, string strGWJEC_RATIO, string strGWJED_RATIO, string strGWJEE_RATIO, string strGWJEF_RATIO, string strXTJE, string strTCJE, string strGWJE, string strGZJE, string strAVEJE, string strDYTCA_RATIO, string strDYTCB_RATIO, string strDYTCC_RATIO, string strDYTCD_RATIO, string strDYTCE_RATIO, string strDYTCF_RATIO, string strDYTCA, string strDYTCB, string strDYTCC, string strDYTCD, string strDYTCE, string strDYTCF, string strTCSJMONEY, string strTCQPMONEY, string strTCGSMONEY, string strQdh, string appath, string ph, string strPersonId, string strPerson)
    {
        // There are forty-three columns and forty-three values, and strTCSJMONEY, strTCQPMONEY and
        // strTCGSMONEY land in sjtc, pttc and gstc. GetZBData computes money_rtf from sl_d, sl_x,
        // sl_l and jg, so none of the posted gwje amounts enter it.
        return SaveEntry("bz_gw", "ibz, groupno, gwd, sl_d, sl_x, sl_l, jg, gwjea, gwjeb, gwjec, gwjed, gwjee, gwjef, gwjea_ratio, gwjeb_ratio, gwjec_ratio, gwjed_ratio, gwjee_ratio, gwjef_ratio, xtje, tcje, gwje, gzje, aveje, "
            + "dytca_ratio, dytcb_ratio, dytcc_ratio, dytcd_ratio, dytce_ratio, dytcf_ratio, dytca, dytcb, dytcc, dytcd, dytce, dytcf, sjtc, pttc, gstc, qdh, ph, personid, person",
            strIBZ, strGroupNo, strGWD, strSL_D, strSL_X, strSL_L, strJG, strGWJEA, strGWJEB, strGWJEC, strGWJED, strGWJEE, strGWJEF, strGWJEA_RATIO, strGWJEB_RATIO, strGWJEC_RATIO, strGWJED_RATIO, strGWJEE_RATIO, strGWJEF_RATIO, strXTJE, strTCJE, strGWJE, strGZJE, strAVEJE,
            strDYTCA_RATIO, strDYTCB_RATIO, strDYTCC_RATIO, strDYTCD_RATIO, strDYTCE_RATIO, strDYTCF_RATIO, strDYTCA, strDYTCB, strDYTCC, strDYTCD, strDYTCE, strDYTCF, strTCSJMONEY, strTCQPMONEY, strTCGSMONEY, strQdh, ph, strPersonId, strPerson);
    }

    //总报:合计写入报账单
    public GuideJSResponseInfo SaveGuideJS_zb(string strIBZ, string strGroupNo, string strDJS, string strMoneyJ, string strMoneyF, string strMoneyC, string strMoneyCar, string strMoneyD, string strMoneyQt, string strMoneyRTF, string strHjmoney, string strQdmoney, string strXfmoney, string strPersonId, string strPerson)
    {
        // Writes the totals exactly as posted and never compares them with GetZBData; the test's
        // hjmoney of 1210 is the sum of its seven money values (120+380+50+500+70+30+60). zbdate
        // is stamped on every call, so a repeat call overwrites both the totals and the stamp.
        int intRows = SQLHelper.Execute("UPDATE bz SET djs = ?, money_j = ?, money_f = ?, money_c = ?, money_car = ?, money_d = ?, money_qt = ?, money_rtf = ?, hjmoney = ?, qdmoney = ?, xfmoney = ?, zbdate = datetime('now', 'localtime') WHERE id = ?",
            strDJS, strMoneyJ, strMoneyF, strMoneyC, strMoneyCar, strMoneyD, strMoneyQt, strMoneyRTF, strHjmoney, strQdmoney, strXfmoney, strIBZ);
        // Zero affected rows means no bz row has that id; the update itself serves as the
        // existence check.
        if (intRows == 0)
        {
            return Reply<GuideJSResponseInfo>(0, "报账单不存在.");
        }
        return Reply<GuideJSResponseInfo>(1, "保存成功.");
    }
}
