<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.frm_base_field" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<frameset cols="260,*">
	<frame name="base" src="baseinfo1.aspx" />
	<frame name="fieldinfo" src="fieldinfo.aspx" />
</frameset>
</html>
