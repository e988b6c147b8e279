/*
 * End-to-end tests, run over HTTP through Browser against the served site, of the base-information
 * pages: the type tree, the type list box, the value grid of one type and role membership. Each
 * test logs in as admin in its field initializer, and xUnit builds a new instance per test, so
 * every test has its own session. Names from Unique keep runs apart from rows that earlier runs
 * left. Most steps submit and then check the alert texts the page writes into its script. Submit
 * always posts the form of the last response, so the order of Open and Submit matters.
 */
using System.Text.RegularExpressions;
using static galdevio.Tests.Browser;

namespace galdevio.Tests;

public class BaseInfoRoleTests
{
	private readonly Browser admin = Login("admin", "admin");

	[Fact]
	public void TypesTreeAddsRenamesAndDeletesTypes()
	{
		string type = Unique("类型"), renamed = Unique("改名");
		admin.Open("aspx/sys/baseinfo1.aspx");
		admin.Submit("btn_add", new() { ["tb_info_type"] = type });
		Assert.Contains("保存成功!", admin.Alerts);
		// After an add, the new type is expected to be the selected node, which the tree marks
		// with the highlight style just before the link text.
		Assert.Contains("style='background:#c0d8f8'>" + type + "<", admin.Html);
		// The built-in role type already exists, so adding it again must be refused as a
		// duplicate.
		admin.Submit("btn_add", new() { ["tb_info_type"] = "角色类型" });
		Assert.Contains("该类型已经存在!", admin.Alerts);
		// Posting an empty index in the tree's hidden field clears the selection, so delete must
		// ask for a type.
		admin.Submit("btnDelete", new() { ["tvBase"] = "" });
		Assert.Contains("请选择一个类型!", admin.Alerts);

		// The tree is reopened so that Node reads indexes from fresh markup; each type's link must
		// open its values in the fieldinfo frame, with the name URL-encoded.
		string tree = admin.Open("aspx/sys/baseinfo1.aspx");
		Assert.Contains("href='fieldinfo.aspx?typeId=" + System.Web.HttpUtility.UrlEncode(type) + "' target='fieldinfo'", tree);
		// Node turns the visible type name into its dotted tree index, and posting that index
		// under tvBase selects the node.
		admin.Submit("btn_save", new() { ["tvBase"] = Node(tree, type), ["tb_info_type"] = renamed });
		Assert.Contains("修改成功!", admin.Alerts);
		tree = admin.Open("aspx/sys/baseinfo1.aspx");
		// Even when selected, the role type must not be deletable.
		admin.Submit("btnDelete", new() { ["tvBase"] = Node(tree, "角色类型") });
		Assert.Contains("该类型不能删除!", admin.Alerts);
		admin.Submit("btnDelete", new() { ["tvBase"] = Node(tree, renamed) });
		Assert.Contains("删除成功!", admin.Alerts);
		Assert.DoesNotContain(renamed, admin.Open("aspx/sys/baseinfo1.aspx"));
	}

	[Fact]
	public void TypesListBoxAddsRenamesAndDeletesButNotTheRoleType()
	{
		string type = Unique("列表型"), renamed = Unique("列表改");
		admin.Open("aspx/sys/edit_base.aspx");
		// The list box uses the type name as the option value, and that value is what lb_base
		// posts later.
		Assert.Contains("<option value=\"角色类型\"", admin.Html);
		admin.Submit("btn_add", new() { ["tb_info_type"] = type });
		Assert.Contains("新增成功!", admin.Alerts);
		// The page is reopened so that the next submit starts from a clean form instead of from
		// the page the add returned.
		admin.Open("aspx/sys/edit_base.aspx");
		admin.Submit("btn_add", new() { ["tb_info_type"] = type });
		Assert.Contains("该类型已经存在!", admin.Alerts);
		// A list box entry is chosen by posting its option value under lb_base.
		admin.Submit("btn_save", new() { ["lb_base"] = type, ["tb_info_type"] = renamed });
		Assert.Contains("修改成功!", admin.Alerts);
		admin.Open("aspx/sys/edit_base.aspx");
		// The role type is a system type, so both rename and delete are refused.
		admin.Submit("btn_save", new() { ["lb_base"] = "角色类型", ["tb_info_type"] = "x" });
		Assert.Contains("系统类型,不能修改!", admin.Alerts);
		admin.Submit("btnDelete", new() { ["lb_base"] = "角色类型" });
		Assert.Contains("系统类型,不能删除!", admin.Alerts);
		admin.Open("aspx/sys/edit_base.aspx");
		// No lb_base is posted here, because Fields picks no option for a select that has a size
		// attribute and no selected option, so the page sees no selection.
		admin.Submit("btnDelete");
		Assert.Contains("请选择一个类型!", admin.Alerts);
		admin.Submit("btnDelete", new() { ["lb_base"] = renamed });
		Assert.Contains("删除成功!", admin.Alerts);
		Assert.DoesNotContain(renamed, admin.Open("aspx/sys/edit_base.aspx"));
	}

	[Fact]
	public void ValuesAreAddedEditedSearchedSortedAndDeletedButNotTheRoles()
	{
		string type = Unique("值类型");
		// The type is never added through the type pages; the value pages take it from the query
		// string alone.
		string list = "aspx/sys/fieldinfo.aspx?typeId=" + type;
		admin.Open(list);
		// Add answers with a script that opens the form through showModal, and Dialog follows it,
		// so admin ends on the form with the type prefilled.
		Dialog(admin, admin.Submit("Pager1$btn_add"));
		Assert.Equal(type, admin.Fields()["tb_info_type"]);
		// An empty type is refused first; once the type is given, a missing value name is refused
		// next.
		admin.Submit("bnt_Save", new() { ["tb_info_type"] = "" });
		Assert.Contains("请输入信息类型!", admin.Alerts);
		admin.Submit("bnt_Save", new() { ["tb_info_type"] = type });
		Assert.Contains("请输入信息值!", admin.Alerts);
		// B值 gets sort id 1 and A值 sort id 2, and each is saved from a freshly opened form.
		foreach (string name in new[] { "B值", "A值" })
		{
			admin.Open("aspx/sys/fieldinfo_modify.aspx?typeid=" + type);
			admin.Submit("bnt_Save", new() { ["tb_info_name"] = name, ["tb_info_code"] = name + "码", ["tb_sort_id"] = name == "B值" ? "1" : "2" });
			Assert.Contains("保存成功!", admin.Alerts);
		}
		admin.Open("aspx/sys/fieldinfo_modify.aspx?typeid=" + type);
		admin.Submit("bnt_Save", new() { ["tb_info_name"] = "D值", ["tb_sort_id"] = "3" });
		// E值 is submitted from the page that the D值 save returned; the test expects only E值 to be
		// listed and checks the alert of the second save only.
		admin.Submit("bnt_Save", new() { ["tb_info_name"] = "E值" });
		Assert.Contains("保存成功!", admin.Alerts);
		Assert.Contains("E值", admin.Open(list));
		Assert.DoesNotContain("D值", admin.Html);
		// An ampersand in the type, sent as %26, must come back HTML-encoded as &amp; in the page.
		Assert.Contains(">R&amp;D<", admin.Open("aspx/sys/fieldinfo.aspx?typeId=R%26D"));

		admin.Open(list);
		// The row id is read from the first row-click script, whose quotes the grid renders as
		// &#39;, and the edit below expects that row to be B值.
		string id = Regex.Match(admin.Html, @"OnRowClick\(&#39;grdSQ&#39;,&#39;hd&#39;,&#39;(\d+)&#39;\)").Groups[1].Value;
		// Without hd, the hidden field a row click fills, modify must ask for a record.
		admin.Submit("Pager1$btn_modify");
		Assert.Contains("请选择一条记录!", admin.Alerts);
		Dialog(admin, admin.Submit("Pager1$btn_modify", new() { ["hd"] = id }));
		Assert.Equal("B值", admin.Fields()["tb_info_name"]);
		admin.Submit("bnt_Save", new() { ["tb_info_desc"] = "改过" });
		Assert.Contains("保存成功!", admin.Alerts);

		admin.Open(list);
		// After the edit, the first row shows sort id 1, the type, B值 and its new description.
		Assert.Matches(@"<td>1</td><td>" + type + "</td><td>B值</td><td>改过</td>", admin.Html);
		// Searching info_code for A matches A值's code only, so B值 drops out.
		admin.Submit("btnSearch", new() { ["ddl_tj"] = "info_code", ["tb_value"] = "A" });
		Assert.DoesNotContain("B值", admin.Html);
		admin.Submit("btnSearch", new() { ["tb_value"] = "" });
		// The 信息值 header links to __doPostBack with an empty argument; its target is posted as
		// __EVENTTARGET with no button.
		string header = Regex.Match(admin.Html, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">信息值<").Groups[1].Value;
		admin.Submit(null, null, header);
		// The first header click sorts ascending (▲) and the second descending (▼), which puts B值
		// ahead of A值.
		Assert.Contains("信息值▲", admin.Html);
		admin.Submit(null, null, header);
		Assert.Contains("信息值▼", admin.Html);
		Assert.True(admin.Html.IndexOf("B值") < admin.Html.IndexOf("A值"));
		admin.Submit("Pager1$btn_del", new() { ["hd"] = id });
		Assert.Contains("删除成功!", admin.Alerts);
		Assert.DoesNotContain("B值", admin.Html);
		// The delete has just succeeded, and deleting again with no hd must ask for a record.
		admin.Submit("Pager1$btn_del");
		Assert.Contains("请选择一条记录!", admin.Alerts);

		admin.Open("aspx/sys/fieldinfo.aspx?typeId=角色类型");
		// Deleting id 1 among the role type's values must leave 系统管理员 listed.
		admin.Submit("Pager1$btn_del", new() { ["hd"] = "1" });
		Assert.Contains("系统管理员", admin.Open("aspx/sys/fieldinfo.aspx?typeId=角色类型"));
	}

	[Fact]
	public void RoleMembersAreAddedAndRemoved()
	{
		// The role list links role 3, 部门主管, to its members page in the user frame.
		Assert.Contains("href='roleusers.aspx?roleid=3&amp;rolename=部门主管' target='user'", admin.Open("aspx/sys/rolelist.aspx?type=user"));
		Assert.Contains("请从左边列表选择角色", admin.Open("aspx/sys/roleusers.aspx"));
		string deptId = AddDepartment(admin, Unique("角色"));
		string perId = Unique("r");
		AddPerson(admin, deptId, perId, "角色人");

		// The role name from the query string is shown HTML-encoded.
		Assert.Contains(">R&amp;D<", admin.Open("aspx/sys/roleusers.aspx?roleid=3&rolename=R%26D"));
		admin.Open("aspx/sys/roleusers.aspx?roleid=3&rolename=部门主管");
		admin.Submit("btnAdd");
		Assert.Contains("请选择人员!", admin.Alerts);
		// A query field with no condition is refused.
		admin.Submit("btnQuery", new() { ["dropListChoosing"] = "p.per_id" });
		Assert.Contains("请输入条件!", admin.Alerts);
		admin.Submit("btnQuery", new() { ["dropListChoosing"] = "p.per_id", ["txtChoosing"] = perId });
		// Quotes are made uniform before checking, so the found person's id counts as an option
		// value in either quote style.
		Assert.Contains("value='" + perId + "'", admin.Html.Replace("\"", "'"));
		// tbhSelectID holds ids, each one wrapped in single quotes.
		admin.Submit("btnAdd", new() { ["tbhSelectID"] = "'" + perId + "'" });
		// Members are listed before the 其他人员 heading, so only the text ahead of it is searched.
		string members = admin.Html.Substring(0, admin.Html.IndexOf("其他人员"));
		Assert.Contains(perId, members);

		admin.Submit("btnDelete");
		Assert.Contains("请选择人员!", admin.Alerts);
		// hdnRecentKey carries the quoted ids of the members to remove.
		admin.Submit("btnDelete", new() { ["hdnRecentKey"] = "'" + perId + "'" });
		Assert.Contains("删除成功!", admin.Alerts);
		Assert.DoesNotContain(perId, admin.Html.Substring(0, admin.Html.IndexOf("其他人员")));
	}
}
