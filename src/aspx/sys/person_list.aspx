<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.person_list" %>
<%@ Register TagPrefix="uc1" TagName="Pager" Src="../../modules/pager.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		部门：<asp:Label id="lb" runat="server" Font-Bold="true" />
		<asp:DropDownList id="ddl_tj" runat="server">
			<asp:ListItem Value="p.per_id">工号</asp:ListItem>
			<asp:ListItem Value="p.per_name">姓名</asp:ListItem>
			<asp:ListItem Value="p.tel">电话</asp:ListItem>
			<asp:ListItem Value="p.mobile">手机</asp:ListItem>
			<asp:ListItem Value="d.dept_name">部门</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox id="tb_value" runat="server" />
		<asp:Button id="bntQuery" runat="server" Text="查询" OnClick="bntQuery_Click" />
		<asp:Button id="btn_out" runat="server" Text="导出" OnClick="btn_out_Click" />
		<asp:Button id="btn_imp" runat="server" Text="导入" OnClick="btn_imp_Click"
			OnClientClick="if(!this.done){var b=this;openModal('../imp_person_grid.aspx',520,260,function(){b.done=1;b.click();});return false;}" />
		<uc1:Pager id="Pager1" runat="server" />
		<asp:GridView id="gdv" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" Width="100%"
			OnSorting="gdv_Sorting" OnRowDataBound="gdv_RowDataBound">
			<PagerSettings Visible="false" />
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" name="chk" value='<%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "工号"))) %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="序号" HeaderText="序号" />
				<asp:BoundField DataField="工号" HeaderText="工号" SortExpression="工号" />
				<asp:BoundField DataField="姓名" HeaderText="姓名" SortExpression="姓名" />
				<asp:BoundField DataField="电话" HeaderText="电话" SortExpression="电话" />
				<asp:BoundField DataField="手机" HeaderText="手机" SortExpression="手机" />
				<asp:BoundField DataField="部门" HeaderText="部门" SortExpression="部门" />
			</Columns>
		</asp:GridView>
		<input type="hidden" id="hd" runat="server" />
		<input type="hidden" id="tbhSelectID" runat="server" />
		<input type="hidden" id="hd_deptid" runat="server" />
		<input type="hidden" id="hd_deptname" runat="server" />
	</form>
	<script type="text/javascript"><%=msg%></script>
	<script type="text/javascript">if ('<%=HttpUtility.JavaScriptStringEncode(url)%>' != '') openModal('<%=HttpUtility.JavaScriptStringEncode(url)%>', 420, 320);</script>
</body>
</html>
