<%@ Page Language="C#" AutoEventWireup="false" Inherits="elnevo.startDeer" %>
<html>
<head><title>Habitat Simulation System - Deer</title></head>
<body>
<div id="m_oTop" runat="server"></div>
<form id="Form1" method="post" runat="server">
<div id="m_oLeft" runat="server"></div>
<h2>Deer model</h2>
<table>
	<tr><td>Title</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
	<tr><td>Digestible Energy</td><td>
		<asp:RadioButton id="RadioButton1" runat="server" GroupName="DE" Text="Yes"></asp:RadioButton>
		<asp:RadioButton id="RadioButton2" runat="server" GroupName="DE" Text="No"></asp:RadioButton></td></tr>
	<tr><td>Crude Protein</td><td>
		<asp:RadioButton id="RadioButton3" runat="server" GroupName="CP" Text="Yes"></asp:RadioButton>
		<asp:RadioButton id="RadioButton4" runat="server" GroupName="CP" Text="No"></asp:RadioButton></td></tr>
	<tr><td>Energy in kJ</td><td>
		<asp:RadioButton id="RadioButton5" runat="server" GroupName="KJ" Text="Yes"></asp:RadioButton>
		<asp:RadioButton id="RadioButton6" runat="server" GroupName="KJ" Text="No"></asp:RadioButton></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="Run the Deer Model"></asp:Button>
</form>
<div id="m_oRight" runat="server"></div>
</body>
</html>
