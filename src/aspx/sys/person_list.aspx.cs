/*
 * Lists the staff of one department and all its sub-departments in a paged, sortable GridView.
 * Filters come from the query string on first load or from the search box. DataGridDataBind
 * combines them with the department id list built recursively by allid into one SQL query. Sort
 * column and direction are kept in view state, and page size and page index in session. The Pager
 * control raises NavigationClick for add, delete, modify and paging. Add and modify set url to the
 * showModal.aspx wrapper around person_edit. The bound view is cached under the user id for twenty
 * minutes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using galdevio.modules;



namespace galdevio.aspx.sys
{
	public class person_list : galdevio.pagebase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label lb;
		protected System.Web.UI.WebControls.DropDownList ddl_tj;
		protected System.Web.UI.WebControls.TextBox tb_value;
		protected System.Web.UI.WebControls.Button bntQuery;
		protected System.Web.UI.WebControls.Button btn_out;
		protected System.Web.UI.WebControls.Button btn_imp;
		protected System.Web.UI.WebControls.GridView gdv;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hd;
		protected System.Web.UI.HtmlControls.HtmlInputHidden tbhSelectID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hd_deptid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hd_deptname;
		protected galdevio.modules.Pager Pager1;

		csqlcon con=new csqlcon();
	    public string msg;
		public string url="";
		public string   swhere="";
		public string   sql;
		public DataView   dv;	
		public string   Pagemsg="";
        #region 定义
		public string tj
		{
			get{
				return this.ViewState["tj"].ToString();}
			set{this.ViewState["tj"]=value;}
		}

		/// <summary>
		/// Search text. When empty, DataGridDataBind adds no LIKE filter.
		/// </summary>
		public string txtvalue
		{
			get{ 
				object o=this.ViewState["txtvalue"];
				if(o==null)
					return "";
				return this.ViewState["txtvalue"].ToString();}
			set{this.ViewState["txtvalue"]=value;}
		}

		/// <summary>
		/// Page size as a string, kept in session so that it outlives this page instance; it
		/// defaults to 10.
		/// </summary>
		public string rownum
		{
			get{ 
				object o=Session["page"];
				if(o==null)
					return "10";
				return (string)o;}
			set{Session["page"]=value;}
		}
        /// <summary>
        /// This plain field hides pagebase's view-state sid and starts empty on each request. allid
        /// fills it, while pagebase.getalldeptid writes the inherited one instead.
        /// </summary>
        public string sid = "";

		/// <summary>
		/// 1-based page index, kept in session, with a default of 1.
		/// </summary>
		public int currentPage
		{
			get{ 
				object o=Session["CurrentPageIndex"];
				if(o==null)
					return 1;
				return (int)o;}
			set{Session["CurrentPageIndex"]=value;}
		}

		/// <summary>
		/// This is -1 when the request carried no numeric deptid, and it goes into the department
		/// id list unchanged.
		/// </summary>
		public string deptid
		{
			get{
				object o=this.ViewState["deptid"];
				if(o==null)
					return "-1";
				return (string)o;}
			set{this.ViewState["deptid"]=value;}
		}

		public string deptname
		{
			get{
				object o=this.ViewState["deptname"];
				if(o==null)
					return string.Empty;
				return (string)o;}
			set{this.ViewState["deptname"]=value;}
		}
        #endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Event wiring is not kept between requests, so the handler is attached on every
			// request, postbacks included.
			Pager1.NavigationClick +=new EventHandler(Pager1_NavigationClick);
			if(!IsPostBack)
			{
				int deptno;
				// deptid and deptname are taken only when deptid parses as an integer. They are
				// copied to hidden fields for the client.
				if(Request.Params["deptid"]!=null&&Request.Params["deptid"].ToString()!=""&&int.TryParse(Request.Params["deptid"],out deptno))
				{
					deptid=Request.Params["deptid"];
					deptname=Request.Params["deptname"];
					hd_deptid.Value = deptid;
					hd_deptname.Value = deptname;
					
				}
				lb.Text=HttpUtility.HtmlEncode(deptname);
				
				tj=Request.Params["tj"];
				txtvalue=Request.Params["value"];
				if(txtvalue!=""&&txtvalue!=null)
				{
					tb_value.Text=txtvalue;
					ddl_tj.SelectedValue=tj;
				}
				// Initial sort is by the alias of p.id with a blank direction, which DataView
				// sorts ascending.
				ViewState["SortOrder"]="序号";
				ViewState["OrderDire"]=" ";
				
				this.DataGridDataBind();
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
		/// <summary>
		/// Pager1.msg names the pressed pager action. Any value other than add, del or modify is
		/// handled as a page or page-size change.
		/// </summary>
		private void Pager1_NavigationClick(object sender, System.EventArgs e)
		{
			if(Pager1.msg=="add")
			{
				string id="";
				// The empty id makes person_edit open in new-record mode. The tilde is turned back
				// into & by showModal.aspx.
				url="../showModal.aspx?url=sys/person_edit.aspx?id="+id+"~deptid="+deptid;
			}
			else if (Pager1.msg=="del")
			{
				// tbhSelectID carries the selected keys as a comma list. It is cleared after the
				// delete and rebind.
				string tmp=tbhSelectID.Value;
				if(tmp=="")
					ShowMessage("请选择一条记录!");
				else
					delrecord(tmp);
				this.DataGridDataBind();
				tbhSelectID.Value="";
			}
			else if (Pager1.msg=="modify")
			{				
				Pagemsg="modify";
				string id=hd.Value;
				if(id=="")
					ShowMessage("请选择一条记录!");
				else
					url="../showModal.aspx?url=sys/person_edit.aspx?id="+id+"~deptid="+deptid;
				// hd holds the clicked row's key and is cleared so that the next modify needs a
				// fresh selection.
				hd.Value="";
			}
			else
			{						
				// Page size and index are read from the pager's own lists and saved to session
				// before the rebind.
				this.rownum=Pager1.listRowNum.SelectedValue;				
				this.currentPage=int.Parse(Pager1.ddl_page.SelectedValue);
				this.Pager1.PageSize=int.Parse(rownum);
			    this.Pager1.CurrentPageIndex=this.currentPage;
				this.DataGridDataBind();
			}
		}


		#region delrecord
		private void delrecord(string str)
		{
             // A selection of exactly admin is refused here. Inside a longer list, admin is left
             // out by the per_id<>'admin' condition instead.
             if(str=="admin")
             {
                 ShowMessage("系统管理员不能删除!");
             }
             else
             {
                 try
                 {
                     con.executesql("delete from t_system_person where per_id in (" + quoteidlist(str) + ") and per_id<>'admin' ");

                     ShowMessage("删除成功!");

                 }
                 catch
                 {
                     ShowMessage("删除失败!");
                 }
             }
		}

		/// <summary>
		/// Splits on commas, trims each part, strips one pair of surrounding single quotes, then
		/// escapes and requotes it. For example, a,'b' gives 'a','b', and an empty input gives ''.
		/// </summary>
		private static string quoteidlist(string str)
		{
			string list="";
			foreach(string part in str.Split(','))
			{
				string item=part.Trim();
				if(item.Length>=2&&item.StartsWith("'")&&item.EndsWith("'"))
					item=item.Substring(1,item.Length-2);
				if(list!="")
					list+=",";
				list+="'"+sqlquote(item)+"'";
			}
			return list;
		}
		#endregion

		#region DataGridDataBind

		private void DataGridDataBind()
		{
		string sqldept="select * from t_system_person";
		DataTable dtdept=con.getdatatable(sqldept,"a");
	    // When the person table holds more than 50 rows, an alert is shown and the grid is not
	    // bound.
	    if(dtdept.Rows.Count>50)
	   { 
			ShowMessage("测试版数据超过50条，请联系管理员!");
	    }
		else 
		{
			string wherestr;
			// The LIKE filter matches anywhere in the column selected in ddl_tj, using the text
			// box's current value.
			if(txtvalue==""||txtvalue==null)
               wherestr="";
			 else
               wherestr=" and "+ddl_tj.SelectedValue+" like '%"+sqlquote(tb_value.Text)+"%'";
             // Descendant ids come first and the selected id last. For example, department 3 with
             // child 5 and grandchild 7 gives 5,7,3.
             allid(deptid);
             if(sid=="")
             {
                 sid=deptid;
             }
             else
             {
             sid=sid+","+deptid;
             }
             // Staff whose dept_id is in the list are shown, excluding admin. The column aliases
             // become the grid's column names and sort keys.
             string sql="select p.id as 序号,p.per_id as 工号,p.per_name as 姓名,p.tel as 电话,p.mobile as 手机,d.dept_name as 部门  from t_system_person p left join t_system_department d on p.dept_id=d.id where dept_id in ("+sid+") and p.per_id<>'admin' "+wherestr;
			 System.Data.DataView dv=new DataView();	
			try
			{
				// Any query error is reported as no data and leaves the grid as it was.
				dv=con.getdataview(sql,"a");
			}
			catch
			{
				ShowMessage("没有相关数据!");
				return;
			}
			// The sort string is the column alias plus the direction, such as the staff-number
			// alias followed by Desc.
			string SortOrder=(string)ViewState["SortOrder"]+" "+(string)ViewState["OrderDire"];
			dv.Sort=SortOrder;
				
			this.Pager1.RecordCount=dv.Count;
			this.Pager1.PageSize=int.Parse(rownum);
			this.Pager1.CurrentPageIndex=currentPage;
			this.Pager1.SetPageGridView(gdv);
			gdv.DataSource=dv;	
			
			// The staff number is the data key, which gdv_RowDataBound reads back for the row
			// click handlers.
			gdv.DataKeyNames=new string[]{"工号"};
			
			gdv.DataBind();
			// The cache entry is keyed by the current user id, with an absolute expiry twenty
			// minutes ahead and no sliding window.
			Context.Cache.Insert(per.Userid,dv,null,System.DateTime.Now.AddMinutes(20),TimeSpan.Zero);//设置数据缓存			
			}
		}
		#endregion

		#region allid
		/// <summary>
		/// Depth-first walk over parent_id. Each child is appended before its own children, so ids
		/// come out in preorder.
		/// </summary>
		private void allid(string id)
		{
			string sql="select * from t_system_department where parent_id="+id;
			DataSet ds=con.getdataset(sql);
			for(int i=0; i < ds.Tables[0].Rows.Count;i++)
			{
				string id1=ds.Tables[0].Rows[i]["id"].ToString();
				if(sid=="")
				{
					sid=id1;
				}
				else
				{
					sid=sid+","+id1;
				}
				allid(id1);
			}
		}
		#endregion

		protected void bntQuery_Click(object sender, System.EventArgs e)
		{
			tj=ddl_tj.SelectedValue;
			txtvalue=tb_value.Text;
			this.DataGridDataBind();
		}
		#region 排序
		/// <summary>
		/// Clicking the current sort column flips the direction. From the initial blank direction,
		/// the first such click gives Desc. Clicking another column keeps the current direction.
		/// </summary>
		protected void gdv_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
		{
			string sort=e.SortExpression;
			if(ViewState["SortOrder"].ToString()==sort)
			{
				if(((string)ViewState["OrderDire"])=="Desc")
					ViewState["OrderDire"] ="ASC";
				else
					ViewState["OrderDire"] ="Desc";
			}
			else
			{
				ViewState["SortOrder"]=e.SortExpression;
			}
			// Arrows are stripped from every header. The sorted column then gets ▼ for Desc and ▲
			// otherwise.
			foreach (DataControlField field in gdv.Columns)
			{
				field.HeaderText=field.HeaderText.Replace("▼",string.Empty).Replace("▲",string.Empty);
				if(field.SortExpression==e.SortExpression)
				{
					if(ViewState["OrderDire"].ToString()=="Desc")
						field.HeaderText=field.HeaderText+"▼";
					else
						field.HeaderText=field.HeaderText+"▲";
				}
			}
			this.DataGridDataBind();
		}
		#endregion

		protected void gdv_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// Running row number across pages: row index 0 on page 3 with a page size of 10
				// shows 1 + 2 × 10 = 21.
				int i = e.Row.RowIndex + 1+(Pager1.CurrentPageIndex-1)*Pager1.PageSize;
				e.Row.Cells[1].Text=i.ToString();		
				string id=HttpUtility.JavaScriptStringEncode(gdv.DataKeys[e.Row.RowIndex].Value.ToString());
				// A single click passes the key and the hidden field name hd to client functions.
				// A double click opens person_edit for that row.
				e.Row.Attributes.Add("onclick","chkSelected();OnRowClick('gdv','hd','"+id+"')"); //添加点击事件 选中Row	
				string key="sys/person_edit.aspx";
				e.Row.Attributes.Add("ondblclick","OnRowClickRefresh('"+key+"','"+id+"')");//添加行双击事件，弹出编辑窗体
			}
			
		}

		protected void btn_out_Click(object sender, System.EventArgs e)
		{
			// Ends this response and sends the browser to the export page with a title parameter.
			Response.Redirect("../ExpExcel.aspx?Tit=人员信息", true);
		}

		/// <summary>
		/// Only rebinds the grid.
		/// </summary>
		protected void btn_imp_Click(object sender, System.EventArgs e)
		{
			DataGridDataBind();
		}
	}
}
