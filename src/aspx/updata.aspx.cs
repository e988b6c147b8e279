/*
 * Uploads .xls pay sheets and manages their records. Each saved file goes into the upfile folder
 * under a timestamp-prefixed name, and a t_gztable row stores the original name, that physical
 * name, description, pay date and memo. The physical name is the value the pay sheet pages in this
 * code map under upfile and open, so a record and its file belong together. The grid lists the
 * records with paging, sorting and row deletion, which removes the database row and then the file.
 * Every change rebinds through databind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;

namespace galdevio.aspx
{
	public class updata : pagebase
	{
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.FileUpload fileup;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.TextBox tb_desc;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox tb_ffdate;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox tb_memo;
        protected System.Web.UI.WebControls.Button btn_save;
        protected System.Web.UI.WebControls.GridView fgv;
        protected galdevio.modules.Pager Pager1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;

        private csqlcon con = new csqlcon();
        public string sql = "";
        /// <summary>
        /// Page size under Session key page, 10 until the pager changes it; these keys differ from
        /// the ones roleusers uses.
        /// </summary>
        public string rownum
        {
            get
            {
                object obj = Session["page"];
                if (obj == null)
                    return "10";
                return (string)obj;
            }
            set
            {
                Session["page"] = value;
            }
        }

        /// <summary>
        /// Page number under Session key CurrentPageIndex, 1 by default.
        /// </summary>
        public int currentPage
        {
            get
            {
                object obj = Session["CurrentPageIndex"];
                if (obj == null)
                    return 1;
                return (int)obj;
            }
            set
            {
                Session["CurrentPageIndex"] = value;
            }
        }

		protected void Page_Load(object sender, System.EventArgs e)
		{
            this.Pager1.btn_add.Visible = false;
            this.Pager1.btn_del.Visible = false;
            this.Pager1.btn_modify.Visible = false;
            // The handler is attached on every request so pager clicks in a postback reach
            // Pager1_NavigationClick.
            this.Pager1.NavigationClick += new System.EventHandler(this.Pager1_NavigationClick);		
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{	
                // The sort keys are set before the first databind; fgv_Sorting and databind read
                // them without a null check.
                ViewState["SortOrder"] = "id";
                ViewState["OrderDire"] = "Desc";
                databind();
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

        private void databind()
        {
            string sqlselect = "select * from t_gztable order by id desc";

            DataView dvselect = new DataView();
            try
            {
                dvselect = this.con.getdataview(sqlselect, "a");
            }
            catch
            {
                ShowMessage("没有相关数据!");
                return;
            }
            dvselect.Sort = (string)ViewState["SortOrder"] + " " + (string)ViewState["OrderDire"];
            // The pager gets count, size and page before SetPageGridView receives the grid, and
            // only then is the grid bound.
            Pager1.RecordCount = dvselect.Count;          
            Pager1.PageSize = int.Parse(rownum);
            Pager1.CurrentPageIndex = currentPage;
            Pager1.SetPageGridView(fgv);

            this.fgv.DataSource = dvselect;
            this.fgv.DataKeyNames = new string[] { "id" };
            this.fgv.DataBind();
        }
        private void Pager1_NavigationClick(object sender, System.EventArgs e)
        {
            rownum = Pager1.listRowNum.SelectedValue;
            // int.Parse throws if the pager's page dropdown holds a non-numeric value.
            currentPage = int.Parse(Pager1.ddl_page.SelectedValue);
            Pager1.PageSize = int.Parse(rownum);
            Pager1.CurrentPageIndex = currentPage;
            databind();
        }

        protected void btn_save_Click(object sender, System.EventArgs e)
        {
                System.String savePath;
                // No file posted means nothing is saved and no message is shown.
                if (fileup.HasFile == false)
                {
                    return;
                }
                else
                {
                    try
                    {
                        string file_name = fileup.PostedFile.FileName;

                        //删除路径
                        file_name = System.IO.Path.GetFileName(file_name);
                        // Only the .xls extension is accepted, in any letter case, matching the
                        // Excel 8.0 format the pay sheet pages read.
                        if (System.IO.Path.GetExtension(file_name).ToLower() != ".xls")
                        {
                            ShowMessage("保存失败!");
                            return;
                        }


                        // Fourteen digits from year to second. Used as a prefix, it keeps uploads
                        // of one file name made in different seconds apart.
                        string phy_name = System.DateTime.Now.ToString("yyyyMMddHHmmss");

                        // The file is written before the insert. The stored phy_file_name is the
                        // same timestamp plus name, so the viewer pages find exactly this file.
                        savePath = Server.MapPath("../../upfile/") + phy_name + file_name;


                        fileup.PostedFile.SaveAs(savePath);

                        string gz_desc = this.tb_desc.Text;
                        string ff_date = this.tb_ffdate.Text;
                        string memo = this.tb_memo.Text;
                        string sql_file_name = file_name.Replace("'", "''");
                        // Each text value has single quotes doubled so it stays one SQL literal;
                        // the pay date goes in as typed text.
                        this.sql = "insert into t_gztable(file_name,phy_file_name,gz_desc,ff_date,bz) values('" + sql_file_name + "','" + phy_name + sql_file_name + "','" + gz_desc.Replace("'", "''") + "','" + ff_date.Replace("'", "''") + "','" + memo.Replace("'", "''") + "')";
                        this.con.executesql(sql);
                        ShowMessage("保存成功!");
                    }
                    catch (System.Exception ex)
                    {
                        // A failure in saving the file or in the insert lands here; either way the
                        // grid is rebound below.
                        ShowMessage("保存失败!");
                    }
                    databind();
                }
           }
           
            

        

        protected void fgv_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Column 1 is hidden in every row, header included, yet RowDeleting still reads the
            // physical file name from its text.
            e.Row.Cells[1].Visible = false;
            // Data rows only: the first cell's first control is cast to ImageButton and gets a
            // confirm dialog that cancels the click when declined.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                ((ImageButton)e.Row.Cells[0].Controls[0]).Attributes.Add("onclick", "if(!confirm('确认要删除该附件吗？')) { return false;} ");
                DataRowView rv = (DataRowView)e.Row.DataItem;
                string bz = rv["bz"].ToString();
                // The cell shows the memo HTML-encoded, cut to 15 characters plus ... when longer,
                // while the click alert shows the whole memo encoded as a JavaScript string. A
                // DBNull memo becomes empty through ToString.
                e.Row.Cells[5].Text = "<a href='#'>" + HttpUtility.HtmlEncode(SubStr(bz, 15)) + "</a>";
                e.Row.Cells[5].Attributes.Add("onclick", "javascript:alert('" + HttpUtility.JavaScriptStringEncode(bz) + "')");
                    
                
               
            }
        }

        /// <summary>
        /// Builds a download link with the value URL-encoded. Example: a b.xls gives
        /// ../xmfjxz.aspx?file=../upfile/a+b.xls, and null gives an empty name.
        /// </summary>
        public string getpath(object a)
        {
            return "../xmfjxz.aspx?file=../upfile/" + HttpUtility.UrlEncode(System.Convert.ToString(a));
        }

        protected void fgv_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            //删除行
            if (fgv.DataKeys[e.RowIndex].Value == null)
            { }
            else
            {
                // The key is the id from DataKeyNames; a null key makes the handler do nothing.
                string key = fgv.DataKeys[e.RowIndex].Value.ToString();

                //定义删除表头数据语句
                string sqldelete = "delete from t_gztable where id=" + key;

                //获取物理文件名，以便删除该文件
                string phyname = fgv.Rows[e.RowIndex].Cells[1].Text;
                string filedelete = Server.MapPath("../../upfile/") + phyname;

                // The database row is removed first, and the file is deleted only if that succeeds
                // and the file exists. Any exception skips the rebind and shows the failure
                // message.
                try
                {
                    this.con.executesql(sqldelete);
                    if (System.IO.File.Exists(filedelete))
                    {
                        System.IO.File.Delete(filedelete);
                    }

                    databind();

                    ShowMessage("文件删除成功!");
                    return;
                }
                catch
                {
                    ShowMessage("文件删除失败!");
                    return;
                }
            }

        }

        protected void fgv_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strSortExpression = e.SortExpression;
            // Clicking the current sort column flips between Desc and ASC; another column becomes
            // the key with the direction kept. Arrows are stripped from all headers and added to
            // the sorted one.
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

            foreach (DataControlField dc in fgv.Columns)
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
            databind();
        }
        /// <summary>
        /// Returns the string unchanged up to nLeng characters, otherwise its first nLeng
        /// characters plus .... Example: 20 characters with nLeng 15 give 15 characters and .... A
        /// null string throws.
        /// </summary>
        public string SubStr(string sString, int nLeng)
        {
            if (sString.Length <= nLeng)
            {
               return sString;
               
            }
            string sNewStr = sString.Substring(0, nLeng);
            sNewStr += "...";
            return sNewStr;
        }
        
	}
}
