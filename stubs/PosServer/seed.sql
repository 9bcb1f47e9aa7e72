-- Seed data of the head-office server stand-in: created into its SQLite file on first start.

-- Users of the terminals
CREATE TABLE users (user_id TEXT PRIMARY KEY, user_name TEXT, password TEXT);
INSERT INTO users VALUES ('001', '张三', '123');
INSERT INTO users VALUES ('002', '李四', 'abc');
INSERT INTO users VALUES ('admin', '管理员', 'admin');

-- Stores (shops and warehouses) and suppliers
CREATE TABLE stores (store_id TEXT PRIMARY KEY, store_name TEXT);
INSERT INTO stores VALUES ('S01', '南京路店');
INSERT INTO stores VALUES ('S02', '淮海路店');
INSERT INTO stores VALUES ('W01', '总仓');
INSERT INTO stores VALUES ('W02', '华东仓');
-- Which stores a user sees, by the kind GetStoreAll asks for: 2 the user's own stores,
-- 1 the counterpart stores of transfers, 6 the user's stores that take sales returns,
-- 5 the stores that send sales returns
CREATE TABLE user_store (user_id TEXT, store_id TEXT, kind INTEGER);
INSERT INTO user_store VALUES ('001', 'S01', 2);
INSERT INTO user_store VALUES ('001', 'S02', 2);
INSERT INTO user_store VALUES ('001', 'W01', 1);
INSERT INTO user_store VALUES ('001', 'W02', 1);
INSERT INTO user_store VALUES ('001', 'S01', 6);
INSERT INTO user_store VALUES ('001', 'S02', 5);
INSERT INTO user_store VALUES ('002', 'S02', 2);
INSERT INTO user_store VALUES ('002', 'W01', 1);
INSERT INTO user_store VALUES ('002', 'S02', 6);
INSERT INTO user_store VALUES ('002', 'S01', 5);
INSERT INTO user_store VALUES ('admin', 'S01', 2);
INSERT INTO user_store VALUES ('admin', 'S02', 2);
INSERT INTO user_store VALUES ('admin', 'W01', 1);
INSERT INTO user_store VALUES ('admin', 'W02', 1);
INSERT INTO user_store VALUES ('admin', 'S01', 6);
INSERT INTO user_store VALUES ('admin', 'S02', 5);
CREATE TABLE suppliers (supplier_id TEXT PRIMARY KEY, supplier_name TEXT);
INSERT INTO suppliers VALUES ('P01', '上海制衣厂');
INSERT INTO suppliers VALUES ('P02', '杭州纺织');
CREATE TABLE user_supplier (user_id TEXT, supplier_id TEXT);
INSERT INTO user_supplier VALUES ('001', 'P01');
INSERT INTO user_supplier VALUES ('001', 'P02');
INSERT INTO user_supplier VALUES ('002', 'P01');
INSERT INTO user_supplier VALUES ('admin', 'P01');
INSERT INTO user_supplier VALUES ('admin', 'P02');

-- Goods: colour (type C) and size (type S) attributes, and SKUs with their barcodes
CREATE TABLE attribs (attrib_type TEXT, attrib_id TEXT, attrib_name TEXT);
INSERT INTO attribs VALUES ('C', '01', '黑色');
INSERT INTO attribs VALUES ('C', '02', '白色');
INSERT INTO attribs VALUES ('C', '03', '红色');
INSERT INTO attribs VALUES ('S', 'M', '中码');
INSERT INTO attribs VALUES ('S', 'L', '大码');
CREATE TABLE skus (sku TEXT PRIMARY KEY, barcode TEXT, style_no TEXT, pname TEXT, color_id TEXT, size_id TEXT);
INSERT INTO skus VALUES ('A1001-01-M', '6901001010001', 'A1001', '男式衬衫', '01', 'M');
INSERT INTO skus VALUES ('A1001-01-L', '6901001010002', 'A1001', '男式衬衫', '01', 'L');
INSERT INTO skus VALUES ('A1001-02-M', '6901001020001', 'A1001', '男式衬衫', '02', 'M');
INSERT INTO skus VALUES ('B2002-03-M', '6902002030001', 'B2002', '女式连衣裙', '03', 'M');
INSERT INTO skus VALUES ('B2002-03-L', '6902002030002', 'B2002', '女式连衣裙', '03', 'L');
INSERT INTO skus VALUES ('C3003-01-L', '6903003010002', 'C3003', '休闲裤', '01', 'L');

-- System parameters sent to the terminals
CREATE TABLE sysparm (parm_id TEXT PRIMARY KEY, parm_value TEXT);
INSERT INTO sysparm VALUES ('SysVersion', 'STD');
INSERT INTO sysparm VALUES ('IsUseSkuOut', '0');

-- The version of each base-data table; a change on the server raises it
CREATE TABLE table_versions (table_name TEXT PRIMARY KEY, version INTEGER);
INSERT INTO table_versions VALUES ('sys_user', 1);
INSERT INTO table_versions VALUES ('TDefAttribDef', 1);
INSERT INTO table_versions VALUES ('tc_sku', 1);
INSERT INTO table_versions VALUES ('tc_sysparm', 1);
-- Any change to a base-data table raises its version
CREATE TRIGGER users_i AFTER INSERT ON users BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'sys_user'; END;
CREATE TRIGGER users_u AFTER UPDATE ON users BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'sys_user'; END;
CREATE TRIGGER users_d AFTER DELETE ON users BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'sys_user'; END;
CREATE TRIGGER attribs_i AFTER INSERT ON attribs BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'TDefAttribDef'; END;
CREATE TRIGGER attribs_u AFTER UPDATE ON attribs BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'TDefAttribDef'; END;
CREATE TRIGGER attribs_d AFTER DELETE ON attribs BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'TDefAttribDef'; END;
CREATE TRIGGER skus_i AFTER INSERT ON skus BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'tc_sku'; END;
CREATE TRIGGER skus_u AFTER UPDATE ON skus BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'tc_sku'; END;
CREATE TRIGGER skus_d AFTER DELETE ON skus BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'tc_sku'; END;
CREATE TRIGGER sysparm_i AFTER INSERT ON sysparm BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'tc_sysparm'; END;
CREATE TRIGGER sysparm_u AFTER UPDATE ON sysparm BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'tc_sysparm'; END;
CREATE TRIGGER sysparm_d AFTER DELETE ON sysparm BEGIN UPDATE table_versions SET version = version + 1 WHERE table_name = 'tc_sysparm'; END;

-- Stocktaking: order types, orders (dates relative to the day the database is created, so that
-- some fall in the last week and some before), the styles a limited order is held to, and the
-- shelves and lines counted so far
CREATE TABLE pand_types (pand_type TEXT PRIMARY KEY, type_name TEXT);
INSERT INTO pand_types VALUES ('1', '普通盘点');
INSERT INTO pand_types VALUES ('2', '款式盘点');
CREATE TABLE pand_orders (ref_no TEXT PRIMARY KEY, store_id TEXT, pand_type TEXT, bill_date TEXT, biller TEXT);
INSERT INTO pand_orders VALUES ('PD0001', 'S01', '1', date('now', 'localtime', '-2 days'), '001');
INSERT INTO pand_orders VALUES ('PD0002', 'S01', '2', date('now', 'localtime', '-5 days'), 'admin');
INSERT INTO pand_orders VALUES ('PD0003', 'S01', '1', date('now', 'localtime', '-30 days'), '001');
INSERT INTO pand_orders VALUES ('PD0004', 'S02', '1', date('now', 'localtime', '-1 days'), '002');
INSERT INTO pand_orders VALUES ('PD0005', 'S02', '2', date('now', 'localtime', '-45 days'), '002');
CREATE TABLE pand_styles (ref_no TEXT, style_no TEXT);
INSERT INTO pand_styles VALUES ('PD0002', 'A1001');
INSERT INTO pand_styles VALUES ('PD0005', 'B2002');
INSERT INTO pand_styles VALUES ('PD0005', 'C3003');
CREATE TABLE pand_shelves (ref_no TEXT, shelf TEXT, store_id TEXT, PRIMARY KEY (ref_no, shelf));
INSERT INTO pand_shelves VALUES ('PD0001', 'A01', 'S01');
INSERT INTO pand_shelves VALUES ('PD0001', 'A02', 'S01');
CREATE TABLE pand_lines (ref_no TEXT, shelf TEXT, sku TEXT, pname TEXT, qty INTEGER);
INSERT INTO pand_lines VALUES ('PD0001', 'A01', 'A1001-01-M', '男式衬衫', 3);
INSERT INTO pand_lines VALUES ('PD0001', 'A01', 'B2002-03-L', '女式连衣裙', 2);
INSERT INTO pand_lines VALUES ('PD0001', 'A02', 'C3003-01-L', '休闲裤', 5);

-- Other sections follow

-- Update
-- Each terminal's settings by its device name; '*' answers any terminal not listed
CREATE TABLE terminals (terminal_id TEXT PRIMARY KEY, shop_id TEXT, is_login_check_update INTEGER);
INSERT INTO terminals VALUES ('*', 'S01', 1);
