<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.roleusers" %>
<%@ Register TagPrefix="uc1" TagName="Pager" Src="../../modules/pager.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<asp:Label id="Label1" runat="server">角色：</asp:Label><asp:Label id="lblGroupName" runat="server" Font-Bold="true" />
		<fieldset><legend>角色成员</legend>
		<asp:DropDownList id="dropListChosen" runat="server">
			<asp:ListItem Value="">全部</asp:ListItem>
			<asp:ListItem Value="p.per_id">工号</asp:ListItem>
			<asp:ListItem Value="p.per_name">姓名</asp:ListItem>
			<asp:ListItem Value="d.dept_name">部门</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox id="txtChosen" runat="server" />
		<asp:Button id="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		<asp:Button id="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
		<uc1:Pager id="Pager1" runat="server" />
		<asp:GridView id="gv_groupuser" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" Width="100%" OnSorting="gv_groupuser_Sorting">
			<PagerSettings Visible="false" />
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" name="chkRecent" value='<%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "per_id"))) %>' onclick="chkSelected('hdnRecentKey', 'chkRecent')" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="per_id" HeaderText="工号" SortExpression="per_id" />
				<asp:BoundField DataField="per_name" HeaderText="姓名" SortExpression="per_name" />
				<asp:BoundField DataField="dept_name" HeaderText="部门" SortExpression="dept_name" />
				<asp:BoundField DataField="duty" HeaderText="职务" SortExpression="duty" />
			</Columns>
		</asp:GridView>
		</fieldset>
		<fieldset><legend>其他人员</legend>
		<asp:DropDownList id="dropListChoosing" runat="server">
			<asp:ListItem Value="">全部</asp:ListItem>
			<asp:ListItem Value="p.per_id">工号</asp:ListItem>
			<asp:ListItem Value="p.per_name">姓名</asp:ListItem>
			<asp:ListItem Value="d.dept_name">部门</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox id="txtChoosing" runat="server" />
		<asp:Button id="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
		<asp:Button id="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
		<uc1:Pager id="Pager2" runat="server" />
		<asp:GridView id="gv_otheruser" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" Width="100%" OnSorting="gv_otheruser_Sorting">
			<PagerSettings Visible="false" />
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" name="chkOther" value='<%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "per_id"))) %>' onclick="chkSelected('tbhSelectID', 'chkOther')" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="per_id" HeaderText="工号" SortExpression="per_id" />
				<asp:BoundField DataField="per_name" HeaderText="姓名" SortExpression="per_name" />
				<asp:BoundField DataField="dept_name" HeaderText="部门" SortExpression="dept_name" />
				<asp:BoundField DataField="duty" HeaderText="职务" SortExpression="duty" />
			</Columns>
		</asp:GridView>
		</fieldset>
		<input type="hidden" id="hdnRecentKey" runat="server" />
		<input type="hidden" id="hdnOtherKey" runat="server" />
		<input type="hidden" id="tbhSelectID" runat="server" />
	</form>
</body>
</html>
