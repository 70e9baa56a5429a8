<%@ Page Language="C#" AutoEventWireup="false" Inherits="elnevo.Home" %>
<html>
<head><title>Habitat Simulation System</title></head>
<body>
<div id="m_oTop" runat="server"></div>
<div id="m_oLeft" runat="server"></div>
<div id="Maindiv" runat="server">
	<p><a href="search.aspx">Search the plant database</a></p>
</div>
<div id="m_oRight" runat="server"></div>
</body>
</html>
