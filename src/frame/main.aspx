<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.frame.main" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title><%=stitle%></title>
</head>
<frameset rows="60,*,28" frameborder="0">
	<frame name="title" src="title.aspx" scrolling="no" />
	<frameset cols="170,*" frameborder="0">
		<frame name="list" src="list.aspx" />
		<frameset rows="26,*" frameborder="0">
			<frame name="nav" src="../Navigation.aspx" scrolling="no" />
			<frame name="main" src="content.aspx" />
		</frameset>
	</frameset>
	<frame name="bottom" src="../bottom.aspx" scrolling="no" />
</frameset>
</html>
