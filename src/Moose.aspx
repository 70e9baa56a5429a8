<%@ Page Language="C#" AutoEventWireup="false" Inherits="elnevo.Moose" %>
<html>
<head><title>Habitat Simulation System - Moose</title></head>
<body>
<div id="m_oTop" runat="server"></div>
<div id="m_oLeft" runat="server"></div>
<div id="Maindiv" runat="server">
	<h2>Moose</h2>
</div>
<div id="m_oRight" runat="server"></div>
</body>
</html>
