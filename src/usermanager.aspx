<%@ Page Language="C#" AutoEventWireup="false" Inherits="elnevo.usermanager" ClientTarget="downlevel" %>
<html>
<head><title>Habitat Simulation System - User Manager</title></head>
<body>
<%-- downlevel: the grid's buttons post back without a client-side check. The User ID's validator is
     in Button6's group, so the grid's links, which Mono validates on the server, leave it unchecked --%>
<form id="Form1" method="post" runat="server">
	<h2>User Manager</h2>
	<asp:DataGrid id="userlist" runat="server" OnItemCommand="selectOption">
		<Columns>
			<asp:ButtonColumn Text="Edit" CommandName="Edit" CausesValidation="false"></asp:ButtonColumn>
			<asp:ButtonColumn Text="Delete" CommandName="Delete" CausesValidation="false"></asp:ButtonColumn>
		</Columns>
	</asp:DataGrid>
	<table>
		<tr><td>User ID</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
			<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ValidationGroup="entry" ControlToValidate="TextBox1" ErrorMessage="required"></asp:RequiredFieldValidator></td></tr>
		<tr><td>Access Level</td><td>
			<asp:DropDownList id="DropDownList1" runat="server">
				<asp:ListItem Value="1">guest</asp:ListItem>
				<asp:ListItem Value="2">curator</asp:ListItem>
				<asp:ListItem Value="3">admin</asp:ListItem>
			</asp:DropDownList></td></tr>
	</table>
	<p>
		<asp:Button id="Button6" runat="server" ValidationGroup="entry" Text="Add User"></asp:Button>
		<asp:Button id="Button5" runat="server" Text="Submit Change" Enabled="false" CausesValidation="false"></asp:Button>
		<asp:Button id="Button7" runat="server" Text="Cancel" Enabled="false" CausesValidation="false"></asp:Button>
		<asp:Button id="Button8" runat="server" Text="Confirm Delete" Enabled="false" CausesValidation="false"></asp:Button>
	</p>
	<p><asp:Label id="Label1" runat="server"></asp:Label></p>
	<p>
		<asp:Button id="Button2" runat="server" Text="Plant Manager" CausesValidation="false"></asp:Button>
		<asp:Button id="Button3" runat="server" Text="Stand Manager" CausesValidation="false"></asp:Button>
		<asp:Button id="Button1" runat="server" Text="Log Out" CausesValidation="false"></asp:Button>
	</p>
</form>
</body>
</html>
