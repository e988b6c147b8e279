/*
 * Shows a pay sheet as an HTML table. The first request fills a dropdown from t_gztable rows,
 * newest ff_date first. Choosing an entry opens the matching .xls file under upfile through the
 * Jet OLE DB provider, reads Sheet1 and builds header and row markup into shead and srows. Every
 * cell is HTML-encoded before it is wrapped in tags, and any failure while reading or building is
 * reported as one generic message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace galdevio.aspx.gz
{
    public class gz_grid : pagebase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddl_gz;
        protected System.Web.UI.WebControls.Label lb_rec_num;

        private csqlcon con = new csqlcon();
        /// <summary>
        /// Public HTML fragments built by the selection handler. They start empty with each page
        /// instance, so each selection renders only its own sheet.
        /// </summary>
        public string srows = "";
        public string shead = "";


        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Binding only on the first request keeps a postback's selected item from being reset
            // before the change handler reads it.
            if (!IsPostBack)
            {
                init_gz();

            }


        }
        private void init_gz()
        {
            string sql = "select * from t_gztable order by ff_date desc";
            DataView dv = con.getdataview(sql, "a");
            this.ddl_gz.DataSource = dv;
            this.ddl_gz.DataTextField = "gz_desc";
            // The value is the stored file name under upfile that the change handler opens; the
            // placeholder inserted next uses value -1.
            this.ddl_gz.DataValueField = "phy_file_name";
            this.ddl_gz.DataBind();
            this.ddl_gz.Items.Insert(0, new ListItem("=选择工资表=", "-1"));
        }
        protected void ddl_gz_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // In the connection string, HDR=Yes takes the first sheet row as column names, IMEX=1
            // reads mixed-type columns as text and Excel 8.0 selects the .xls format. The
            // worksheet must be named Sheet1. A missing file, another format or a locked file
            // makes Fill throw into the catch below.
            try
            {
               
                //预计当前呈报的excel文件路径

                string strExcelPath = Server.MapPath("../../upfile/") + this.ddl_gz.SelectedValue;
                //定义数据读取连接字符串

                string strConnection = "Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source = '" + strExcelPath + "';Extended Properties='Excel 8.0;HDR=Yes;IMEX=1;'";


                //连接到Excel文件
                OleDbConnection odConnection = new OleDbConnection(strConnection);
                ///Sheet1，读取Excel文件中相应SheetName的excel文件内容
                OleDbDataAdapter odAdapter = new OleDbDataAdapter("select * from [Sheet1$]", odConnection);
                //定义输出数据集

                DataSet dSet = new DataSet();
                //调用Fill()方法,执行前面定义的sql语句，将输出数据放到ds数据集

                odAdapter.Fill(dSet);
                
                this.lb_rec_num.Text ="总记录数："+dSet.Tables[0].Rows.Count;
                if (dSet.Tables[0].Rows.Count > 0)
                {
                    int col_num = dSet.Tables[0].Columns.Count;
                    
                    
                    string str = "";
                    string strh = "";
                    for (int k = 0; k < col_num; k++)
                    {
                        strh = HttpUtility.HtmlEncode(dSet.Tables[0].Columns[k].ColumnName);
                        this.shead += "<th scope='col'>" + strh + "</th>";
                        
                    }

                    string s = "";
                    int rec_sum = 0;
                    for (int j = 0; j < dSet.Tables[0].Rows.Count; j++)
                    {
                        s = "<tr align='center' style='height:25px;' onmouseover=\"this.style.backgroundColor='#FFFFAC'\"  onmouseout=\"this.style.backgroundColor='#ffffff' \" >";
                        string temp = "";
                        for (int i = 0; i < col_num; i++)
                        {



                            str = dSet.Tables[0].Rows[j].ItemArray[i].ToString();

                           
                            // Example: a cell holding " A&B " becomes A&amp;B, and an empty or
                            // all-blank cell becomes &nbsp; so the table cell still renders.
                            str = HttpUtility.HtmlEncode(str.Trim());
                            if (str == "")
                            {
                                str = "&nbsp;";
                            }
                            
                                temp += "<td>" + str + "</td>";
                           
                        }
                        // Every column appends a td, so as long as the sheet has at least one
                        // column, each row is counted and added.
                        if (temp!="")
                        {
                            rec_sum++;
                        this.srows += s + temp + "</tr>";
                        }

                    }
                    if (rec_sum == 0)
                    {
                        ShowMessage("没有该员工数据!");
                    }
                                     
                    
                }
                else
                {
                    ShowMessage("该工资表没数据!");
                }
            }
            catch (System.Exception excp)
            {
                ShowMessage("Excel文件格式不正确或Excel文件占用,请检查!");
            }
        }

      
       

    }
}
