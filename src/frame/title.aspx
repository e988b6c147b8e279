<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.frame.title" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="margin:0;background:#3a6ea5;color:#fff;font-size:12px">
	<div style="float:left;padding:16px;font-size:20px;font-weight:bold">工资条查询系统</div>
	<div style="float:right;padding:22px">欢迎您，<%=s_name%> <%=s_sex%></div>
</body>
</html>
