<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.list" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<style>body{margin:0;font-size:12px;background:#E0ECFC} .Menu_Title{font-weight:bold;color:#036} a{color:#03c} td[id^=submenu_]{height:auto}</style>
	<script type="text/javascript">
	function menu(n){var s=document.getElementById('submenu_'+n).style;s.display=s.display=='none'?'block':'none';}
	function ShowSession(text){var a=text.split(',');parent.frames['nav'].location='../Navigation.aspx?sTitle='+encodeURIComponent(a[0])+'&sDetail='+encodeURIComponent(a[1]);}
	</script>
</head>
<body>
	<form id="Form1" runat="server">
		<%=strHtml%>
	</form>
</body>
</html>
