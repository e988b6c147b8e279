<%@ Control Language="C#" AutoEventWireup="true" Inherits="galdevio.modules.Pager" %>
<table id="Table2" runat="server" width="100%" style="font-size:12px">
	<tr>
		<td>
			<asp:Button id="btn_add" runat="server" Text="新增" CommandArgument="add" OnClick="btn_Click" />
			<asp:Button id="btn_modify" runat="server" Text="修改" CommandArgument="modify" OnClick="btn_Click" />
			<asp:Button id="btn_del" runat="server" Text="删除" CommandArgument="del" OnClick="btn_Click" />
			<asp:Button id="btn_Save" runat="server" Text="保存" CommandArgument="save" OnClick="btn_Click" Visible="false" />
			<asp:Button id="btn_Cancel" runat="server" Text="取消" CommandArgument="cancel" OnClick="btn_Click" Visible="false" />
			<asp:Button id="btn_print" runat="server" Text="打印" CommandArgument="print" OnClick="btn_Click" Visible="false" />
		</td>
		<td align="right">
			<asp:Label id="lb_num" runat="server">共</asp:Label><asp:Label id="rec" runat="server">0</asp:Label><asp:Label id="lbrec" runat="server">条记录</asp:Label>
			<asp:Label id="Label1" runat="server">每页</asp:Label>
			<asp:DropDownList id="listRowNum" runat="server" AutoPostBack="true" OnSelectedIndexChanged="listRowNum_SelectedIndexChanged">
				<asp:ListItem>5</asp:ListItem><asp:ListItem Selected="true">10</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>20</asp:ListItem>
			</asp:DropDownList><asp:Label id="LABEL2" runat="server">条</asp:Label>
			<asp:Button id="btnFirstPage" runat="server" Text="首页" CommandArgument="First" OnClick="btnGo_Click" />
			<asp:Button id="btnPrevPage" runat="server" Text="上一页" CommandArgument="Prev" OnClick="btnGo_Click" />
			<asp:Button id="btnNextPage" runat="server" Text="下一页" CommandArgument="Next" OnClick="btnGo_Click" />
			<asp:Button id="btnLastPage" runat="server" Text="末页" CommandArgument="Last" OnClick="btnGo_Click" />
			第<asp:DropDownList id="ddl_page" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_page_SelectedIndexChanged" />页
			<asp:Label id="labOf" runat="server">共</asp:Label><asp:Label id="lblTotal" runat="server" />页
		</td>
	</tr>
</table>
