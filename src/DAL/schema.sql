-- Local tables of pos.sdf, created when the file is new.

-- Base data downloaded from the server
CREATE TABLE sys_user (user_id nvarchar(20) PRIMARY KEY, user_name nvarchar(50));
CREATE TABLE TDefAttribDef (attrib_id nvarchar(20), attrib_type nvarchar(10), attrib_name nvarchar(50), PRIMARY KEY (attrib_type, attrib_id));
CREATE TABLE tc_sku (sku nvarchar(30) PRIMARY KEY, barcode nvarchar(30), style_no nvarchar(30), pname nvarchar(100), color_id nvarchar(20), size_id nvarchar(20));
CREATE INDEX ix_tc_sku_barcode ON tc_sku (barcode);
CREATE INDEX ix_tc_sku_style ON tc_sku (style_no);
CREATE TABLE tc_sysparm (parm_id nvarchar(50) PRIMARY KEY, parm_value nvarchar(200));
-- The server's version of each downloaded table
CREATE TABLE tc_tableversion (table_name nvarchar(50) PRIMARY KEY, version int);

-- Stocktaking counted on the device: one header a shelf, and its lines
CREATE TABLE tc_Pand (ref_no nvarchar(30), shelf nvarchar(30), store_id nvarchar(20), store_name nvarchar(50), pand_type nvarchar(10), pandtype_name nvarchar(50), biller nvarchar(20), biller_name nvarchar(50), bill_date nvarchar(20), tran_state nvarchar(10), PRIMARY KEY (ref_no, shelf));
CREATE TABLE tc_PandDt (ref_no nvarchar(30), shelf nvarchar(30), sku nvarchar(30), pname nvarchar(100), qty int);
CREATE INDEX ix_tc_PandDt ON tc_PandDt (ref_no, shelf);
-- An order's counts queried from the server (盘点查询)
CREATE TABLE tc_PandQuery (ref_no nvarchar(30), shelf nvarchar(30), sku nvarchar(30), pname nvarchar(100), qty int);

-- Bills kept on the device when their upload failed
CREATE TABLE tc_transfer (ref_no nvarchar(30) PRIMARY KEY, bill_table nvarchar(30), op_type int, remark nvarchar(200), bill_date nvarchar(20), orig_id nvarchar(20), dest_id nvarchar(20));
CREATE TABLE tc_transferDt (ref_no nvarchar(30), sku nvarchar(30), style_no nvarchar(30), pname nvarchar(100), color_name nvarchar(50), size_name nvarchar(50), attrib nvarchar(50), qty int, sendqty int, receiveqty int, stockqty int, line int);
CREATE TABLE tc_salret (ref_no nvarchar(30) PRIMARY KEY, bill_table nvarchar(30), op_type int, remark nvarchar(200), bill_date nvarchar(20), orig_id nvarchar(20), dest_id nvarchar(20));
CREATE TABLE tc_salretDt (ref_no nvarchar(30), sku nvarchar(30), style_no nvarchar(30), pname nvarchar(100), color_name nvarchar(50), size_name nvarchar(50), attrib nvarchar(50), qty int, sendqty int, receiveqty int, stockqty int, line int);
