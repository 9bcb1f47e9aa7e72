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
INSERT INTO user_store VALUES ('admin', 'S02', 1);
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
INSERT INTO pand_lines VALUES ('PD0001', 'A01', '6901001010001', '男式衬衫', 3);
INSERT INTO pand_lines VALUES ('PD0001', 'A01', '6902002030002', '女式连衣裙', 2);
INSERT INTO pand_lines VALUES ('PD0001', 'A02', '6903003010002', '休闲裤', 5);

-- Update
-- Each terminal's settings by its device name; '*' answers any terminal not listed
CREATE TABLE terminals (terminal_id TEXT PRIMARY KEY, shop_id TEXT, is_login_check_update INTEGER);
INSERT INTO terminals VALUES ('*', 'S01', 1);

-- Bills
-- Bill states: transfers and purchase returns go 1 已审核 -> 2 已记账 (posted out) -> 3 已验收
-- (accepted in); purchase receipts wait at 2 for acceptance; sales returns go 0 待记账 -> 2 已记账.
CREATE TABLE bill_states (state INTEGER PRIMARY KEY, state_name TEXT);
INSERT INTO bill_states VALUES (0, '待记账');
INSERT INTO bill_states VALUES (1, '已审核');
INSERT INTO bill_states VALUES (2, '已记账');
INSERT INTO bill_states VALUES (3, '已验收');
-- bill_table: TBusTransfer transfers, TBusPurchase purchase receipts (orig is the supplier),
-- TBuspurret purchase returns (dest is the supplier), TBusSalRet sales returns.
CREATE TABLE bills (ref_no TEXT PRIMARY KEY, bill_table TEXT, bill_type TEXT, bill_type_new TEXT, bill_date TEXT,
  orig_id TEXT, dest_id TEXT, supplier_id TEXT, state INTEGER, charge_date TEXT, accept_date TEXT, opr TEXT, remark TEXT);
CREATE TABLE bill_lines (ref_no TEXT, line_no INTEGER, sku TEXT, qty INTEGER, send_qty INTEGER, receive_qty INTEGER);
-- Boxes packed for a stock-out bill
CREATE TABLE bill_boxes (ref_no TEXT, box_no TEXT, sku TEXT, qty INTEGER);
-- Stock per store and SKU, with its shelf location
CREATE TABLE stock (store_id TEXT, sku TEXT, qty INTEGER, location TEXT, PRIMARY KEY (store_id, sku));
-- The last month-close date of a store: the bill screens' date picker starts from it
CREATE TABLE month_close (store_id TEXT PRIMARY KEY, close_date TEXT);

-- Stock in (入库) for user 001: pending (已记账) and accepted (已验收)
INSERT INTO bills VALUES ('DB1001', 'TBusTransfer', '调拨单', '正常调拨', date('now', '-2 day'), 'W01', 'S01', NULL, 2, date('now', '-1 day'), NULL, '王经理', '春装补货');
INSERT INTO bill_lines VALUES ('DB1001', 1, 'A1001-01-M', 5, 5, 0);
INSERT INTO bill_lines VALUES ('DB1001', 2, 'A1001-01-L', 3, 3, 0);
INSERT INTO bill_lines VALUES ('DB1001', 3, 'B2002-03-M', 2, 2, 0);
INSERT INTO bills VALUES ('DB1002', 'TBusTransfer', '调拨单', '正常调拨', date('now', '-5 day'), 'W02', 'S02', NULL, 2, date('now', '-4 day'), NULL, '王经理', '');
INSERT INTO bill_lines VALUES ('DB1002', 1, 'C3003-01-L', 4, 4, 0);
INSERT INTO bill_lines VALUES ('DB1002', 2, 'B2002-03-L', 2, 1, 0);
INSERT INTO bills VALUES ('CG2001', 'TBusPurchase', '采购单', '正常采购', date('now', '-3 day'), 'P01', 'S01', 'P01', 2, date('now', '-3 day'), NULL, '赵会计', '首单');
INSERT INTO bill_lines VALUES ('CG2001', 1, 'A1001-02-M', 10, 0, 0);
INSERT INTO bill_lines VALUES ('CG2001', 2, 'C3003-01-L', 6, 0, 0);
INSERT INTO bills VALUES ('DB1003', 'TBusTransfer', '调拨单', '正常调拨', date('now', '-6 day'), 'W01', 'S01', NULL, 3, date('now', '-5 day'), date('now', '-4 day'), '王经理', '');
INSERT INTO bill_lines VALUES ('DB1003', 1, 'A1001-01-M', 2, 2, 2);
INSERT INTO bill_lines VALUES ('DB1003', 2, 'C3003-01-L', 3, 3, 2);
INSERT INTO bills VALUES ('DB1009', 'TBusTransfer', '调拨单', '正常调拨', date('now', '-30 day'), 'W01', 'S01', NULL, 2, date('now', '-29 day'), NULL, '王经理', '上月调拨');
INSERT INTO bill_lines VALUES ('DB1009', 1, 'B2002-03-L', 1, 1, 0);

-- Stock out (出库) for user 001: audited (已审核) and posted (已记账); DC3003 and DC3004 are boxed;
-- DC3001 and DC3005 go to one store, so they can be picked together (合并出库)
INSERT INTO bills VALUES ('DC3001', 'TBusTransfer', '调拨单', '退仓', date('now', '-1 day'), 'S01', 'W01', NULL, 1, NULL, NULL, '王经理', '季末退仓');
INSERT INTO bill_lines VALUES ('DC3001', 1, 'A1001-01-M', 4, 0, 0);
INSERT INTO bill_lines VALUES ('DC3001', 2, 'B2002-03-M', 3, 0, 0);
INSERT INTO bill_lines VALUES ('DC3001', 3, 'C3003-01-L', 2, 0, 0);
INSERT INTO bills VALUES ('DC3002', 'TBusTransfer', '调拨单', '店间调拨', date('now', '-2 day'), 'S02', 'S01', NULL, 1, NULL, NULL, '王经理', '');
INSERT INTO bill_lines VALUES ('DC3002', 1, 'A1001-02-M', 2, 0, 0);
INSERT INTO bill_lines VALUES ('DC3002', 2, 'B2002-03-L', 1, 0, 0);
INSERT INTO bills VALUES ('DC3005', 'TBusTransfer', '调拨单', '退仓', date('now', '-1 day'), 'S01', 'W01', NULL, 1, NULL, NULL, '王经理', '');
INSERT INTO bill_lines VALUES ('DC3005', 1, 'A1001-02-M', 2, 0, 0);
INSERT INTO bill_lines VALUES ('DC3005', 2, 'C3003-01-L', 1, 0, 0);
INSERT INTO bills VALUES ('DC3003', 'TBusTransfer', '调拨单', '退仓', date('now', '-2 day'), 'S01', 'W02', NULL, 1, NULL, NULL, '王经理', '已装箱');
INSERT INTO bill_lines VALUES ('DC3003', 1, 'A1001-01-L', 3, 3, 0);
INSERT INTO bill_lines VALUES ('DC3003', 2, 'B2002-03-L', 2, 2, 0);
INSERT INTO bill_boxes VALUES ('DC3003', 'XA0001', 'A1001-01-L', 2);
INSERT INTO bill_boxes VALUES ('DC3003', 'XA0001', 'B2002-03-L', 2);
INSERT INTO bill_boxes VALUES ('DC3003', 'XA0002', 'A1001-01-L', 1);
INSERT INTO bills VALUES ('TH4001', 'TBuspurret', '采购退货单', '质量退货', date('now', '-3 day'), 'S01', 'P02', 'P02', 1, NULL, NULL, '赵会计', '');
INSERT INTO bill_lines VALUES ('TH4001', 1, 'C3003-01-L', 2, 0, 0);
INSERT INTO bills VALUES ('DC3004', 'TBusTransfer', '调拨单', '退仓', date('now', '-4 day'), 'S01', 'W01', NULL, 2, date('now', '-3 day'), NULL, '王经理', '');
INSERT INTO bill_lines VALUES ('DC3004', 1, 'A1001-01-M', 2, 2, 0);
INSERT INTO bill_boxes VALUES ('DC3004', 'XB0001', 'A1001-01-M', 2);
-- Between two stores user 001 doesn't own
INSERT INTO bills VALUES ('DC3009', 'TBusTransfer', '调拨单', '正常调拨', date('now', '-1 day'), 'W01', 'W02', NULL, 1, NULL, NULL, '王经理', '');
INSERT INTO bill_lines VALUES ('DC3009', 1, 'A1001-01-M', 1, 0, 0);

-- Sales returns (销售退货) sent by S02 to S01: pending (待记账) and posted (已记账)
INSERT INTO bills VALUES ('XT5001', 'TBusSalRet', '销售退货单', '顾客退货', date('now', '-1 day'), 'S02', 'S01', 'P01', 0, NULL, NULL, '李店长', '尺码不合');
INSERT INTO bill_lines VALUES ('XT5001', 1, 'A1001-01-M', 1, 0, 0);
INSERT INTO bill_lines VALUES ('XT5001', 2, 'B2002-03-M', 2, 0, 0);
INSERT INTO bills VALUES ('XT5002', 'TBusSalRet', '销售退货单', '质量退货', date('now', '-2 day'), 'S02', 'S01', 'P02', 0, NULL, NULL, '李店长', '');
INSERT INTO bill_lines VALUES ('XT5002', 1, 'C3003-01-L', 1, 0, 0);
INSERT INTO bills VALUES ('XT5003', 'TBusSalRet', '销售退货单', '顾客退货', date('now', '-5 day'), 'S02', 'S01', 'P01', 2, date('now', '-4 day'), NULL, '李店长', '');
INSERT INTO bill_lines VALUES ('XT5003', 1, 'A1001-02-M', 1, 1, 0);

INSERT INTO stock VALUES ('S01', 'A1001-01-M', 12, 'A-01-01');
INSERT INTO stock VALUES ('S01', 'A1001-01-L', 8, 'A-01-02');
INSERT INTO stock VALUES ('S01', 'A1001-02-M', 5, 'A-02-01');
INSERT INTO stock VALUES ('S01', 'B2002-03-M', 6, 'B-01-01');
INSERT INTO stock VALUES ('S01', 'B2002-03-L', 4, 'B-01-02');
INSERT INTO stock VALUES ('S01', 'C3003-01-L', 9, 'C-01-01');
INSERT INTO stock VALUES ('S02', 'A1001-02-M', 7, 'A-02-01');
INSERT INTO stock VALUES ('S02', 'B2002-03-L', 3, 'B-01-02');
INSERT INTO stock VALUES ('S02', 'C3003-01-L', 2, 'C-01-01');
INSERT INTO stock VALUES ('W01', 'A1001-01-M', 100, 'W1-01');
INSERT INTO stock VALUES ('W01', 'A1001-01-L', 80, 'W1-02');
INSERT INTO stock VALUES ('W01', 'B2002-03-M', 50, 'W1-05');
INSERT INTO stock VALUES ('W02', 'C3003-01-L', 40, 'W2-01');
INSERT INTO stock VALUES ('W02', 'B2002-03-L', 30, 'W2-03');

INSERT INTO month_close VALUES ('S01', date('now', 'start of month', '-1 day'));
INSERT INTO month_close VALUES ('S02', date('now', 'start of month', '-1 day'));
INSERT INTO month_close VALUES ('W01', date('now', 'start of month', '-1 month', '-1 day'));
