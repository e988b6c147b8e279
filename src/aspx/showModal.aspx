<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.ShowModal" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title><%=title%></title>
</head>
<body style="margin:0;overflow:hidden">
	<iframe name="dialog" src="<%=HttpUtility.HtmlAttributeEncode(url)%>" style="width:100%;height:100vh;border:0"></iframe>
</body>
</html>
