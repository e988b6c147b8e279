/*
 * Holds one user's profile as plain get/set properties over private fields, with no checks. The
 * login page fills Username, Userid, Deptid and Rolelst and keeps the object in Session["per"].
 */
using System.Collections;

namespace galdevio
{
	/// <summary>
	/// perinfo 的摘要说明。
	/// </summary>
	public class perinfo
	{
		private string sex;
		private string username;
		private string userid;
		private string deptname;
		private string deptid;
		private string kqdeptid;
		private string managerdeptid;
		/// <summary>
		/// The login page fills this with info_code strings, one for each role the user holds.
		/// Containing "system" sends the user to the main frame.
		/// </summary>
		private System.Collections.ArrayList rolelst;

		public perinfo()
		{
		}

		public string Sex
		{
			get { return sex; }
			set { sex = value; }
		}

		public string Username
		{
			get { return username; }
			set { username = value; }
		}

		public string Userid
		{
			get { return userid; }
			set { userid = value; }
		}

		public string Deptname
		{
			get { return deptname; }
			set { deptname = value; }
		}

		public string Deptid
		{
			get { return deptid; }
			set { deptid = value; }
		}

		public string Kqdeptid
		{
			get { return kqdeptid; }
			set { kqdeptid = value; }
		}

		public string Managerdeptid
		{
			get { return managerdeptid; }
			set { managerdeptid = value; }
		}

		public System.Collections.ArrayList Rolelst
		{
			get { return rolelst; }
			set { rolelst = value; }
		}
	}
}
