<%@ Page Language="C#" AutoEventWireup="false" Inherits="elnevo.StandManager" ClientTarget="downlevel" %>
<html>
<head><title>Habitat Simulation System - Stand Manager</title></head>
<body>
<%-- downlevel: the grids' buttons post back without a client-side check --%>
<form id="Form1" method="post" runat="server">
	<h2>Stand Manager</h2>
	<table>
		<tr><td>Region</td>
			<td><asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="true"></asp:DropDownList>
			<asp:Button id="Button10" runat="server" Text="Remove Region"></asp:Button></td>
			<td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
			<asp:Button id="Button5" runat="server" Text="Add Region"></asp:Button></td></tr>
		<tr><td>Stand</td>
			<td><asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="true" Enabled="false"></asp:DropDownList>
			<asp:Button id="Button11" runat="server" Text="Remove Stand" Enabled="false"></asp:Button></td>
			<td><asp:TextBox id="TextBox4" runat="server" Enabled="false"></asp:TextBox>
			<asp:Button id="Button9" runat="server" Text="Add Stand" Enabled="false"></asp:Button></td></tr>
		<tr><td>Source</td>
			<td><asp:DropDownList id="DropDownList3" runat="server" AutoPostBack="true"></asp:DropDownList>
			<asp:Button id="Button12" runat="server" Text="Remove Source"></asp:Button>
			<asp:Button id="Button7" runat="server" Text="Make it the Region's Source" Enabled="false"></asp:Button></td>
			<td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox>
			<asp:Button id="Button6" runat="server" Text="Add Source"></asp:Button></td></tr>
		<tr><td>Author</td><td colspan="2"><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
		<tr><td>Source text</td>
			<td colspan="2"><asp:TextBox id="TextBox3" runat="server" TextMode="MultiLine" Columns="60" Rows="3"></asp:TextBox>
			<asp:Button id="Button8" runat="server" Text="Update Text"></asp:Button></td></tr>
	</table>

	<h3><asp:Label id="Label2" runat="server"></asp:Label></h3>
	<asp:DataGrid id="DataGrid1" runat="server" DataSource='<%# myData() %>' AutoGenerateColumns="false"
		OnEditCommand="DataGrid1_EditCommand" OnUpdateCommand="DataGrid1_UpdateCommand"
		OnCancelCommand="DataGrid1_CancelCommand" OnDeleteCommand="DataGrid1_DeleteCommand">
		<Columns>
			<asp:EditCommandColumn EditText="Edit" UpdateText="Update" CancelText="Cancel"></asp:EditCommandColumn>
			<asp:BoundColumn DataField="Biomass_key" HeaderText="Key" ReadOnly="true"></asp:BoundColumn>
			<asp:BoundColumn DataField="Plant_name" HeaderText="Plant" ReadOnly="true"></asp:BoundColumn>
			<asp:BoundColumn DataField="Plant_code" HeaderText="Code" ReadOnly="true"></asp:BoundColumn>
			<asp:BoundColumn DataField="Plant_type" HeaderText="Type" ReadOnly="true"></asp:BoundColumn>
			<asp:BoundColumn DataField="Biomass_value" HeaderText="Biomass"></asp:BoundColumn>
			<asp:ButtonColumn Text="Delete" CommandName="Delete"></asp:ButtonColumn>
		</Columns>
	</asp:DataGrid>
	<p><asp:Button id="Button13" runat="server" Text="Add Plants to Stand" Enabled="false"></asp:Button></p>
	<asp:DataGrid id="DataGrid2" runat="server" Visible="false" Enabled="false" AllowSorting="true" AllowPaging="true"
		PagerStyle-Mode="NumericPages" OnItemCommand="selectPlant" OnSortCommand="Sort_Grid" OnPageIndexChanged="Change_page">
		<Columns>
			<asp:ButtonColumn Text="Select" CommandName="Select"></asp:ButtonColumn>
		</Columns>
	</asp:DataGrid>

	<p>
		<asp:Button id="Button2" runat="server" Text="Plant Manager"></asp:Button>
		<asp:Button id="Button3" runat="server" Text="Stand Manager" Enabled="false"></asp:Button>
		<asp:Button id="Button4" runat="server" Text="Edit Users" Enabled="false"></asp:Button>
		<asp:Button id="Button1" runat="server" Text="Log Out"></asp:Button>
	</p>
</form>
</body>
</html>
