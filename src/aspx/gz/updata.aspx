<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.updata" %>
<%@ Register TagPrefix="uc1" TagName="Pager" Src="../../modules/pager.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="form1" method="post" runat="server" enctype="multipart/form-data">
		<asp:Label id="Label1" runat="server" Font-Bold="true">工资表上传</asp:Label>
		<table>
			<tr><td><asp:Label id="Label8" runat="server">工资表文件：</asp:Label></td>
				<td><asp:FileUpload id="fileup" runat="server" /> <asp:Label id="Label6" runat="server">（.xls，Sheet1，第一行为列名，第一列为工号）</asp:Label>
					<asp:LinkButton id="LinkButton1" runat="server" Visible="false" /></td></tr>
			<tr><td><asp:Label id="Label4" runat="server">工资表说明：</asp:Label></td><td><asp:TextBox id="tb_desc" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label2" runat="server">发放日期：</asp:Label></td><td><asp:TextBox id="tb_ffdate" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label3" runat="server">备注：</asp:Label></td><td><asp:TextBox id="tb_memo" runat="server" TextMode="MultiLine" /></td></tr>
		</table>
		<asp:Button id="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
		<asp:Label id="Label7" runat="server" />
		<uc1:Pager id="Pager1" runat="server" />
		<asp:GridView id="fgv" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" Width="100%"
			OnRowDataBound="fgv_RowDataBound" OnRowDeleting="fgv_RowDeleting" OnSorting="fgv_Sorting">
			<PagerSettings Visible="false" />
			<Columns>
				<asp:CommandField ShowDeleteButton="true" ButtonType="Image" DeleteImageUrl="../../Image/delete.png" DeleteText="删除" />
				<asp:BoundField DataField="phy_file_name" HtmlEncode="false" />
				<asp:TemplateField HeaderText="文件名" SortExpression="file_name"><ItemTemplate><a href='<%# getpath(DataBinder.Eval(Container.DataItem, "phy_file_name")) %>'><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "file_name"))) %></a></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="gz_desc" HeaderText="说明" SortExpression="gz_desc" />
				<asp:BoundField DataField="ff_date" HeaderText="发放日期" SortExpression="ff_date" />
				<asp:BoundField DataField="bz" HeaderText="备注" />
			</Columns>
		</asp:GridView>
		<input type="hidden" id="Hidden1" runat="server" />
	</form>
</body>
</html>
