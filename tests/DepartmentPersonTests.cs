using System.Text.RegularExpressions;

namespace galdevio.Tests;

public class DepartmentPersonTests
{
	private readonly Browser admin = Browser.Login("admin", "admin");

	// The index the tree gives the node showing this text.
	public static string Node(string html, string text)
	{
		return Regex.Match(html, @"tvSelect\(this,'\w+','([\d.]+)'\)""[^>]*>" + Regex.Escape(text) + "<").Groups[1].Value;
	}

	// Opens the dialog that a page's script opens from its url string, through showModal.
	public static void Dialog(Browser b, string page)
	{
		string url = Regex.Match(page, @"openModal\('(\.\./showModal\.aspx[^']+)'").Groups[1].Value;
		string frame = b.Open(new Uri(b.Url, url).PathAndQuery);
		b.Open(new Uri(b.Url, System.Net.WebUtility.HtmlDecode(Browser.Attr(Regex.Match(frame, "<iframe[^>]*>").Value, "src"))).PathAndQuery);
	}

	public static string AddDepartment(Browser b, string name, string parentName = "总公司")
	{
		b.Open("aspx/sys/department.aspx");
		Dialog(b, b.Submit("btnAdd", new() { ["tvDept"] = Node(b.Html, parentName) }));
		b.Submit("btnsave", new() { ["tbDeptName"] = name });
		return Regex.Match(b.Open("aspx/sys/department.aspx"), @"deptid=(\d+)&amp;deptname=" + name + "'").Groups[1].Value;
	}

	public static void AddPerson(Browser b, string deptId, string perId, string name, string pwd = "123")
	{
		b.Open("aspx/sys/person_list.aspx?deptid=" + deptId);
		Dialog(b, b.Submit("Pager1$btn_add"));
		b.Submit("bnt_Save", new() { ["txtUserid"] = perId, ["txtUserName"] = name, ["txtPwd"] = pwd, ["txttel"] = "tel" + perId, ["txtmobile"] = "m" + perId });
	}

	[Fact]
	public void DepartmentsAreAddedUnderTheSelectedParentAndNamesStayUnique()
	{
		string name = Browser.Unique("部门");
		string id = AddDepartment(admin, name);
		Assert.NotEqual("", id);
		Assert.Contains(Node(admin.Html, "总公司") + ".", Node(admin.Html, name));
		admin.Open("aspx/sys/department_edit.aspx?action=add&id=1");
		admin.Submit("btnsave", new() { ["tbDeptName"] = name });
		Assert.Contains("部门名称已存在!", admin.Alerts);
	}

	[Fact]
	public void ModifyRenamesAndMovesThroughThePicker()
	{
		string parent = Browser.Unique("上级"), name = Browser.Unique("下级"), renamed = Browser.Unique("改名");
		string parentId = AddDepartment(admin, parent);
		AddDepartment(admin, name);
		Dialog(admin, admin.Submit("btnModify", new() { ["tvDept"] = Node(admin.Html, name) }));
		Assert.Equal("总公司", admin.Fields()["tb_updept"]);
		string edit = admin.Url.PathAndQuery;
		string tree = admin.Open("aspx/department_tree.aspx");
		admin.Submit("Button1", new() { ["tvDepart"] = Node(tree, parent) });
		Assert.Contains("ret.ID='" + parentId + "';ret.Name='" + parent + "'", admin.Html);
		admin.Submit("btn_cancel");
		Assert.Contains("ret.ID='';ret.Name=''", admin.Html);
		admin.Open(edit);
		admin.Submit("btnsave", new() { ["tbDeptName"] = renamed, ["hd_dept_id"] = parentId });
		tree = admin.Open("aspx/sys/department.aspx");
		Assert.StartsWith(Node(tree, parent) + ".", Node(tree, renamed));
		Assert.DoesNotContain(name, tree);
	}

	[Fact]
	public void ModifyAndDeleteNeedASelectionAndDeleteTakesSubDepartmentsAndPeople()
	{
		admin.Open("aspx/sys/department.aspx");
		admin.Submit("btnModify");
		Assert.Contains("请选择一个部门!", admin.Alerts);
		admin.Submit("btnDelete");
		Assert.Contains("请选择一个部门!", admin.Alerts);

		string top = Browser.Unique("删"), sub = Browser.Unique("删子"), perId = Browser.Unique("d");
		AddDepartment(admin, top);
		string subId = AddDepartment(admin, sub, top);
		AddPerson(admin, subId, perId, "待删");
		admin.Open("aspx/sys/department.aspx");
		admin.Submit("btnDelete", new() { ["tvDept"] = Node(admin.Html, top) });
		Assert.Contains("alert('删除成功！')", admin.Html);
		string tree = admin.Open("aspx/sys/department.aspx");
		Assert.DoesNotContain(top, tree);
		Assert.DoesNotContain(sub, tree);
		admin.Open("aspx/sys/person_edit.aspx?id=" + perId);
		Assert.Equal("", admin.Fields()["txtUserName"]);
	}
}
