/*
 * End-to-end tests of the department tree and the people pages: departments are added, renamed,
 * moved and deleted, and people are listed, searched, paged, sorted, edited, deleted, exported and
 * imported. Each test logs in as admin and builds its own departments and people with Unique names
 * through the Browser helpers AddDepartment, AddPerson, Node and Dialog. A tree node is selected
 * by posting its dotted index, read by Node from the last tree page, so the tree must be freshly
 * opened before the index is read.
 */
using System.Text.RegularExpressions;
using static galdevio.Tests.Browser;

namespace galdevio.Tests;

public class DepartmentPersonTests
{
	private readonly Browser admin = Browser.Login("admin", "admin");

	[Fact]
	public void DepartmentsAreAddedUnderTheSelectedParentAndNamesStayUnique()
	{
		string name = Unique("部门");
		string id = AddDepartment(admin, name);
		Assert.NotEqual("", id);
		// AddDepartment leaves admin on the tree page, and the new node's index must contain the
		// head office's index and a dot, such as 0 and 0.3.
		Assert.Contains(Node(admin.Html, "总公司") + ".", Node(admin.Html, name));
		// Opened directly with action=add and id=1, the edit page must refuse a name already in
		// use.
		admin.Open("aspx/sys/department_edit.aspx?action=add&id=1");
		admin.Submit("btnsave", new() { ["tbDeptName"] = name });
		Assert.Contains("部门名称已存在!", admin.Alerts);
	}

	[Fact]
	public void ModifyRenamesAndMovesThroughThePicker()
	{
		string parent = Unique("上级"), name = Unique("下级"), renamed = Unique("改名");
		string parentId = AddDepartment(admin, parent);
		AddDepartment(admin, name);
		// Modify posts the new node's index from the tree AddDepartment left open; Dialog ends on
		// the edit form, whose parent field must read 总公司.
		Dialog(admin, admin.Submit("btnModify", new() { ["tvDept"] = Node(admin.Html, name) }));
		Assert.Equal("总公司", admin.Fields()["tb_updept"]);
		// The edit form's URL is kept so the form can be reopened after the same Browser has used
		// the picker page.
		string edit = admin.Url.PathAndQuery;
		string tree = admin.Open("aspx/department_tree.aspx");
		// The picker's OK writes the chosen id and name into a script return value, and its cancel
		// writes empty ones.
		admin.Submit("Button1", new() { ["tvDepart"] = Node(tree, parent) });
		Assert.Contains("ret.ID='" + parentId + "';ret.Name='" + parent + "'", admin.Html);
		admin.Submit("btn_cancel");
		Assert.Contains("ret.ID='';ret.Name=''", admin.Html);
		admin.Open(edit);
		// The picked parent id is posted in hd_dept_id together with the new name.
		admin.Submit("btnsave", new() { ["tbDeptName"] = renamed, ["hd_dept_id"] = parentId });
		tree = admin.Open("aspx/sys/department.aspx");
		// The renamed node must sit under the picked parent, and the old name must be gone from
		// the tree.
		Assert.StartsWith(Node(tree, parent) + ".", Node(tree, renamed));
		Assert.DoesNotContain(name, tree);
	}

	[Fact]
	public void ModifyAndDeleteNeedASelectionAndDeleteTakesSubDepartmentsAndPeople()
	{
		admin.Open("aspx/sys/department.aspx");
		// With no tree node selected, both Modify and Delete must alert.
		admin.Submit("btnModify");
		Assert.Contains("请选择一个部门!", admin.Alerts);
		admin.Submit("btnDelete");
		Assert.Contains("请选择一个部门!", admin.Alerts);

		string top = Unique("删"), sub = Unique("删子"), perId = Unique("d");
		AddDepartment(admin, top);
		// The sub-department is added under top by name and the person under the sub-department,
		// so deleting top must take both of them.
		string subId = AddDepartment(admin, sub, top);
		AddPerson(admin, subId, perId, "待删");
		admin.Open("aspx/sys/department.aspx");
		admin.Submit("btnDelete", new() { ["tvDept"] = Node(admin.Html, top) });
		// This alert ends with a full-width exclamation mark, so it is matched as written.
		Assert.Contains("alert('删除成功！')", admin.Html);
		string tree = admin.Open("aspx/sys/department.aspx");
		Assert.DoesNotContain(top, tree);
		Assert.DoesNotContain(sub, tree);
		admin.Open("aspx/sys/person_edit.aspx?id=" + perId);
		// The person is looked up by id on the edit page, and an empty name field is what the test
		// takes as removed.
		Assert.Equal("", admin.Fields()["txtUserName"]);
	}

	[Fact]
	public void PeopleListCoversSubDepartmentsSearchesSortsAndPages()
	{
		string top = Unique("列表"), sub = Unique("列表子");
		string topId = AddDepartment(admin, top);
		string subId = AddDepartment(admin, sub, top);
		string[] ids = { Unique("a"), Unique("b"), Unique("c"), Unique("d"), Unique("e"), Unique("f") };
		for (int i = 0; i < ids.Length; i++)
			AddPerson(admin, i < 3 ? topId : subId, ids[i], "姓名" + i);
		string list = admin.Open("aspx/sys/person_list.aspx?deptid=" + topId + "&deptname=" + top);
		Assert.Contains(ids[5], list);
		Assert.Contains(">" + sub + "<", list);
		// Every search field must find ids[4] and leave out ids[0]: id, name, phone tel+id, mobile
		// m+id and the sub-department's name, which ids[0]'s department doesn't share.
		foreach (var (field, value) in new[] { ("p.per_id", ids[4]), ("p.per_name", "姓名4"), ("p.tel", "tel" + ids[4]), ("p.mobile", "m" + ids[4]), ("d.dept_name", sub) })
		{
			admin.Submit("bntQuery", new() { ["ddl_tj"] = field, ["tb_value"] = value });
			Assert.Contains(ids[4], admin.Html);
			Assert.DoesNotContain(ids[0], admin.Html);
		}
		admin.Submit("bntQuery", new() { ["tb_value"] = "" });
		// The page-size list posts back by script, so it is sent as __EVENTTARGET; 6 people at 5
		// per page give 5 rows, a page total of 2, and 1 row on the next page.
		admin.Submit(null, new() { ["Pager1$listRowNum"] = "5" }, "Pager1$listRowNum");
		Assert.Equal(5, Regex.Matches(admin.Html, "name=\"chk\"").Count);
		Assert.Equal("2", Regex.Match(admin.Html, "id=\"Pager1_lblTotal\">(\\d+)<").Groups[1].Value);
		admin.Submit("Pager1$btnNextPage");
		Assert.Single(Regex.Matches(admin.Html, "name=\"chk\""));
		// Going back to 10 per page puts all six on one page for sorting.
		admin.Submit(null, new() { ["Pager1$listRowNum"] = "10" }, "Pager1$listRowNum");
		// The sort is raised on grid gdv with argument Sort$ plus the column, as its header link
		// does; the first sort is ascending and the second descending.
		admin.Submit(null, new() { ["__EVENTARGUMENT"] = "Sort$姓名" }, "gdv");
		Assert.Contains("姓名▲", admin.Html);
		Assert.True(admin.Html.IndexOf("姓名0") < admin.Html.IndexOf("姓名5"));
		admin.Submit(null, new() { ["__EVENTARGUMENT"] = "Sort$姓名" }, "gdv");
		Assert.Contains("姓名▼", admin.Html);
		Assert.True(admin.Html.IndexOf("姓名0") > admin.Html.IndexOf("姓名5"));
	}

	[Fact]
	public void PeopleAreAddedEditedAndDeletedButNeverAdmin()
	{
		// The quoted id carries an apostrophe to check how it is escaped in the row script.
		string deptId = AddDepartment(admin, Unique("人员")), id = Unique("p"), other = Unique("q"), quoted = "O'" + Unique("o");
		AddPerson(admin, deptId, id, "王五", "secret");
		Assert.Contains("保存成功!", admin.Alerts);
		// A repeated id is refused, and an empty id must be asked for.
		AddPerson(admin, deptId, id, "重复");
		Assert.Contains("用户工号已存在！", admin.Alerts);
		AddPerson(admin, deptId, "", "无号");
		Assert.Contains("请输入员工编号!", admin.Alerts);
		AddPerson(admin, deptId, other, "赵六");
		AddPerson(admin, deptId, quoted, "引号");

		admin.Open("aspx/sys/person_list.aspx?deptid=" + deptId);
		admin.Submit("Pager1$btn_modify");
		Assert.Contains("请选择一条记录!", admin.Alerts);
		Dialog(admin, admin.Submit("Pager1$btn_modify", new() { ["hd"] = id }));
		Assert.Equal("王五", admin.Fields()["txtUserName"]);
		// The stored password must not come back in the edit form.
		Assert.DoesNotContain("secret", admin.Html);
		// btn_pwd turns the password box into a text box that keeps the typed value.
		admin.Submit("btn_pwd", new() { ["txtPwd"] = "typed" });
		Assert.Contains("type=\"text\"", Regex.Match(admin.Html, "<input[^>]*name=\"txtPwd\"[^>]*>").Value);
		Assert.Equal("typed", admin.Fields()["txtPwd"]);
		// Saving with an empty password keeps the old one, so the person still logs in with secret
		// and lands on change-password, as a first login does.
		admin.Submit("bnt_Save", new() { ["txtUserName"] = "王五改", ["txtPwd"] = "" });
		Assert.Contains("window.alert('保存成功!');window.close();", admin.Html);
		Assert.EndsWith("changepassword.aspx", Browser.Login(id, "secret").Url.AbsolutePath);

		admin.Open("aspx/sys/person_list.aspx?deptid=" + deptId);
		Assert.Contains("王五改", admin.Html);
		Assert.Contains("OnRowClickRefresh('sys/person_edit.aspx','" + id + "')", System.Net.WebUtility.HtmlDecode(admin.Html));
		Assert.Contains("OnRowClick('gdv','hd','" + quoted.Replace("'", "\\u0027") + "')", System.Net.WebUtility.HtmlDecode(admin.Html));
		Assert.Contains(">R&amp;D<", admin.Open("aspx/sys/person_list.aspx?deptid=" + deptId + "&deptname=R%26D"));
		admin.Submit("Pager1$btn_del");
		Assert.Contains("请选择一条记录!", admin.Alerts);
		// tbhSelectID lists quoted ids separated by commas; admin is included, and the test
		// expects only the other id to be deleted and admin to still log in.
		admin.Submit("Pager1$btn_del", new() { ["tbhSelectID"] = "'" + id + "','admin'" });
		Assert.Contains("删除成功!", admin.Alerts);
		Assert.DoesNotContain(id, admin.Html);
		Assert.Contains(other, admin.Html);
		Assert.EndsWith("main.aspx", Browser.Login("admin", "admin").Url.AbsolutePath);
	}

	[Fact]
	public void ExportDownloadsTheRowsJustListed()
	{
		string deptId = AddDepartment(admin, Unique("导出")), id = Unique("x");
		AddPerson(admin, deptId, id, "导出人");
		admin.Open("aspx/sys/person_list.aspx?deptid=" + deptId);
		admin.Submit("btn_out");
		// The export comes back as an attachment named ExpExcel.xls whose body holds table markup,
		// which is why the id is found inside a td.
		Assert.Equal("attachment; filename=ExpExcel.xls", admin.Response.Content.Headers.ContentDisposition.ToString());
		Assert.Contains("<td>" + id + "</td>", admin.Html);
	}

	[Fact]
	public void ImportAddsPeopleAndReportsDuplicates()
	{
		string dept = Unique("导入"), a = Unique("i"), b = Unique("j"), c = Unique("k");
		string deptId = AddDepartment(admin, dept);
		// Two blank rows follow the header, so the data rows are rows 4 and 5 of the sheet, and a
		// duplicate of a is reported at row 4.
		string[] header = { "工号", "姓名", "部门", "电话", "手机", "密码" }, skipped = { "", "", "", "", "", "" };
		byte[] book = Workbook(header, skipped, skipped, new[] { a, "甲", dept, "1", "2", "pa" }, new[] { b, "乙", dept, "3", "4", "pb" });
		admin.Open("aspx/imp_person_grid.aspx");
		admin.Submit("btn_imp", null, null, "fileup", "people.xls", book);
		Assert.Contains("成功上传2条,成功率为100%！", admin.Alerts);
		// Importing the same book again fails for every row as duplicates.
		admin.Submit("btn_imp", null, null, "fileup", "people.xls", book);
		Assert.Contains("全部数据导入失败，请检查数据是否重复！", admin.Alerts);
		// Only c is new here, so one row succeeds and a's row 4 is reported.
		book = Workbook(header, skipped, skipped, new[] { a, "甲", dept, "1", "2", "pa" }, new[] { c, "丙", dept, "5", "6", "pc" });
		admin.Submit("btn_imp", null, null, "fileup", "people.xls", book);
		Assert.Contains("成功上传1条,有1条失败,分别在第,4行,请整理失败的数据重新导入！", admin.Alerts);
		// The same bytes under a .txt name are refused with this single alert.
		admin.Submit("btn_imp", null, null, "fileup", "people.txt", book);
		Assert.Equal(new[] { "Excel文件格式不正确或Excel文件占用,请检查!" }, admin.Alerts);
		string list = admin.Open("aspx/sys/person_list.aspx?deptid=" + deptId);
		Assert.Contains(c, list);
		Assert.Contains(b, list);
		// An imported person logs in with the sheet's password and is sent to change it first.
		Assert.Equal("/galdevio/aspx/gz/changepassword.aspx?flag=1", Browser.Login(c, "pc").Url.PathAndQuery);
	}
}
