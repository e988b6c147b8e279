/*
 * Lists t_system_baseinfo rows of one info_type in a paged, sortable grid and dispatches the
 * pager's add, delete and modify commands. The type, search column and search text live in view
 * state; rows per page and current page live in Session. DataGridDataBind builds the query from
 * that state, applies the stored sort and hands the count to Pager1 before binding. Row clicks put
 * the chosen ID in the hidden field hd, which delete and modify read.
 */
namespace galdevio.aspx.sys
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class fieldinfo : pagebase
	{
		protected System.Web.UI.WebControls.DropDownList DDLDEPT;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList DDLSEX;
		protected System.Web.UI.WebControls.Label Label1;
		public string sql;
		protected galdevio.modules.Pager Pager1;
		
		
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label lblShowMsg;
		protected System.Web.UI.WebControls.DropDownList ddl_tj;
		protected System.Web.UI.WebControls.TextBox tb_value;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btn_export;
		protected System.Web.UI.WebControls.DataGrid grdSQ;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hd;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hd1;
		public string tj
		{
			get
			{
                return ViewState["tj"].ToString();
			}
			set
			{
				ViewState["tj"]=value;
			}
		}
		
		public string txtvalue
		{
			get
			{
				object ob=ViewState["txtvalue"];
				if(ob==null) return ""; else return ViewState["txtvalue"].ToString();
			}
			set
			{
				ViewState["txtvalue"]=value;
			}
		}

		public string type_id
		{
			get
			{
				object ob=ViewState["type_id"];
				if(ob==null) return ""; else return (string)ob;
			}
			set
			{
				ViewState["type_id"]=value;
			}
		}

		public string sid
		{
			get
			{
				object ob=ViewState["sid"];
				if(ob==null) return string.Empty; else return (string)ob;
			}
			set
			{
				ViewState["sid"]=value;
			}
		}

		/// <summary>
		/// Kept in Session with a default of 10, so the chosen page size carries over to later
		/// requests in the session.
		/// </summary>
		public string rownum
		{
			get
			{
				object ob=Session["rownum"];
				if(ob==null) return "10"; else return (string)ob;
			}
			set
			{
				Session["rownum"]=value;
			}
		}

		/// <summary>
		/// Stored in Session like rownum; starts at page 1.
		/// </summary>
		public int currentPage
		{
			get
			{
				object ob=Session["currentPage"];
				if(ob==null) return 1; else return (int)ob;
			}
			set
			{
				Session["currentPage"]=value;
			}
		}
		csqlcon con=new csqlcon();

		public string url="";
		public string msg="";
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Wired on every request, postbacks included, because event subscriptions are not kept
			// between requests.
			Pager1.NavigationClick+=new EventHandler(Pager1_NavigationClick);
			if(!this.Page.IsPostBack)
			{
                if(Request.Params["typeId"]!=null && Request.Params["typeId"].ToString()!="")
				{
					type_id=Request.Params["typeId"].ToString();
					hd1.Value=type_id;
				}

				if(type_id=="") lblShowMsg.Text=""; else lblShowMsg.Text=HttpUtility.HtmlEncode(type_id);
				tj=Request.Params["tj"];
				txtvalue=Request.Params["value"];
                if(txtvalue!="" && txtvalue!=null)
				{
					tb_value.Text=txtvalue;
					ddl_tj.SelectedValue=tj;
				}

				this.ViewState["SortOrder"]="sort_id";
				this.ViewState["OrderDire"]="asc";				
				DataGridDataBind();
			}
		}

		/// <summary>
		/// 翻页事件处理
		/// 在翻页，增加记录，删除记录，修改记录，改变行样式，时触发
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Pager1_NavigationClick(object sender, System.EventArgs e)
		{	
			// Pager1.msg holds the CommandArgument of the pager's action button; paging buttons
			// and the row-count list leave it empty and fall to the last branch.
			if(Pager1.msg=="add")
			{
				string id="";
                // A new record gets an empty id and the current type, which fieldinfo_modify.aspx
                // uses to prefill its type field.
                url="../showModal.aspx?url=sys/fieldinfo_modify.aspx?id="+id+"~typeid="+type_id;
			}
			else if(Pager1.msg=="del")
			{

				string id=hd.Value;
					if(id=="")
						ShowMessage("请选择一条记录!");
					else
						delrecord(id);
				DataGridDataBind();
				hd.Value="";
			}	
			else if(Pager1.msg=="modify")
			{
				string id=hd.Value;
				if(id=="")
				{
					ShowMessage("请选择一条记录!");
				}
				else
				{
					url="../showModal.aspx?url=sys/fieldinfo_modify.aspx?id="+id;
					hd.Value="";
				}

			}
			else	//换行数，翻页时重新查询
			{			
				rownum=Pager1.listRowNum.SelectedValue;
				currentPage=int.Parse(Pager1.ddl_page.SelectedValue);
				Pager1.PageSize=int.Parse(rownum);
				Pager1.CurrentPageIndex=currentPage;
				DataGridDataBind();
			}			
		}

        
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="str"></param>
		private void delrecord(string str)
		{
			int recordId;
			if(!int.TryParse(str,out recordId))
			{
				ShowMessage("删除失败!");
				return;
			}
			try
			{
				// Rows whose info_code is system, common or manager are excluded, so they remain
				// even though the success message is shown.
				con.executesql("delete from t_system_baseinfo where id="+recordId+" and info_code not in ('system','common','manager')");
				ShowMessage("删除成功!");
				msg="parent.frames.base.location='baseinfo1.aspx'";
			}
			catch
			{
				ShowMessage("删除失败!");
			}
		}

		/// <summary>
		/// 数据绑定
		/// </summary>
		private void DataGridDataBind()
		{
			string ssql="";			
			// The column name is used only if it is one of ddl_tj's item values; the search text
			// and the type have single quotes doubled so they stay inside their string literals.
			if (!(txtvalue=="" || txtvalue==null) && ddl_tj.Items.FindByValue(tj)!=null)
			{
				ssql=" and "+tj+" like '%"+txtvalue.Replace("'","''")+"%'";
			}

			sql="select * from t_system_baseinfo where info_type='"+type_id.Replace("'","''")+"' "+ssql+" ";

			DataView myda=new DataView();
			// If the query fails, the grid is left as it was and no paging values change.
			try{ myda=con.getdataview(sql,"a");}catch{ShowMessage("没有相关数据!");return;}
	
			string sortOrder=(string)this.ViewState["SortOrder"] + " " + (string)this.ViewState["OrderDire"];
			myda.Sort=sortOrder;
			
			// RecordCount goes first: its setter refreshes the pager, and the CurrentPageIndex
			// setter clamps to a page count that depends on record count and page size.
			Pager1.RecordCount=myda.Count;
			Pager1.PageSize=int.Parse(rownum);
			Pager1.CurrentPageIndex=currentPage;
			Pager1.SetPageGrid(this.grdSQ);
			grdSQ.DataSource=myda;
			grdSQ.DataKeyField="id";
			grdSQ.DataBind();		
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
			this.grdSQ.SortCommand+=new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grdSQ_SortCommand);
			this.grdSQ.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.grdSQ_ItemDataBound);
		}
		#endregion



		protected void btnSearch_Click(object sender, System.EventArgs e)
		{
			tj=ddl_tj.SelectedValue;
			txtvalue=tb_value.Text;
			DataGridDataBind();
		}


		protected void grdSQ_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex!=-1)
			{
				// Numbering continues across pages: the first row of page 3 at 10 rows per page
				// shows 0 + 1 + 2*10 = 21; the header has index -1 and is skipped.
				int jnum=e.Item.ItemIndex+1+ (Pager1.CurrentPageIndex - 1)*Pager1.PageSize;
				e.Item.Cells[0].Text=jnum.ToString();
			}

			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				string id=grdSQ.DataKeys[e.Item.ItemIndex].ToString();
				// Passes the row's DataKeys ID and the hidden field name hd to the client click
				// handler, and the modify page plus the same ID to the double-click handler.
				e.Item.Attributes.Add("onclick","OnRowClick('grdSQ','hd','"+id+"')");
                string url="sys/fieldinfo_modify.aspx";
				e.Item.Attributes.Add("ondblclick","Ondbclk('"+url+"','"+id+"','450px','250px','fieldinfo.aspx')");


			}
		}

        /// <summary>
        /// 排序处理
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
		private void grdSQ_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			string colname= e.SortExpression;

			// Clicking the current sort column toggles between Desc and ASC; a new column keeps
			// the existing direction.
			if(this.ViewState["SortOrder"].ToString()==colname)
			{
				if((string)this.ViewState["OrderDire"]=="Desc")
					this.ViewState["OrderDire"]="ASC";
				else
					this.ViewState["OrderDire"]="Desc";
			}
			else
			{
				this.ViewState["SortOrder"]=e.SortExpression;
			}

			foreach(DataGridColumn col in grdSQ.Columns)
			{
				// Arrows are stripped from every header first, so only the sorted column shows
				// one.
				col.HeaderText=col.HeaderText.Replace("▼",string.Empty).Replace("▲",string.Empty);
				if(col.SortExpression==e.SortExpression)
				{
					if(this.ViewState["OrderDire"].ToString()=="Desc")
						col.HeaderText=col.HeaderText+"▼";
					else
						col.HeaderText=col.HeaderText+"▲";
				}
			}
			DataGridDataBind();
		}

		
        
		}
}
