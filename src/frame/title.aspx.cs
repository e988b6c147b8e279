/*
 * Builds a greeting from the session user: s_name gets the user name, and s_sex becomes the
 * honorific for "sir" when the sex is male and the one for "madam" for any other value.
 */
using System.Data.OleDb;
namespace galdevio.frame {
    public class title : pagebase {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string username = per.Username;
            if (username != null && username != "") {
                this.s_sex = per.Sex;
                this.s_name = username;
                if (s_sex == "男") {
                    this.s_sex = "先生";
                }
                else {
                    s_sex = "女士";
                }
            }
        }
       public string s_sex="";
       public string s_name="" ;
    }
}
