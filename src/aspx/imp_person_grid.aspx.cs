/*
 * Imports staff records from an uploaded .xls workbook into the person table. The click handler
 * saves the upload under a timestamped name and reads Sheet1 into a DataSet through the Jet OLE DB
 * provider. It then builds and runs one insert per data row on a second connection to the
 * application database. Department names in the third column are looked up through csqlcon and
 * replaced by their ids. Failed inserts are counted, and their row numbers are reported in one
 * ShowMessage alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.IO;

namespace galdevio.aspx {
    public class imp_person_grid : pagebase {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.HtmlControls.HtmlInputFile fileup;
        protected System.Web.UI.WebControls.Button btn_imp;
        protected System.Web.UI.WebControls.Button Button1;

        csqlcon con = new csqlcon();
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any exception outside the per-row insert ends in the outer catch, which appends the
        /// exception text to the alert.
        /// </summary>
        protected void btn_imp_Click(object sender, EventArgs e)
        {
            try
            {
                //保存上传的EXCEL文件
                string exname = fileup.PostedFile.FileName;
                string filename = Path.GetFileName(exname);//文件名称
                // The extension is compared in lower case, so .XLS passes. Any other extension
                // stops the import before the file is saved.
                if (Path.GetExtension(filename).ToLower() != ".xls")
                {
                    ShowMessage("Excel文件格式不正确或Excel文件占用,请检查!");
                    return;
                }
                string fileflag = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                // The fourteen-digit timestamp prefix, year through second, keeps repeated uploads
                // of the same file name apart.
                string filepath = Server.MapPath("../upfile/") + fileflag + filename;
                fileup.PostedFile.SaveAs(filepath);

                // HDR=Yes makes the first sheet row the header. IMEX=1 reads mixed-type columns as
                // text.
                string strCon = "Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source = '" + filepath + "';Extended Properties='Excel 8.0;HDR=Yes;IMEX=1;'";
                OleDbConnection myConn = new OleDbConnection(strCon);
                // Cell j fills the j-th column of the insert list. The sheet must therefore hold
                // six columns in the order per_id, per_name, department name, tel, mobile, pwd.
                // With any other column count, every insert fails and is counted.
                OleDbDataAdapter myAdapter = new OleDbDataAdapter("select * from [Sheet1$]", myConn);
                DataSet ds = new DataSet();
                myAdapter.Fill(ds);
                //保存到数据库
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // This branch is reached when the sheet has at least one data row. An empty
                    // sheet ends the handler with no alert.
                    string str1 = "";

                    //数据库路径在Web.config中配置
                    //连接字符串
                    OleDbConnection myConn1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source= " + System.Web.HttpContext.Current.Request.PhysicalApplicationPath + System.Configuration.ConfigurationSettings.AppSettings["data"]);
                    myConn1.Open();//连接数据库 
                    OleDbCommand cmd = null;
                    int n = ds.Tables[0].Columns.Count;//取列数
                    string strname = "";
                    try
                    {
                        int strI = 0;
                        int Count = 0;  //导入失败记数
                        string failCol = "";  //记录导入失败的DATA行数

                        // DataTable row 0 is sheet row 2, because row 1 is the header. Starting at
                        // index 2 therefore imports from sheet row 4 onward.
                        for (int i = 2; i < ds.Tables[0].Rows.Count; i++)  // 是从第3行开始取
                        {
                            str1 = "insert into t_system_person(per_id,per_name,dept_id,tel,mobile,pwd) values(";
                            for (int j = 0; j < n; j++) //列
                            {
                                //读取EXCEL数据

                                strname = ds.Tables[0].Rows[i].ItemArray[j].ToString();
                                strname = strname.Trim();//去掉两端空格
                                if (j == 0)
                                {
                                    // A blank cell, including DBNull, which converts to an empty
                                    // string, is inserted as an empty string rather than NULL.
                                    if (strname == "" || strname == null)
                                        str1 += "''";
                                    else
                                        str1 += "'" + sqlquote(strname) + "'";
                                }
                                else
                                {
                                    if (j == 2)
                                    {//换成编码
                                        // An unmatched department name stores -1 as dept_id. When
                                        // several departments share a name, the first returned id
                                        // is used.
                                        int bh = -1;
                                        string strsql = string.Format("select id from t_system_department where dept_name='{0}'", sqlquote(strname));
                                        DataTable dt4 = con.getdatatable(strsql, "a");
                                        if (dt4.Rows.Count > 0)
                                        {
                                            bh = int.Parse(dt4.Rows[0]["id"].ToString());
                                        }
                                        str1 += "," + bh;

                                    }
                                    else
                                    {
                                        if (strname == "" || strname == null)
                                            str1 += ",''";
                                        else
                                            str1 += ",'" + sqlquote(strname) + "'";
                                    }
                                }
                              }
                            str1 += ")";
                            strI = strI + 1; 
                            try{
                            cmd = new OleDbCommand(str1, myConn1);
                            cmd.ExecuteNonQuery();
                            }
                            catch
                            {
                                Count = Count + 1;
                                // For the first imported row, strI is 1, so 1 + 3 = 4 is reported,
                                // which is its sheet row. The list starts with a comma.
                                failCol = failCol + "," + (strI + 3).ToString(); 
                            }



                        }

                        string strErr = "";
                        // With at most two data rows the loop never runs, so strI and Count are
                        // both 0 and the success text reports zero rows.
                        if (Count == 0)
                            strErr = "成功上传" + strI + "条,成功率为100%！";
                        else if ( strI == Count)
                        	strErr = "全部数据导入失败，请检查数据是否重复！";
                        else
                            strErr = "成功上传" + (strI - Count) + "条,有" + Count + "条失败,分别在第" + failCol + "行,请整理失败的数据重新导入！";
                        
                        ShowMessage(strErr);
                    }
                    catch
                    {
                        // An exception outside the per-row catch, such as int.Parse on a
                        // department id, stops the remaining rows. Rows already inserted stay in
                        // the table.
                        ShowMessage("上传失败，请检验Execl文件是否正确或数据是否正确！");
                        return;
                    }
                    finally
                    {
                        // This connection is closed whether the loop finishes or fails. The Excel
                        // connection is opened and closed by Fill itself.
                        myConn1.Close();
                        myConn1.Dispose();
                    }
                }

            }
            catch (Exception ex)
            {
                ShowMessage("Excel文件格式不正确或Excel文件占用,请检查!" + ex.ToString()); 
            }
        }
}
}
