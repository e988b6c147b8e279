/*
 * Shows a pay sheet limited to the people the current user may see. The first request stores the
 * role list and department in view state and fills the dropdown from t_gztable, newest id first.
 * On selection, perlist gets one of two sets of ids. When "manager" is found in the role list
 * after its first character, it gets every per_id whose dept_id is in sid after getalldeptid runs,
 * plus the user's own department. Otherwise it gets only per.Userid. The memo is then shown and
 * only Sheet1 rows whose first column matches perlist are rendered. Previous and next buttons step
 * through the dropdown and rerun the same handler.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace galdevio.aspx.gz
{
    public class gz_query_grid : pagebase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lb;
        protected System.Web.UI.WebControls.LinkButton btnRePwd;
        protected System.Web.UI.WebControls.LinkButton btnReLogin;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddl_gz;
        protected System.Web.UI.WebControls.Button bntQuery;
        protected System.Web.UI.WebControls.Button btn_pre;
        protected System.Web.UI.WebControls.Button btn_next;
        protected System.Web.UI.WebControls.Label lb_bz;

        private csqlcon con = new csqlcon();
        public string srows = "";
        public string shead = "";
        private string sql = "";
        /// <summary>
        /// Per_id strings allowed in the rendered table. The list is filled afresh by each run of
        /// the selection handler and compared with each row's first cell.
        /// </summary>
        private ArrayList perlist = new ArrayList();

        /// <summary>
        /// Kept in view state so postbacks reuse the role list read on the first request; empty
        /// when never set.
        /// </summary>
        public string rolelist
        {
            get
            {
                object obj = ViewState["rolelist"];
                if (obj == null)
                    return "";
                return (string)obj;
            }
            set
            {
                ViewState["rolelist"] = value;
            }
        }


        public string curdeptid
        {
            get
            {
                object obj = ViewState["curdeptid"];
                if (obj == null)
                    return "";
                return (string)obj;
            }
            set
            {
                ViewState["curdeptid"] = value;
            }
        }


        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                //判断是否为部门主管

                this.rolelist = get_role_list();
                // Stored once on the first request; the selection handler starts its department
                // expansion from this id.
                this.curdeptid = per.Deptid;
                init_gz();
                this.lb.Text = "工号：" + per.Userid.ToString() + "  姓名：" + per.Username.ToString();

            }


        }
        private void init_gz()
        {
            string sql = "select * from t_gztable order by id desc";
            DataView dv = con.getdataview(sql, "a");
            this.ddl_gz.DataSource = dv;
            this.ddl_gz.DataTextField = "gz_desc";
            this.ddl_gz.DataValueField = "phy_file_name";
            this.ddl_gz.DataBind();
            this.ddl_gz.Items.Insert(0, new ListItem("=选择工资表=", "-1"));
        }
        protected void ddl_gz_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            //判断是否为部门主管

            if (rolelist.IndexOf("manager") > 0)
            {
                // sid is cleared so the check below sees only what getalldeptid leaves in it.
                // Example: if it leaves "12,15" and curdeptid is 7, sid becomes "12,15,7"; if it
                // leaves nothing, sid is just 7.
                this.sid = "";
                getalldeptid(curdeptid);
                if (sid == "")
                {
                    sid = curdeptid;
                }
                else
                {
                    sid = sid + "," + curdeptid;
                }
                // sid is placed into an IN list as it stands, so each comma-separated entry must
                // already be a valid SQL value.
                this.sql = "select per_id from t_system_person where dept_id in (" + sid + ")";
                OleDbDataReader dr = this.con.getdatareader(sql);
                while (dr.Read())
                {
                    perlist.Add(dr["per_id"].ToString());
                }
                // All ids are copied into perlist before the reader and con's connection are
                // closed.
                dr.Close();
                con.sqlcon.Close();

            }
            else
            {
                this.perlist.Add(per.Userid.ToString());
            }





            // Single quotes in the file name are doubled so the value stays one SQL string
            // literal.
            sql = "select * from t_gztable where phy_file_name='" + this.ddl_gz.SelectedValue.Replace("'", "''") + "'";
           
            string bz="";
            DataTable dtb = con.getdatatable(sql,"b");
            if (dtb.Rows.Count > 0)
            {

                bz = dtb.Rows[0]["bz"].ToString();
                // The memo is HTML-encoded behind a red label and an empty memo clears the label.
                // When no t_gztable row matches, the label is left unchanged.
                if (bz == "" || bz == null)
                    lb_bz.Text = "";
                else
                    lb_bz.Text = "<font color='#FF0000'>备注：</font>" + HttpUtility.HtmlEncode(bz);
            
               
            }
           

            // HDR=Yes makes the first sheet row the column names and IMEX=1 reads mixed columns as
            // text. A missing file, another format or a sheet not named Sheet1 makes Fill throw
            // into the catch below.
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
                        s = "<tr align='center'  style='height:25px;' onmouseover=\"this.style.backgroundColor='#FFFFAC'\"  onmouseout=\"this.style.backgroundColor='#ffffff' \">";
                        string temp = "";
                        for (int i = 0; i < col_num; i++)
                        {
                            
                                str = dSet.Tables[0].Rows[j].ItemArray[i].ToString();

                               

                                str = HttpUtility.HtmlEncode(str.Trim());
                                if (str == "")
                                {
                                    str = "&nbsp;";
                                }
                               
                            // Only the first column is checked. The encoded cell is decoded back
                            // and, after trimming, must equal a perlist entry exactly. On no
                            // match, break leaves temp empty, so the row is neither rendered nor
                            // counted.
                            if (i == 0)
                            {
                                if (!perlist.Contains(HttpUtility.HtmlDecode(str)))
                                    break;
                            }
                                    temp += "<td>" + str + "</td>";
                        }
                        if (temp!="")
                        {
                            rec_sum++;
                        this.srows += s + temp + "</tr>";
                        }                      

                    }
                    // rec_sum counts only rows that passed the first-column check, so a sheet with
                    // rows but none for this user still reaches this message.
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


        protected void btnReLogin_Click(object sender, System.EventArgs e)
        {
            this.Page.Response.Redirect("../../default.aspx");
        }
        protected void btn_pre_Click(object sender, EventArgs e)
        {
            // Steps one entry up. Landing on the placeholder, whose value is -1, shows a message
            // instead of loading a sheet.
            this.ddl_gz.SelectedIndex -= 1;
            if (this.ddl_gz.SelectedValue == "-1")
            {
                ShowMessage("没有记录！");
            }
            else
                ddl_gz_SelectedIndexChanged(sender, e);
        }

        protected void btn_next_Click(object sender, EventArgs e)
        {
            try
            {
                // Past the last entry, Items[SelectedIndex + 1] throws and the catch shows the
                // end-of-list message. Any exception the change handler lets escape is caught
                // there too.
                this.ddl_gz.SelectedValue = this.ddl_gz.Items[this.ddl_gz.SelectedIndex + 1].Value;
                ddl_gz_SelectedIndexChanged(sender, e);
            }
            catch
            {
                ShowMessage("已是最后！");
            }
        }    


    }
}
