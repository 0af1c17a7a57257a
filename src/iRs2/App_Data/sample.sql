-- 第一次启动时载入的样例数据,测试也用它
INSERT INTO person (id, code, name, password) VALUES (1, 'dy001', '张导', '100000$BrIvraY/aAxS07+xNiRRqQ==$dgMZXfKn4taIgsqw2LUP1IIKORxMIGROIKugIFFW7BQ=');

INSERT INTO spot (id, name, crjg, etjg, lrjg) VALUES (1, '故宫', 60, 20, 30), (2, '长城', 45, 25, 0);
INSERT INTO hotel (id, name, bzjg, srjg, djjg, qpjg, jcjg, mfjg) VALUES (1, '和平宾馆', 380, 320, 260, 180, 40, 0);
INSERT INTO objtype (id, name) VALUES (1, '餐厅'), (2, '购物店');
INSERT INTO obj (id, objtype, name) VALUES (1, 1, '全聚德'), (2, 1, '东来顺'), (3, 2, '丝绸商店');
INSERT INTO car (id, cd, sj, lxdh, cph, cxzs) VALUES (1, '首汽车队', '王师傅', '13800000001', '京A12345', 45), (2, '北旅车队', '李师傅', '13800000002', '京B54321', 33);

INSERT INTO tourgroup (groupno, name, startdate, enddate, personid) VALUES ('BJ20261201', '北京五日游', '2026-12-01', '2026-12-05', 1);
INSERT INTO guest (id, groupno, name, tel) VALUES (1, 'BJ20261201', '赵一', '13900000001'), (2, 'BJ20261201', '钱二', '13900000002');

INSERT INTO bcdy (id, rq, xl, personid) VALUES (1, '2026-12-11', '市区一日游', 1);
INSERT INTO bcdy_car (id, bcdy, ch, driver, js) VALUES (1, 1, '1', '王师傅', '');
INSERT INTO bcdy_spot (id, bcdy, jd) VALUES (1, 1, 1), (2, 1, 2);
INSERT INTO bcdy_person (id, bcdy, ch, key, name, tel, rs) VALUES (1, 1, '1', 'K001', '孙三', '13900000003', 2), (2, 1, '1', 'K002', '李四', '13900000004', 1);
