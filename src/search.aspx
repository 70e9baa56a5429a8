<%@ Page Language="C#" AutoEventWireup="false" Inherits="elnevo.search" ClientTarget="downlevel" %>
<html>
<head><title>Habitat Simulation System - Plant Search</title></head>
<body>
<%-- downlevel: the validators check on the server, where Button4_Click asks for it, and the grids'
     buttons post back without a client-side check. The entry validators are in Button4's group, so
     the grids' links, which Mono validates on the server, leave them unchecked --%>
<form id="Form1" method="post" runat="server">
	<!-- Button7 stays the form's first submit button: Enter pressed in a data-entry box reaches it -->
	<p>User <asp:TextBox id="sessionstate" runat="server"></asp:TextBox>
	Password <asp:TextBox id="AprilAlaska54SpringRain2" runat="server" TextMode="Password"></asp:TextBox>
	<asp:Button id="Button7" runat="server" Text="Login" CausesValidation="false"></asp:Button></p>

	<h2>Plant Search</h2>
	<p>
		<asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="true"></asp:DropDownList>
		<asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="true"></asp:DropDownList>
		<asp:DropDownList id="DropDownList3" runat="server" AutoPostBack="true" Enabled="false"></asp:DropDownList>
		<asp:Button id="Button5" runat="server" Text="Load Stand" Enabled="false" CausesValidation="false"></asp:Button>
	</p>
	<p>
		<asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
		<asp:Button id="Button1" runat="server" Text="Search" CausesValidation="false"></asp:Button>
		<asp:Button id="Button2" runat="server" Text="All Plants" CausesValidation="false"></asp:Button>
		<asp:Button id="Button6" runat="server" Text="New Search" CausesValidation="false"></asp:Button>
	</p>
	<p>
		<asp:RadioButton id="RadioButton1" runat="server" GroupName="DE" Text="Digestible Energy" AutoPostBack="true"></asp:RadioButton>
		<asp:RadioButton id="RadioButton2" runat="server" GroupName="DE" Text="Digestible Dry Matter" AutoPostBack="true"></asp:RadioButton>
		<asp:RadioButton id="RadioButton3" runat="server" GroupName="CP" Text="Crude Protein" AutoPostBack="true"></asp:RadioButton>
		<asp:RadioButton id="RadioButton4" runat="server" GroupName="CP" Text="Digestible Protein" AutoPostBack="true"></asp:RadioButton>
	</p>

	<asp:DataGrid id="DataGrid1" runat="server" AllowSorting="true" AllowPaging="true" PagerStyle-Mode="NumericPages"
		OnItemCommand="selectPlant" OnSortCommand="Sort_Grid" OnPageIndexChanged="Change_page">
		<Columns>
			<asp:ButtonColumn Text="Select" CommandName="Select" CausesValidation="false"></asp:ButtonColumn>
		</Columns>
	</asp:DataGrid>

	<table id="constraintOptions" runat="server">
		<tr><td><asp:Label id="Label8" runat="server" Text="Plant Name"></asp:Label></td>
			<td><asp:TextBox id="Textbox8" runat="server"></asp:TextBox>
			<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ValidationGroup="entry" ControlToValidate="Textbox8" ErrorMessage="required"></asp:RequiredFieldValidator></td></tr>
		<tr><td><asp:Label id="Label9" runat="server" Text="Biomass"></asp:Label></td>
			<td><asp:TextBox id="Textbox7" runat="server"></asp:TextBox>
			<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ValidationGroup="entry" ControlToValidate="Textbox7" ErrorMessage="required"></asp:RequiredFieldValidator>
			<asp:RangeValidator id="Rangevalidator1" runat="server" ValidationGroup="entry" ControlToValidate="Textbox7" Type="Double" MinimumValue="0" MaximumValue="1000000000" ErrorMessage="a number from 0"></asp:RangeValidator></td></tr>
		<tr><td><asp:Label id="Label7" runat="server"></asp:Label></td>
			<td><asp:TextBox id="Textbox6" runat="server"></asp:TextBox>
			<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ValidationGroup="entry" ControlToValidate="Textbox6" ErrorMessage="required"></asp:RequiredFieldValidator>
			<asp:RangeValidator id="Rangevalidator2" runat="server" ValidationGroup="entry" ControlToValidate="Textbox6" Type="Double" MinimumValue="0" MaximumValue="1000000000" ErrorMessage="a number from 0"></asp:RangeValidator></td></tr>
		<tr><td><asp:Label id="Label6" runat="server"></asp:Label></td>
			<td><asp:TextBox id="TextBox4" runat="server"></asp:TextBox>
			<asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ValidationGroup="entry" ControlToValidate="TextBox4" ErrorMessage="required"></asp:RequiredFieldValidator>
			<asp:RangeValidator id="Rangevalidator3" runat="server" ValidationGroup="entry" ControlToValidate="TextBox4" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="a percentage from 0 to 100"></asp:RangeValidator></td></tr>
		<tr><td><asp:Label id="Label3" runat="server" Text="% Used of Plant"></asp:Label></td>
			<td><asp:TextBox id="TextBox5" runat="server" Text="100"></asp:TextBox>
			<asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ValidationGroup="entry" ControlToValidate="TextBox5" ErrorMessage="required"></asp:RequiredFieldValidator>
			<asp:RangeValidator id="RangeValidator4" runat="server" ValidationGroup="entry" ControlToValidate="TextBox5" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="a percentage from 0 to 100"></asp:RangeValidator></td></tr>
		<tr><td></td><td><asp:Button id="Button4" runat="server" ValidationGroup="entry" Text="Add Plant"></asp:Button></td></tr>
	</table>

	<h3>Diet list</h3>
	<asp:DataGrid id="Datagrid2" runat="server" Visible="false" OnItemCommand="selectPlant">
		<Columns>
			<asp:ButtonColumn Text="Edit" CommandName="Edit" CausesValidation="false"></asp:ButtonColumn>
			<asp:ButtonColumn Text="Delete" CommandName="Delete" CausesValidation="false"></asp:ButtonColumn>
		</Columns>
	</asp:DataGrid>
	<p><asp:Button id="Button3" runat="server" Text="Deer Model Settings" CausesValidation="false"></asp:Button></p>
</form>
</body>
</html>
