<%@ Page Language="C#" AutoEventWireup="false" Inherits="elnevo.ToBeDeleted.security" %>
<html>
<head><title>Habitat Simulation System - Account</title></head>
<body>
<form id="Password" method="post" runat="server">
	<h2><asp:Label id="Label4" runat="server"></asp:Label></h2>
	<h3>Change Password</h3>
	<table>
		<tr><td>Old Password</td><td><asp:TextBox id="TextBox3" runat="server" TextMode="Password"></asp:TextBox></td></tr>
		<tr><td><asp:Label id="Label1" runat="server" Text="New Password"></asp:Label></td>
			<td><asp:TextBox id="TextBox1" runat="server" TextMode="Password"></asp:TextBox></td></tr>
		<tr><td><asp:Label id="Label2" runat="server" Text="Verify New Password"></asp:Label></td>
			<td><asp:TextBox id="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
		<tr><td></td><td><asp:Button id="changePass" runat="server" Text="Change Password"></asp:Button></td></tr>
	</table>
	<p><asp:Label id="Label5" runat="server"></asp:Label></p>
	<p>
		<asp:Button id="Button2" runat="server" Text="Plant Manager"></asp:Button>
		<asp:Button id="Button3" runat="server" Text="Stand Manager"></asp:Button>
		<asp:Button id="Button4" runat="server" Text="User Manager" Enabled="false"></asp:Button>
		<asp:Button id="Button1" runat="server" Text="Log Out"></asp:Button>
	</p>
</form>
</body>
</html>
