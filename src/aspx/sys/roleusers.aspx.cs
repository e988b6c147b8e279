/*
 * Edits the membership of one role, whose id and name come from the query string on the first
 * request. gv_groupuser lists people whose per_id is in t_system_role_user for that role, and
 * gv_otheruser lists everyone else, each joined to their department. Add and delete take
 * comma-separated per_id lists from hidden inputs, write t_system_role_user and rebind both grids.
 * Both grids share one filter and one sort column and direction in view state, and one page size
 * and page number in Session. A change made through either side therefore also applies when the
 * other rebinds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Net.Sockets;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace galdevio.aspx.sys
{
    public class roleusers : pagebase
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblGroupName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnRecentKey;
        protected System.Web.UI.WebControls.DropDownList dropListChosen;
        protected System.Web.UI.WebControls.TextBox txtChosen;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.GridView gv_groupuser;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnOtherKey;
        protected System.Web.UI.WebControls.DropDownList dropListChoosing;
        protected System.Web.UI.WebControls.TextBox txtChoosing;
        protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.GridView gv_otheruser;
        protected System.Web.UI.HtmlControls.HtmlInputHidden tbhSelectID;
        protected galdevio.modules.Pager Pager2;
        protected galdevio.modules.Pager Pager1;


        private string condition = "";
        private csqlcon con = new csqlcon();
        /// <summary>
        /// Only Page_Load sets this, and only to a value that parses as an integer or to -1. That
        /// is what lets the queries and statements below place it in SQL unquoted.
        /// </summary>
        public string roleid
        {
            get
            {
                object obj = ViewState["roleid"];
                if (obj == null)
                    return "-1";
                return (string)obj;
            }
            set
            {
                ViewState["roleid"] = value;
            }
        }

        public string rolename
        {
            get
            {
                object obj = ViewState["rolename"];
                if (obj == null)
                    return "";
                return (string)obj;
            }
            set
            {
                ViewState["rolename"] = value;
            }
        }
        public string dropValue
        {
            get
            {
                object obj = ViewState["dropValue"];
                if (obj == null)
                    return "";
                return (string)obj;
            }
            set
            {
                ViewState["dropValue"] = value;
            }
        }


        public string txtConVal
        {
            get
            {
                object obj = ViewState["txtConVal"];
                if (obj == null)
                    return "";
                return (string)obj;
            }
            set
            {
                ViewState["txtConVal"] = value;
            }
        }

        /// <summary>
        /// Page size as a string, kept in Session under rownum and parsed with int.Parse where
        /// used; 5 until a pager sets it.
        /// </summary>
        public string rownum
        {
            get
            {
                object obj = Session["rownum"];
                if (obj == null)
                    return "5";
                return (string)obj;
            }
            set
            {
                Session["rownum"] = value;
            }
        }
        /// <summary>
        /// Page number in Session, shared by both pagers, so paging one grid also moves the other
        /// the next time it binds.
        /// </summary>
        public int currentPage
        {
            get
            {
                object obj = Session["currentPage"];
                if (obj == null)
                    return 1;
                return (int)obj;
            }
            set
            {
                Session["currentPage"] = value;
            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Handlers are attached on every request, before control events run, so pager clicks
            // during a postback reach these methods. The add, delete and modify buttons and the
            // count label of both pagers are hidden here.
            this.Pager1.NavigationClick += new System.EventHandler(this.Pager1_NavigationClick); 
            this.Pager2.NavigationClick += new System.EventHandler(this.Pager2_NavigationClick);
            this.Pager1.btn_add.Visible = false;
            this.Pager1.btn_del.Visible = false;
            this.Pager1.btn_modify.Visible = false;
            this.Pager1.lb_num.Visible = false;
            this.Pager2.btn_add.Visible = false;
            this.Pager2.btn_del.Visible = false;
            this.Pager2.btn_modify.Visible = false;
            this.Pager2.lb_num.Visible = false;

            // 在此处放置用户代码以初始化页面

            if (!this.Page.IsPostBack)
            {
                this.roleid = this.Page.Request.Params["roleid"];
                this.rolename = this.Page.Request.Params["rolename"];
                int parsedRoleId;
                // A missing or non-numeric roleid becomes -1. That writes a prompt and ends the
                // response, so the grids and the sort keys in view state are never set on that
                // path.
                if (!int.TryParse(this.roleid, out parsedRoleId))
                    this.roleid = "-1";
                if (this.roleid == "-1")
                {
                    string strErr = "<font size=2 Font-Bold=True><strong><center>请从左边列表选择角色</font>";
                    this.Page.Response.Write(strErr);
                    this.Page.Response.End();
                }
                else
                {
                    // Default sort is id descending. The sorting handlers read these keys without
                    // a null check, so they must be set before any sort.
                    ViewState["SortOrder"] = "id";
                    ViewState["OrderDire"] = "Desc";
                    this.lblGroupName.Text = HttpUtility.HtmlEncode(this.rolename);
                    this.BindData1();
                    this.BindData2();
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion

        private void Pager1_NavigationClick(object sender, System.EventArgs e)
        {
            // Page size and page come from the pager's own dropdowns and are written to Session
            // before the grid rebinds; int.Parse throws on a non-numeric value.
            rownum = Pager1.listRowNum.SelectedValue;
            currentPage = int.Parse(Pager1.ddl_page.SelectedValue);
            Pager1.PageSize = int.Parse(rownum);
            Pager1.CurrentPageIndex = currentPage;
            BindData1();
        }
        private void Pager2_NavigationClick(object sender, System.EventArgs e)
        {
            rownum = Pager2.listRowNum.SelectedValue;
            currentPage = int.Parse(Pager2.ddl_page.SelectedValue);
            Pager2.PageSize = int.Parse(rownum);
            Pager2.CurrentPageIndex = currentPage;
            BindData2();
        }
        /// <summary>
        /// Accepts a field only when it is a value listed in either filter dropdown; null or empty
        /// gives false.
        /// </summary>
        private bool IsListedField(string field)
        {
            if (string.IsNullOrEmpty(field))
                return false;
            return this.dropListChosen.Items.FindByValue(field) != null
                || this.dropListChoosing.Items.FindByValue(field) != null;
        }

        /// <summary>
        /// Turns one posted item into an SQL literal or null. A quoted item keeps its outer quotes
        /// and doubles inner ones, so 'O'Neil' gives 'O''Neil'. A plain integer such as -7 passes
        /// unchanged. Anything else, such as abc, 1.5 or a lone quote, gives null so callers stop.
        /// </summary>
        private static string ToSqlValue(string item)
        {
            string v = item.Trim();
            if (v.Length >= 2 && v.StartsWith("'") && v.EndsWith("'"))
                return "'" + v.Substring(1, v.Length - 2).Replace("'", "''") + "'";
            long n;
            if (long.TryParse(v, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n))
                return v;
            return null;
        }

        private void BindData1()
        {
            // dropValue enters the SQL as a bare column name, so the filter is used only when
            // IsListedField accepts it, and the text is quote-doubled. Example: field per_name
            // with text Li adds " and per_name like '%Li%'".
            if (txtConVal == "" || txtConVal == null || !IsListedField(dropValue))
                condition = "";
            else
                condition = " and " + dropValue + " like '%" + txtConVal.Replace("'", "''") + "%'";


            // People whose per_id appears in t_system_role_user for this role, joined to their
            // department, plus the optional filter.
            string sql1 = "select p.id,p.per_id,p.per_name,p.dept_id,p.duty,d.dept_name  from t_system_person p,t_system_department d where p.dept_id=d.id and p.per_id in (select per_id from t_system_role_user where role_id=" + roleid + ") " + condition;
            DataView dv1 = new DataView();
            try
            {
                dv1 = con.getdataview(sql1, "a");
            }
            catch
            {
                // On a query failure the grid keeps its previous binding.
                ShowMessage("没有相关数据!");
                return;
            }



            ///以下用于表头排序
            string sort = (string)ViewState["SortOrder"] + " " + (string)ViewState["OrderDire"];
            dv1.Sort = sort;
            // The pager gets count, size and page before SetPageGridView receives the grid, and
            // only then is the grid bound to the sorted view.
            Pager1.RecordCount = dv1.Count;
            Pager1.PageSize = int.Parse(rownum);
            Pager1.CurrentPageIndex = currentPage;
            Pager1.SetPageGridView(gv_groupuser);

            gv_groupuser.DataSource = dv1;
            // Rows are keyed by the person id column.
            gv_groupuser.DataKeyNames = new string[] { "id" };
            gv_groupuser.DataBind();
        }
        private void BindData2()
        {
            // Same filter rule as BindData1, so a search stored from either side narrows this grid
            // too.
            if (txtConVal == "" || txtConVal == null || !IsListedField(dropValue))
                condition = "";
            else
                condition = " and " + dropValue + " like '%" + txtConVal.Replace("'", "''") + "%'";

            // The complement of BindData1: people whose per_id is not assigned to this role.
            string sql2 = "select p.id,p.per_id,p.per_name,p.dept_id,p.duty,d.dept_name  from t_system_person p,t_system_department d where p.dept_id=d.id and p.per_id not in (select per_id from t_system_role_user where role_id=" + roleid + ") " + condition;
            DataView dv2 = new DataView();
            try
            {
                dv2 = con.getdataview(sql2, "a");

            }
            catch
            {
                ShowMessage("没有相关数据!");
                return;
            }

            ///以下用于表头排序
            string sort = (string)ViewState["SortOrder"] + " " + (string)ViewState["OrderDire"];
            dv2.Sort = sort;
            Pager2.RecordCount = dv2.Count;
            Pager2.PageSize = int.Parse(rownum);
            Pager2.CurrentPageIndex = currentPage;
            Pager2.SetPageGridView(gv_otheruser);



            gv_otheruser.DataSource = dv2;
            gv_otheruser.DataKeyNames = new string[] { "id" };
            gv_otheruser.DataBind();
        }

        protected void btnDelete_Click(object sender, System.EventArgs e)
        {
            string sql = " ";
            // The hidden input carries a comma-separated per_id list.
            string strSelect = this.hdnRecentKey.Value;
            if (strSelect == "")
            {
                ShowMessage("请选择人员!");
                return;
            }
            else
            {
                string[] items = strSelect.Split(',');
                for (int i = 0; i < items.Length; i++)
                {
                    // Every item is checked before any SQL runs, and one unusable item aborts the
                    // whole delete.
                    string item = ToSqlValue(items[i]);
                    if (item == null)
                    {
                        ShowMessage("删除失败!");
                        return;
                    }
                    items[i] = item;
                }
                // One statement removes all items. Example: a hidden value of 'a01', 7 gives
                // per_id in ('a01',7).
                sql = "delete from t_system_role_user where role_id=" + roleid + " and per_id in (" + string.Join(",", items) + ") ";
                try
                {
                    this.con.executesql(sql);
                    ShowMessage("删除成功!");
                }
                catch
                {
                    ShowMessage("删除失败!");
                }
                finally
                {
                    // The connection is closed whether or not the delete worked, and both grids
                    // rebind either way so the lists show the current state.
                    con.sqlcon.Close();
                }
                BindData1();
                BindData2();
            }
        }

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {

            string sql = " ";
            string strSelect = this.tbhSelectID.Value;
            // Items are inserted one statement at a time. An item that ToSqlValue rejects returns
            // at once, with earlier items already inserted and no rebind.
            string[] items = strSelect.Split(",".ToCharArray());
            if (strSelect == "")
            {
                ShowMessage("请选择人员!");
                return;
            }
            else
            {
                for (int i = 0; i < items.Length; i++)
                {
                    string perValue = ToSqlValue(items[i]);
                    if (perValue == null)
                    {
                        ShowMessage("操作失败!");
                        return;
                    }
                    sql = " insert into t_system_role_user(role_id,per_id) values(" + roleid + "," + perValue + ") ";
                    try
                    {
                        this.con.executesql(sql);
                    }
                    catch
                    {
                        ShowMessage("操作失败!");
                        // A failed insert stops the loop, leaving inserts done so far in place;
                        // both grids still rebind.
                        break;
                    }
                }

                BindData1();
                BindData2();
            }
        }


        private void dgrdGroupUser_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
        }

        private void dgrdOtherUser_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
           
            // The chosen field and text are kept in view state and used by both BindData methods
            // from now on. A field without text stops here. Text without a field binds unfiltered,
            // since an empty field fails IsListedField.
            this.dropValue = this.dropListChosen.SelectedValue;
            this.txtConVal = this.txtChosen.Text;
            if (dropValue != "" && dropValue != null)
            {
                if (txtConVal == "" || txtConVal == null)
                {
                    ShowMessage("请输入条件!");
                    return;
                }
            }
            BindData1();
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            
            // Same rule as btnSearch_Click, reading the other grid's controls and rebinding only
            // gv_otheruser.
            this.dropValue = this.dropListChoosing.SelectedValue;
            this.txtConVal = this.txtChoosing.Text;
            if (dropValue != "" && dropValue != null)
            {
                if (txtConVal == "" || txtConVal == null)
                {
                    ShowMessage("请输入条件!");
                    return;
                }
            }
            BindData2();
        }

        protected void gv_groupuser_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strSortExpression = e.SortExpression;
            // Clicking the current sort column flips the direction; another column becomes the
            // sort key with the direction unchanged. Example: from id Desc, clicking id gives id
            // ASC, then clicking per_name gives per_name ASC.
            if (ViewState["SortOrder"].ToString() == strSortExpression)
            {
                if ((string)ViewState["OrderDire"] == "Desc")
                    ViewState["OrderDire"] = "ASC";
                else
                    ViewState["OrderDire"] = "Desc";
            }
            else
            {
                ViewState["SortOrder"] = e.SortExpression;
            }

            foreach (DataControlField dc in gv_groupuser.Columns)
            {
                // Arrows are stripped from every header before the sorted column gets ▼ for Desc
                // or ▲ otherwise, so only one header shows an arrow.
                dc.HeaderText = dc.HeaderText.Replace("▼", string.Empty).Replace("▲", string.Empty);
                if (dc.SortExpression == e.SortExpression)
                {
                    if (ViewState["OrderDire"].ToString() == "Desc")
                        dc.HeaderText = dc.HeaderText + "▼";
                    else
                        dc.HeaderText = dc.HeaderText + "▲";
                }
            }
            BindData1();
        }
        protected void gv_otheruser_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strSortExpression = e.SortExpression;
            // Same toggle as gv_groupuser_Sorting. Both grids read the same sort keys, so sorting
            // one also reorders the other when it next binds.
            if (ViewState["SortOrder"].ToString() == strSortExpression)
            {
                if ((string)ViewState["OrderDire"] == "Desc")
                    ViewState["OrderDire"] = "ASC";
                else
                    ViewState["OrderDire"] = "Desc";
            }
            else
            {
                ViewState["SortOrder"] = e.SortExpression;
            }

            foreach (DataControlField dc in gv_otheruser.Columns)
            {
                dc.HeaderText = dc.HeaderText.Replace("▼", string.Empty).Replace("▲", string.Empty);
                if (dc.SortExpression == e.SortExpression)
                {
                    if (ViewState["OrderDire"].ToString() == "Desc")
                        dc.HeaderText = dc.HeaderText + "▼";
                    else
                        dc.HeaderText = dc.HeaderText + "▲";
                }
            }
            BindData2();
        }

    }
}
