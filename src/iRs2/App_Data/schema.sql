-- iRs2 的数据表(SQLite,替代原来的 SQL Server)
-- 导游; password 存 PBKDF2-SHA256 的 次数$盐$哈希, 不存明文
CREATE TABLE person (id integer primary key, code text, name text, password text);

-- 可下载的基础数据:code 为表名
CREATE TABLE downtype (code text primary key, name text);
INSERT INTO downtype (code, name) VALUES ('spot', '景点'), ('hotel', '酒店'), ('objtype', '对象类型'), ('obj', '对象'), ('car', '车辆');

CREATE TABLE spot (id integer primary key, name text, crjg double, etjg double, lrjg double);
CREATE TABLE hotel (id integer primary key, name text, bzjg double, srjg double, djjg double, qpjg double, jcjg double, mfjg double);
CREATE TABLE objtype (id integer primary key, name text);
CREATE TABLE obj (id integer primary key, objtype integer, name text);
CREATE TABLE car (id integer primary key, cd text, sj text, lxdh text, cph text, cxzs integer);

-- 团与游客
CREATE TABLE tourgroup (groupno text primary key, name text, startdate text, enddate text, personid integer);
CREATE TABLE guest (id integer primary key, groupno text, name text, tel text);

-- 报账单(ibz)与总报
CREATE TABLE bz (id integer primary key, groupno text, personid integer, person text, createdate text, djs integer,
  money_j double, money_f double, money_c double, money_car double, money_d double, money_qt double, money_rtf double,
  hjmoney double, qdmoney double, xfmoney double, zbdate text);

-- 报账明细:各列为请求的表单字段,按原样保存
CREATE TABLE bz_j (id integer primary key, ibz integer, groupno, jd, crsl, crjg, etsl, etjg, lrsl, lrjg, zjmoney, xsmoney, qdmoney, xfmoney,
  qdh, ph, personid, person, createdate);
CREATE TABLE bz_f (id integer primary key, ibz integer, groupno, hotel, bzsl, bzjg, srsl, srjg, djsl, djjg, qpsl, qpjg, jcsl, jcjg, mfsl, mfjg,
  hz, zjmoney, xsmoney, qdmoney, xfmoney, qdh, ph, personid, person, createdate);
CREATE TABLE bz_c (id integer primary key, ibz integer, groupno, ct, cttype, crsl, crjg, etsl, etjg, zjmoney, qdmoney, xfmoney, xsmoney,
  qdh, ph, personid, person, createdate);
CREATE TABLE bz_car (id integer primary key, ibz integer, groupno, cd, sj, lxdh, cph, cxzs, ycxs, cf, qsrq, jsrq, xfmoney,
  personid, person, createdate);
CREATE TABLE bz_qtzc (id integer primary key, ibz integer, groupno, lb, dx, fyzt, zcsm, sl, sldw, dj, je, xfmoney, qdmoney,
  qdh, ph, personid, person, createdate);
CREATE TABLE bz_dsdt (id integer primary key, ibz integer, groupno, rq, fs, xm, je, personid, person, createdate);
CREATE TABLE bz_qtsr (id integer primary key, ibz integer, groupno, lb, dx, fylb, srsm, sl, sldw, dj, je, xsmoney, qdmoney, ywrq,
  qdh, ph, personid, person, createdate);
CREATE TABLE bz_jd (id integer primary key, ibz integer, groupno, jd, kr, sl_d_s, jg_d_s, sl_x_s, jg_x_s, sl_l_s, jg_l_s,
  sl_d_z, jg_d_z, sl_x_z, jg_x_z, sl_l_z, jg_l_z, lr, dytcratio, dytc, sjtc, qptc, gstc, xfmoney, qdmoney, dyystc,
  qdh, ph, personid, person, createdate);
CREATE TABLE bz_gw (id integer primary key, ibz integer, groupno, gwd, sl_d, sl_x, sl_l, jg,
  gwjea, gwjeb, gwjec, gwjed, gwjee, gwjef, gwjea_ratio, gwjeb_ratio, gwjec_ratio, gwjed_ratio, gwjee_ratio, gwjef_ratio,
  xtje, tcje, gwje, gzje, aveje, dytca_ratio, dytcb_ratio, dytcc_ratio, dytcd_ratio, dytce_ratio, dytcf_ratio,
  dytca, dytcb, dytcc, dytcd, dytce, dytcf, sjtc, pttc, gstc, qdh, ph, personid, person, createdate);

-- 报账单的各类明细(单据与签单/现付合计用),lb 为类别
CREATE VIEW bz_mx AS
  SELECT '景点' AS lb, ibz, id, qdh, ph, qdmoney, xfmoney FROM bz_j
  UNION ALL SELECT '酒店', ibz, id, qdh, ph, qdmoney, xfmoney FROM bz_f
  UNION ALL SELECT '餐厅', ibz, id, qdh, ph, qdmoney, xfmoney FROM bz_c
  UNION ALL SELECT '车辆', ibz, id, NULL, NULL, NULL, xfmoney FROM bz_car
  UNION ALL SELECT '其他支出', ibz, id, qdh, ph, qdmoney, xfmoney FROM bz_qtzc
  UNION ALL SELECT '其他收入', ibz, id, qdh, ph, qdmoney, NULL FROM bz_qtsr
  UNION ALL SELECT '加点', ibz, id, qdh, ph, qdmoney, xfmoney FROM bz_jd
  UNION ALL SELECT '购物', ibz, id, qdh, ph, NULL, NULL FROM bz_gw;

-- 班车调度
CREATE TABLE bcdy (id integer primary key, rq text, xl text, personid integer);
CREATE TABLE bcdy_car (id integer primary key, bcdy integer, ch text, driver text, js text);
CREATE TABLE bcdy_spot (id integer primary key, bcdy integer, jd integer);
CREATE TABLE bcdy_person (id integer primary key, bcdy integer, ch text, key text, name text, tel text, rs integer);
CREATE TABLE bcdy_dm (id integer primary key, bcdy integer, ch text, driver text, rq text, key text, flag text, mx text, bz text, createdate text);
CREATE TABLE bcdy_jd (id integer primary key, bcdy integer, ch text, jd integer, rq text, key text, xsfs text, sk text, bz text, createdate text);
CREATE TABLE bcdy_bz (id integer primary key, bcdy integer, person text, bc text, driver text, rq text, dfmoney double, tcmoney double, mx text, createdate text);
