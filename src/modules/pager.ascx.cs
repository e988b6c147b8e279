/*
 * A paging bar for list pages: navigation buttons, a page dropdown, a rows-per-page list and
 * action buttons. The current page and record count sit in view state; page size is read from
 * listRowNum. Each wired handler updates that state, then raises NavigationClick so the host can
 * rebind its grid. A host sets RecordCount, PageSize and CurrentPageIndex in that order, then
 * calls SetPageGrid or SetPageGridView to copy the 1-based page onto the 0-based grid.
 */
namespace galdevio.modules
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	
	/// <summary>
	///		三大控件的翻页事件处理类
	///	</summary>
	public class Pager : System.Web.UI.UserControl
	{
		public System.Web.UI.WebControls.Label	lb_num;
		public System.Web.UI.WebControls.Button	btn_add;
		public System.Web.UI.WebControls.Button	btn_modify;
		public System.Web.UI.WebControls.Button	btn_Save;
		public System.Web.UI.WebControls.Button	btn_Cancel;
		public System.Web.UI.WebControls.Button	btnFirstPage;
		public System.Web.UI.WebControls.Button	btnPrevPage;
		public System.Web.UI.WebControls.Button	btnNextPage;
		public System.Web.UI.WebControls.Button	btnLastPage;
		public System.Web.UI.WebControls.DropDownList	ddl_page;
		public System.Web.UI.WebControls.DropDownList	listRowNum;
		public System.Web.UI.WebControls.Button	btn_del;
		public System.Web.UI.WebControls.Button	btn_print;
		/// <summary>
		/// Set by btn_Click to the pressed action button's CommandArgument; stays empty for paging
		/// events in the same request.
		/// </summary>
		public string msg="";
		protected System.Web.UI.HtmlControls.HtmlTable Table2;
		protected System.Web.UI.WebControls.Label lbrec;
		protected System.Web.UI.WebControls.Label rec;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label LABEL2;
		protected System.Web.UI.WebControls.Label lblTotal;
		protected System.Web.UI.WebControls.Label labOf;
		
		public event System.EventHandler NavigationClick;	//注册事件，在上层调用此控件的WEBFORM中处理事件


		protected void btnGo_Click(object sender, System.EventArgs e)
		{
			System.Web.UI.WebControls.Button btn=sender as System.Web.UI.WebControls.Button;
			if(null!=btn)
			{ 
				// Writes view state directly: Next on page 5 of 5 stays at 5, and the getter
				// clamps any stored value anyway.
				switch(btn.CommandArgument.Trim())
				{ 
					case "First":
						ViewState["CurrentPageIndex"]=1;
						break;
					case "Prev":
						ViewState["CurrentPageIndex"]=CurrentPageIndex<=1?1:CurrentPageIndex-1;		
						break;
					case "Next":
						ViewState["CurrentPageIndex"]=PageCount>CurrentPageIndex?CurrentPageIndex+1:PageCount;
						break;
					case "Last":
						ViewState["CurrentPageIndex"]=PageCount;

						break;
					default:
						break;
				
				}			
			}		
			 // SetEnable runs before the event, so the page list and button states match the new
			 // page when the host rebinds.
			 SetEnable();
            if (NavigationClick != null)
            {
				 NavigationClick(sender, e);
            }
		}

			

		/// <summary>
		/// 改变行数触发事件
		/// </summary>
		protected void listRowNum_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Setting 0 goes through the clamping setter and stores 1, so a new page size always
			// restarts at the first page.
			CurrentPageIndex=0;

            if (NavigationClick != null)
            {
				NavigationClick(sender, e);
            }
		}

		private void listWidth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (NavigationClick != null)
            {
				NavigationClick(sender, e);
            }
		}
        /// <summary>
        /// 在页加载时初始化设置
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
            {
				SetStyle();
				SetEnable();
				btn_del.Attributes.Add("onclick","javascript:return window.confirm('确定要删除吗?');");
            }
		}

		override protected void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);			
		}
		
        /// <summary>
        /// 设计器生成的方法
        /// </summary>
		private void InitializeComponent()
		{
			
		}
        
        /// <summary>
        /// 设置样式
        /// </summary>
		private void SetStyle()
		{
			btnFirstPage.Attributes["style"]="CURSOR: hand";
			btnLastPage.Attributes["style"]="CURSOR: hand";
			btnNextPage.Attributes["style"]="CURSOR: hand";
			btnPrevPage.Attributes["style"]="CURSOR: hand";				
		}
               
		
        /// <summary>
        /// 设置各可选项的可用性 
        /// </summary>
        private void SetEnable()
        {		
               
					lblTotal.Text=PageCount.ToString();	

					// The page list is rebuilt from scratch, one item per page from 1 to
					// PageCount, with the current page selected.
					ddl_page.Items.Clear();
					for(int i=1;i<=PageCount;i++)
					{
						ddl_page.Items.Add(Convert.ToString(i));
					}
					ddl_page.SelectedValue=CurrentPageIndex.ToString();
					
						btnPrevPage.Enabled=false;
						btnNextPage.Enabled=false;

					// On page 1 of 4, First and Prev are disabled and Next and Last enabled; with
					// a single page all four are off.
					if(PageCount>1)
					{
						btnFirstPage.Enabled=btnPrevPage.Enabled=CurrentPageIndex>1;
						btnNextPage.Enabled=btnLastPage.Enabled=CurrentPageIndex<PageCount;
						
					}
					else
					{
						btnFirstPage.Enabled=false;
						btnLastPage.Enabled=false;
						btnPrevPage.Enabled=false;
						btnNextPage.Enabled=false;
					}


		}
      
        /// <summary>
        /// 当前页索引
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                object ob = ViewState["CurrentPageIndex"];
                // An unset index reads as 1; a stored value above PageCount reads as PageCount and
                // one below 1 as 1, so 7 with 3 pages gives 3. PageCount is never below 1, so the
                // positive check always holds.
                int CurrentPageIndex=ob == null ? 1 : (int)ob;
                if (CurrentPageIndex > this.PageCount&&this.PageCount>0)
                {
                    return PageCount;
                }
                else
                {
                    if (CurrentPageIndex < 1)
                    {
                        return 1;
                    }
                    else
                    {
                        return CurrentPageIndex;
                    }
                }
            }
            set
            {
                int CurrentPageIndex=value;
                // Clamps the same way before storing, so view state holds a page within range for
                // the current record count and page size.
                if (CurrentPageIndex < 1)
                {
                    CurrentPageIndex = 1;
                }
                else
                {
                    if (CurrentPageIndex > PageCount)
                    {
                        CurrentPageIndex = PageCount;
                    }
                }
                ViewState["CurrentPageIndex"]=CurrentPageIndex;
            }
        }

        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCount
        {
            get
            {
                object ob = ViewState["Recordcount"];        
                return ob == null ? 0 : (int)ob;
            }
            set
            {
                ViewState["Recordcount"] = value;
				// Refreshing here rebuilds the page list as soon as the host supplies the count.
				SetEnable();
            }
        }

        /// <summary>
        /// 剩余页数
        /// </summary>
        public int PagesRemain
        {
            get
            {
                return PageCount - CurrentPageIndex;
            }
        }

        /// <summary>
        /// 每页显示的记录数
        /// </summary>
        public int PageSize
        {
            get
            {
				// Page size is not stored separately; it is the selected item of listRowNum, so
				// the list must have a selection.
				return int.Parse(listRowNum.SelectedItem.Value);
            }
            set
            { 
				// The value must match an existing item's value or the assignment throws; the
				// selected item's text is then rewritten to the same number.
				listRowNum.SelectedValue=Convert.ToString(value);
				listRowNum.SelectedItem.Text=Convert.ToString(value);
            }
        }

        /// <summary>
        /// 剩余记录数
        /// </summary>
        public int RecordsRemain
        {
            get
            {
                if (CurrentPageIndex < PageCount)
                {
                    // With 23 records at 10 per page, page 1 gives 23 - 10 = 13; on the last page
                    // the result is 0.
                    return RecordCount - CurrentPageIndex * PageSize;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            get
            {
                // 23 records at 10 per page give ceil(2.3) = 3 pages; with no records the count is
                // 1, not 0.
                return RecordCount > 0 ? (int)System.Math.Ceiling((double)this.RecordCount / (double)this.PageSize) : 1;
            }
        }

        /// <summary>
        /// 设置每页显示行数
        /// </summary>
        /// <param name="v">行数数组</param>
        /// <param name="index">选择的索引</param>
		public void SetPageSizeList(int[] v,int index)
		{
            // An empty array or an index past its end leaves the list unchanged.
            if(v.Length<1)	return;
            if(index > v.Length-1)	return;

			listRowNum.Items.Clear();		
			for(int i=0;i<v.Length;i++)
			{
				listRowNum.Items.Add(new ListItem(v[i].ToString(),v[i].ToString()));
			}
            listRowNum.Items[index].Selected=true;
		}

        /// <summary>
        /// 设置DataGrid的可用性
        /// </summary>
        /// <param name="dg">DataGrid</param>
		public void SetPageGrid(System.Web.UI.WebControls.DataGrid dg)
		{
			// The pager counts pages from 1, while DataGrid counts from 0.
			dg.CurrentPageIndex=this.CurrentPageIndex-1;
			dg.PageSize=this.PageSize;
			rec.Text = Convert.ToString(this.RecordCount);
		}
		
		/// <summary>
		/// 设置GridView的可用性
		/// </summary>
		/// <param name="gv">GridView</param>
		public void SetPageGridView(System.Web.UI.WebControls.GridView gv)
		{
			gv.PageIndex = this.CurrentPageIndex-1;
			gv.PageSize = this.PageSize;
			rec.Text = Convert.ToString(this.RecordCount);
		}


		/// <summary>
		/// 连接按钮
		/// </summary>
		protected void btn_Click(object sender,System.EventArgs e )
		{
			System.Web.UI.WebControls.Button btn=sender as System.Web.UI.WebControls.Button;
			// The host branches on this value, such as add, del or modify.
			msg=btn.CommandArgument.Trim();
            if (NavigationClick != null)
            {
				NavigationClick(sender, e);
            }
		}

        protected void ddl_page_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int iPage=-1;
			try
			{
				iPage=int.Parse(ddl_page.SelectedValue);
			}
			catch
			{
				iPage=-1;
			}
			// A value that does not parse or lies outside 1..PageCount changes nothing and raises
			// no event.
			if(iPage>0 && iPage <= PageCount )
			{
                ViewState["CurrentPageIndex"]=iPage;
			}
			else
			{
				return;
			}
			SetEnable();
            if (NavigationClick != null)
            {
				NavigationClick(sender, e);
            }

		}
	}
}
