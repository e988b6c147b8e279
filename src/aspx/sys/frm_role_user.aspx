<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.frm_role_user" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<frameset cols="220,*">
	<frame name="role" src="rolelist.aspx?type=user" />
	<frame name="user" src="roleusers.aspx" />
</frameset>
</html>
