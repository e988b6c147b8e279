/*
 * Maintains the list of base-info types. The list box shows each distinct info_type in
 * t_system_baseinfo, and the buttons add a type, delete every row of the selected type, or rename
 * it. The type "角色类型", which the role list page reads its roles from, cannot be deleted or renamed
 * here. Results go back as script in msg, which on success reloads this page and may repoint the
 * fieldinfo frame.
 */
#region ' Class Name:_base
#endregion

#region //引用的命名空间
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion


namespace galdevio.aspx.sys
{
    /// <summary>
    /// _base 的摘要说明。
    /// </summary>
    public class _base : pagebase
    {
        public string msg;
        public string sid = "";//选择的第几个
        private csqlcon con = new csqlcon();
        public string url;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button btn_add;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.Label lbl_base_type;
        protected System.Web.UI.WebControls.TextBox tb_info_type;
        protected System.Web.UI.WebControls.ListBox lb_base;
        protected System.Web.UI.WebControls.Button btn_save;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                lb_base.Items.Clear();
                ini_item();
                // The browser asks for confirmation before the delete postback. Cancelling the
                // dialog returns false, which stops the postback.
                btnDelete.Attributes.Add("onClick", "javascript:return confirm('操作会同时删除子类型和此基础类型,且不可恢复。确定要删除吗？');");
                lb_base.Attributes.Add("onClick", "change()");
            }

        }
        //显示基础类型

        private void ini_item()
        {
            String str;
            // Distinct gives one entry per type, however many rows share it. Each item uses the
            // type as both its text and its value.
            String sql = "select distinct info_type from t_system_baseinfo ";
            DataSet ds = con.getdataset(sql);
            DataRow[] dra = ds.Tables[0].Select();

            foreach (DataRow dr in dra)
            {
                ListItem li = new ListItem();
                str = dr["info_type"].ToString();
                li.Text = str;
                li.Value = str;
                li.Attributes.Add("style", "height:50px");
                lb_base.Items.Add(li);
            }

        }

        protected void lb_base_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        protected void btn_add_Click(object sender, System.EventArgs e)
        {
            string types = tb_info_type.Text.Trim();
            // A blank or whitespace-only name does nothing and leaves msg unset.
            if (types.Length == 0) return;
            string sql = "select * from t_system_baseinfo where info_type='" + SqlText(types) + "'";
            DataTable dt = con.getdatatable(sql, "a");

            if (dt.Rows.Count > 0)
            {
                msg = "alert('该类型已经存在!')";
            }
            else
            {
                // Only info_type is given, so the new type starts as a single row whose other
                // columns this statement leaves unset.
                sql = " insert into t_system_baseinfo(info_type) values('" + SqlText(types) + "')";


                try
                {
                    con.executesql(sql);
                    // On success the page reloads and the fieldinfo frame opens with typeId set to
                    // the new type.
                    msg = "alert('新增成功!');window.location=window.location.href;parent.frames.fieldinfo.location = '../sys/fieldinfo.aspx?typeId=" + types + "';";
                }
                catch
                {
                    msg = "alert('新增失败!')";
                }
            }
        }

        protected void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (lb_base.SelectedIndex == -1)
            {
                msg = "alert('请选择一个类型!')";
            }
            else
            {
                string strType = lb_base.SelectedValue;
                // The comparison is by exact value, so only that one type is protected.
                if (strType == "角色类型")
                {
                    ShowMessage("系统类型,不能删除!");
                }
                else
                {
                    try
                    {
                        // Deletes every row whose info_type equals the selected value, which
                        // removes the type together with all entries under it.
                        con.executesql("delete from t_system_baseinfo where info_type ='" + SqlText(strType) + "'");
                        msg = "alert('删除成功!'); window.location=window.location.href;parent.frames.fieldinfo.location='fieldinfo.aspx'";

                    }
                    catch
                    {
                        msg = "alert('删除失败!')";
                    }
                }

            }
        }

        protected void btn_save_Click(object sender, System.EventArgs e)
        {
            // With nothing selected, SelectedValue is an empty string.
            string strOldType = lb_base.SelectedValue;
            if (strOldType == "角色类型")
            {
                ShowMessage("系统类型,不能修改!");
            }
            else
            {
                string strNewType = tb_info_type.Text.Trim();
                if (strNewType.Length == 0) return;

                try
                {
                    // Renames the type on all of its rows at once. The check above keeps the role
                    // type from being renamed.
                    con.executesql("update t_system_baseinfo set info_type='" + SqlText(strNewType) + "' where info_type ='" + SqlText(strOldType) + "'");
                    msg = "alert('修改成功!');window.location=window.location.href;";
                }
                catch
                {
                    msg = "alert('修改失败!')";
                }
            }

        }

        private static string SqlText(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }
  
    }
}
