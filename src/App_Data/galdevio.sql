-- galdevio: schema and seed; scripts/start makes App_Data/galdevio.db from this file with sqlite3.
CREATE TABLE t_system_department(id INTEGER PRIMARY KEY AUTOINCREMENT, parent_id INTEGER DEFAULT 0, dept_name TEXT, sort_id INTEGER);
CREATE TABLE t_system_person(id INTEGER PRIMARY KEY AUTOINCREMENT, per_id TEXT UNIQUE, per_name TEXT, pwd TEXT, flag TEXT DEFAULT '1', dept_id INTEGER, tel TEXT, mobile TEXT, duty TEXT);
CREATE TABLE t_system_role_user(role_id INTEGER, per_id TEXT);
CREATE TABLE t_system_baseinfo(id INTEGER PRIMARY KEY AUTOINCREMENT, info_type TEXT, info_name TEXT, info_desc TEXT, info_code TEXT DEFAULT '', sort_id INTEGER);
CREATE TABLE t_system_menu(id INTEGER PRIMARY KEY AUTOINCREMENT, farther_id INTEGER, menu_name TEXT, url TEXT, sort_id INTEGER);
CREATE TABLE t_gztable(id INTEGER PRIMARY KEY AUTOINCREMENT, file_name TEXT, phy_file_name TEXT, gz_desc TEXT, ff_date TEXT, bz TEXT);

INSERT INTO t_system_department(id, parent_id, dept_name, sort_id) VALUES(1, 0, '总公司', 1);
INSERT INTO t_system_person(per_id, per_name, pwd, flag, dept_id) VALUES('admin', '系统管理员', 'admin', '2', 1);
INSERT INTO t_system_baseinfo(id, info_type, info_name, info_desc, info_code, sort_id) VALUES(1, '角色类型', '系统管理员', '管理部门、人员、基础信息和工资表', 'system', 1);
INSERT INTO t_system_baseinfo(id, info_type, info_name, info_desc, info_code, sort_id) VALUES(2, '角色类型', '普通员工', '查询本人工资条', 'common', 2);
INSERT INTO t_system_baseinfo(id, info_type, info_name, info_desc, info_code, sort_id) VALUES(3, '角色类型', '部门主管', '查询本部门及下级部门的工资条', 'manager', 3);
INSERT INTO t_system_role_user(role_id, per_id) VALUES(1, 'admin');
INSERT INTO t_system_menu(id, farther_id, menu_name, url, sort_id) VALUES(1, 0, '系统管理', '', 1);
INSERT INTO t_system_menu(farther_id, menu_name, url, sort_id) VALUES(1, '部门人员', '../aspx/sys/frm_dept_person.aspx', 1);
INSERT INTO t_system_menu(farther_id, menu_name, url, sort_id) VALUES(1, '基础信息', '../aspx/sys/frm_base_field.aspx', 2);
INSERT INTO t_system_menu(farther_id, menu_name, url, sort_id) VALUES(1, '信息类型', '../aspx/sys/edit_base.aspx', 3);
INSERT INTO t_system_menu(farther_id, menu_name, url, sort_id) VALUES(1, '角色用户', '../aspx/sys/frm_role_user.aspx', 4);
INSERT INTO t_system_menu(id, farther_id, menu_name, url, sort_id) VALUES(10, 0, '工资管理', '', 2);
INSERT INTO t_system_menu(farther_id, menu_name, url, sort_id) VALUES(10, '工资表上传', '../aspx/gz/updata.aspx', 1);
INSERT INTO t_system_menu(farther_id, menu_name, url, sort_id) VALUES(10, '工资表查看', '../aspx/gz/gz_grid.aspx', 2);
INSERT INTO t_system_menu(farther_id, menu_name, url, sort_id) VALUES(10, '修改密码', '../aspx/gz/changepassword.aspx', 3);
