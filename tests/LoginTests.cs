/*
 * Tests of login and the frame pages: an admin lands on the frame set, whose title, menu,
 * navigation and bottom pages render; wrong or empty credentials are refused; a page opened
 * without a login sends the browser back to the login page.
 */
namespace galdevio.Tests;

public class LoginTests
{
	[Fact]
	public void AdminOpensTheFramesWithTitleMenuAndBottom()
	{
		Browser b = Browser.Login("admin", "admin");
		Assert.EndsWith("/frame/main.aspx", b.Url.AbsolutePath);
		Assert.Contains("系统管理员", b.Open("frame/title.aspx"));
		string menu = b.Open("frame/list.aspx");
		Assert.Contains("id='submenu_0'", menu);
		Assert.Contains("<a href=../aspx/sys/frm_dept_person.aspx?menuId=", menu);
		Assert.Contains("ShowSession(\"系统管理,部门人员\")", menu);
		Assert.Contains("系统管理->部门人员", b.Open("Navigation.aspx?sTitle=系统管理&sDetail=部门人员"));
		Assert.Contains("版权所有", b.Open("bottom.aspx"));
	}

	[Fact]
	public void WrongPasswordAndEmptyUserAreRefusedAndCancelEmpties()
	{
		Browser b = Browser.Login("admin", "wrong");
		Assert.Equal(new[] { "用户名或密码输入错误，请重输入!" }, b.Alerts);
		Assert.Contains("请输入用户名!", Browser.Login("", "admin").Alerts);
		// Cancel must blank both login fields even when they were filled.
		b.Submit("btn_cancel", new() { ["tb_user"] = "admin", ["tb_password"] = "admin" });
		Assert.Equal("", b.Fields()["tb_user"]);
		Assert.Equal("", b.Fields()["tb_password"]);
	}

	[Fact]
	public void PagesNeedALogin()
	{
		string html = new Browser().Open("aspx/sys/person_list.aspx");
		Assert.Contains("window.top.location ='/galdevio/default.aspx'", html);
		Assert.Contains("请重新登录", html);
	}
}
