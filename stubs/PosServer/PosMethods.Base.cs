// Part of the head-office server stand-in: log in, the base data the terminals download, and
// the version of each base-data table.
using System;
using System.Collections.Specialized;
using System.Data;

namespace PosServer
{
    public partial class PosMethods
    {
        /// <summary>The user's id and name when the password is right; no rows otherwise.</summary>
        public string ValidUser(NameValueCollection form)
        {
            return Xml(db.Query("User", "select user_id, user_name from users where user_id = @p0 and password = @p1",
                form["userId"], form["password"]));
        }

        public string GetTableVersions(NameValueCollection form)
        {
            return Xml(db.Query("TableVersion", "select table_name, version from table_versions"));
        }

        // The base data, named as the terminals' tables: sys_user, TDefAttribDef, tc_sku, tc_sysparm
        public string GetUsers(NameValueCollection form)
        {
            return Xml(db.Query("sys_user", "select user_id, user_name from users order by user_id"));
        }

        public string GetAttribs(NameValueCollection form)
        {
            return Xml(db.Query("TDefAttribDef", "select attrib_id, attrib_type, attrib_name from attribs order by attrib_type, attrib_id"));
        }

        public string GetSkus(NameValueCollection form)
        {
            return Xml(db.Query("tc_sku", "select sku, barcode, style_no, pname, color_id, size_id from skus order by sku"));
        }

        public string GetSysParms(NameValueCollection form)
        {
            return Xml(db.Query("tc_sysparm", "select parm_id, parm_value from sysparm order by parm_id"));
        }
    }
}
