-- Schema of db.mdb, made by the build when absent (an SQLite file: see stubs/OleDb)
-- Like the Date/Time field of an Access table, 日期 takes only a date.
CREATE TABLE 收支明细 (id INTEGER PRIMARY KEY AUTOINCREMENT, 用户编号 INTEGER, 日期 DATETIME CHECK (julianday(日期) IS NOT NULL), 收支 INTEGER, 金额 DECIMAL, 项目 INTEGER, 摘要 TEXT, 备注说明 TEXT);
CREATE TABLE 收支 (id INTEGER PRIMARY KEY, 收支 TEXT);
CREATE TABLE 收支项目 (id INTEGER PRIMARY KEY, 项目 TEXT);
CREATE TABLE 用户表 (id INTEGER PRIMARY KEY, user TEXT, pwd TEXT, usertype TEXT);
INSERT INTO 收支 VALUES (1, '收入'), (2, '支出');
INSERT INTO 收支项目 VALUES (1, '工资'), (2, '奖金'), (3, '餐饮'), (4, '交通'), (5, '购物'), (6, '其他');
INSERT INTO 用户表 VALUES (1, 'admin', 'admin', '√'), (2, 'user', 'user', '×');
