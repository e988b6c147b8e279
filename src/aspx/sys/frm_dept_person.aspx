<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.frm_dept_person" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<frameset cols="220,*">
	<frame name="dept" src="department.aspx" />
	<frame name="person" src="person_list.aspx" />
</frameset>
</html>
