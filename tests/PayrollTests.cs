/*
 * End-to-end tests of the payroll pages. Admin uploads workbooks built with Browser.Workbook, then
 * lists, sorts, downloads and deletes them, and views one as a grid. An employee sees only their
 * own row, while a person given role 3 also sees the rows of people in their department and its
 * sub-department. Upload returns the stored file name read from the list's download link, and that
 * name is the value later posted in ddl_gz to choose a sheet. Employee leaves the new Browser
 * logged in with the password already changed.
 */
using System.Text.RegularExpressions;
using static galdevio.Tests.Browser;

namespace galdevio.Tests;

public class PayrollTests
{
	private readonly Browser admin = Login("admin", "admin");

	// Uploads a workbook and answers the stored name it is listed under.
	private string Upload(string desc, byte[] book, string memo = "")
	{
		admin.Open("aspx/gz/updata.aspx");
		string file = Unique("pay") + ".xls";
		admin.Submit("btn_save", new() { ["tb_desc"] = desc, ["tb_ffdate"] = "2026-12-05", ["tb_memo"] = memo }, null, "fileup", file, book);
		Assert.Contains("保存成功!", admin.Alerts);
		// The stored name differs from the uploaded one, so it is read from the link whose text is
		// the uploaded name.
		return Regex.Match(admin.Html, @"xmfjxz\.aspx\?file=\.\./upfile/([^']+)'>" + file + "<").Groups[1].Value;
	}

	// A person in a new department, logged in once through the change-password page.
	private Browser Employee(string deptId, string perId, string role = null)
	{
		// Every employee starts with password old, and a role, when given, is added through the
		// role members page.
		AddPerson(admin, deptId, perId, "员工" + perId, "old");
		if (role != null)
		{
			admin.Open("aspx/sys/roleusers.aspx?roleid=" + role + "&rolename=x");
			admin.Submit("btnAdd", new() { ["tbhSelectID"] = "'" + perId + "'" });
		}
		Browser b = Login(perId, "old");
		// The first login lands on change-password, so the password is changed to new at once.
		b.Submit("Button1", new() { ["TextBox1"] = "old", ["TextBox2"] = "new", ["TextBox3"] = "new" });
		return b;
	}

	[Fact]
	public void UploadListsDownloadsAndDeletesPayrollFiles()
	{
		byte[] book = Workbook(new[] { "工号", "实发" }, new[] { "1", "100" });
		// The memo holds < and &, which the list must HTML-encode.
		string first = Upload(Unique("表A"), book, "收入<5000 & 补贴"), desc = Unique("表B");
		Assert.Contains("<a href='#'>收入&lt;5000 &amp; 补贴</a>", admin.Html);
		string stored = Upload(desc, book, "一二三四五六七八九十一二三四五六七");
		// The newer upload is listed first.
		Assert.True(admin.Html.IndexOf(stored) < admin.Html.IndexOf(first));
		// A 17-character memo is cut to its first 15 characters plus ..., and the full text goes
		// into an alert script.
		Assert.Contains("<a href='#'>一二三四五六七八九十一二三四五...</a>", admin.Html);
		Assert.Contains("alert(&#39;一二三四五六七八九十一二三四五六七&#39;)", admin.Html);
		// 表A… sorts before 表B…, so this first, descending sort puts the second upload first, and
		// the next, ascending sort reverses that.
		admin.Submit(null, new() { ["__EVENTARGUMENT"] = "Sort$gz_desc" }, "fgv");
		Assert.Contains("说明▼", admin.Html);
		Assert.True(admin.Html.IndexOf(stored) < admin.Html.IndexOf(first));
		admin.Submit(null, new() { ["__EVENTARGUMENT"] = "Sort$gz_desc" }, "fgv");
		Assert.Contains("说明▲", admin.Html);
		Assert.True(admin.Html.IndexOf(stored) > admin.Html.IndexOf(first));
		// A .txt upload must fail and must not be listed.
		admin.Submit("btn_save", null, null, "fileup", "note.txt", book);
		Assert.Contains("保存失败!", admin.Alerts);
		Assert.DoesNotContain("note.txt", admin.Html);
		admin.Open("aspx/gz/updata.aspx");

		// A second admin Browser downloads the file, so admin's page stays on the list.
		Browser download = Login("admin", "admin");
		download.Open("aspx/xmfjxz.aspx?file=../upfile/" + stored);
		Assert.Equal(book, download.Body);

		// Each listed file has one image button, and saving with no file must not add a row.
		int rows = Regex.Matches(admin.Html, "type=\"image\"").Count;
		admin.Submit("btn_save");
		Assert.Equal(rows, Regex.Matches(admin.Html, "type=\"image\"").Count);

		string button = Regex.Match(admin.Html, "<input type=\"image\" name=\"([^\"]+)\"").Groups[1].Value;
		// An image button posts its name with .x and .y coordinates; the first row is the newest
		// upload, so stored must disappear.
		admin.Submit(null, new() { [button + ".x"] = "1", [button + ".y"] = "1" });
		Assert.Contains("文件删除成功!", admin.Alerts);
		Assert.DoesNotContain(stored, admin.Html);
		download.Open("aspx/xmfjxz.aspx?file=../upfile/" + stored);
		// After the delete, the same link no longer returns the file's bytes.
		Assert.NotEqual(book, download.Body);
	}

	[Fact]
	public void ViewShowsEveryRowOrSaysTheTableIsEmpty()
	{
		string stored = Upload(Unique("全表"), Workbook(new[] { "工号", "姓名", "实发" }, new[] { "a1", "甲", "100" }, new[] { "a2", "乙", "200" }));
		string empty = Upload(Unique("空表"), Workbook(new[] { "工号", "姓名" }));
		admin.Open("aspx/gz/gz_grid.aspx");
		// ddl_gz posts back by script, so the stored name is sent as its value with ddl_gz as
		// __EVENTTARGET.
		admin.Submit(null, new() { ["ddl_gz"] = stored }, "ddl_gz");
		// The headers come from the sheet's first row, every data row is shown, and the total
		// count is 2.
		Assert.Contains("<th scope='col'>工号</th><th scope='col'>姓名</th><th scope='col'>实发</th>", admin.Html);
		Assert.Contains("<td>a2</td><td>乙</td><td>200</td>", admin.Html);
		Assert.Contains("总记录数：2", admin.Html);
		// A sheet with only a header row has no data and must alert.
		admin.Submit(null, new() { ["ddl_gz"] = empty }, "ddl_gz");
		Assert.Contains("该工资表没数据!", admin.Alerts);
		// < and > in a header and & in a cell must be HTML-encoded in the grid.
		string marked = Upload(Unique("符号"), Workbook(new[] { "工号", "收入<税前>" }, new[] { "a1", "R&D" }));
		admin.Open("aspx/gz/gz_grid.aspx");
		admin.Submit(null, new() { ["ddl_gz"] = marked }, "ddl_gz");
		Assert.Contains("<th scope='col'>收入&lt;税前&gt;</th>", admin.Html);
		Assert.Contains("<td>a1</td><td>R&amp;D</td>", admin.Html);
	}

	[Fact]
	public void PayslipShowsOwnRowsAndAManagerSeesHisDepartments()
	{
		// The sub-department's parent is passed by name, read back from the tree page
		// AddDepartment left open.
		string deptId = AddDepartment(admin, Unique("工资部")), subId = AddDepartment(admin, Unique("工资子"), Regex.Match(admin.Html, @"deptname=(工资部\w+)'").Groups[1].Value);
		string me = Unique("e"), boss = Unique("m"), staff = Unique("s");
		Browser employee = Employee(deptId, me);
		// The boss gets role 3, which the role list links as 部门主管.
		Browser manager = Employee(deptId, boss, "3");
		AddPerson(admin, subId, staff, "下属");
		// The sheet has rows for the three people and for admin, and its memo must be shown to
		// employees.
		string stored = Upload(Unique("月表"), Workbook(new[] { "工号", "实发" }, new[] { me, "100" }, new[] { boss, "200" }, new[] { staff, "300" }, new[] { "admin", "1" }), "十二月备注");
		string other = Upload(Unique("他表"), Workbook(new[] { "工号", "实发" }, new[] { "nobody", "1" }));

		employee.Open("aspx/gz/gz_query_grid.aspx");
		Assert.Contains("工号：" + me + "  姓名：员工" + me, employee.Html);
		employee.Submit(null, new() { ["ddl_gz"] = stored }, "ddl_gz");
		Assert.Contains("<td>" + me + "</td><td>100</td>", employee.Html);
		Assert.DoesNotContain("<td>" + boss + "</td>", employee.Html);
		Assert.Contains("十二月备注", employee.Html);
		// A sheet without the employee's row must alert.
		employee.Submit(null, new() { ["ddl_gz"] = other }, "ddl_gz");
		Assert.Contains("没有该员工数据!", employee.Alerts);

		manager.Open("aspx/gz/gz_query_grid.aspx");
		manager.Submit(null, new() { ["ddl_gz"] = stored }, "ddl_gz");
		Assert.Contains("<td>" + me + "</td>", manager.Html);
		Assert.Contains("<td>" + staff + "</td><td>300</td>", manager.Html);
		// The manager sees the own department and the sub-department, but not admin's row.
		Assert.DoesNotContain("<td>admin</td>", manager.Html);

		employee.Open("aspx/gz/gz_query_grid.aspx");
		// The previous button must alert both at the start and after one step forward and back.
		employee.Submit("btn_pre");
		Assert.Contains("没有记录！", employee.Alerts);
		employee.Submit("btn_next");
		employee.Submit("btn_pre");
		Assert.Contains("没有记录！", employee.Alerts);
		// With count options, count-1 steps forward pass without the end alert, and one more step
		// gives it.
		int count = Regex.Matches(employee.Html, "<option ").Count;
		for (int i = 1; i < count; i++)
			employee.Submit("btn_next");
		Assert.DoesNotContain("已是最后！", employee.Alerts);
		employee.Submit("btn_next");
		Assert.Contains("已是最后！", employee.Alerts);
		employee.Submit("btnReLogin");
		Assert.EndsWith("/galdevio/default.aspx", employee.Url.AbsolutePath);
	}

	[Fact]
	public void ChangePasswordChecksTheOldAndTheRepeat()
	{
		string deptId = AddDepartment(admin, Unique("密码部")), perId = Unique("c");
		AddPerson(admin, deptId, perId, "改密", "old");
		Browser b = Login(perId, "old");
		// A first login goes to change-password with flag=1 and an alert asking for a change.
		Assert.Equal("/galdevio/aspx/gz/changepassword.aspx?flag=1", b.Url.PathAndQuery);
		Assert.Contains("初次使用请修改密码!", b.Alerts);
		// The old password is checked first, then new differing from old, then the repeat; two of
		// these messages are page text rather than alerts, so Html is searched.
		b.Submit("Button1", new() { ["TextBox1"] = "bad", ["TextBox2"] = "new", ["TextBox3"] = "new" });
		Assert.Contains("旧密码输入错误!", b.Html);
		b.Submit("Button1", new() { ["TextBox1"] = "old", ["TextBox2"] = "old", ["TextBox3"] = "old" });
		Assert.Contains("新密码不能和旧密码相同!", b.Alerts);
		b.Submit("Button1", new() { ["TextBox1"] = "old", ["TextBox2"] = "new", ["TextBox3"] = "other" });
		Assert.Contains("重复输入密码必须一致!", b.Html);
		b.Submit("Button1", new() { ["TextBox1"] = "old", ["TextBox2"] = "new", ["TextBox3"] = "new" });
		Assert.EndsWith("/aspx/gz/gz_query_grid.aspx", b.Url.AbsolutePath);

		// After the change only the new password works, and it lands on the payslip page.
		Assert.Contains("用户名或密码输入错误，请重输入!", Login(perId, "old").Alerts);
		b = Login(perId, "new");
		Assert.EndsWith("/aspx/gz/gz_query_grid.aspx", b.Url.AbsolutePath);
		b.Open("aspx/gz/changepassword.aspx");
		// Opened later without flag=1, a successful change is reported in the page text.
		b.Submit("Button1", new() { ["TextBox1"] = "new", ["TextBox2"] = "newer", ["TextBox3"] = "newer" });
		Assert.Contains("密码修改成功!", b.Html);
		Assert.EndsWith("/aspx/gz/gz_query_grid.aspx", Login(perId, "newer").Url.AbsolutePath);
	}
}
