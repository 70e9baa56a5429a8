/*
 * Exercises the plant search page. It covers filtering by class, text, region and stand, the
 * energy and protein column switch, sorting and paging of DataGrid1, and selecting a result into
 * the entry boxes. It also covers the diet list in Datagrid2 and the login form. Rows are compared
 * as pipe-joined cell texts from Browser.Rows, including the header row and the Select link cell.
 * Row counts include the plants that Site inserts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace elnevo.Tests
{
	// The plant search: searching, the grid's columns, sorting and paging, the diet list, the
	// loading of a stand and the login
	[Collection("site")]
	public class SearchTests
	{
		private static Browser Search() => new Browser().Get("search.aspx");

		/// <summary>
		/// A partial text, such as a plant name alone, is enough to match.
		/// </summary>
		private static bool Shows(Browser b, string grid, string row) => b.Rows(grid).Any(r => r.Contains(row));

		[Fact]
		public void SearchByClassListsThatClassOnly()
		{
			var b = Search();
			Assert.Contains("<option value=\"Graminoid\">Graminoid</option>", b.Html);
			Assert.Contains("<option value=\"Upper Peninsula\">Upper Peninsula</option>", b.Html);
			// DropDownList1 has no submit input, so Post sends it as __EVENTTARGET, as an
			// auto-postback change does.
			b.Post("DropDownList1", "DropDownList1", "Forb");
			Assert.True(Shows(b, "DataGrid1", "Select|Bunchberry|CORCAN|plant|Forb|3.1|10.2"));
			Assert.False(Shows(b, "DataGrid1", "Red oak"));
		}

		[Fact]
		public void SearchByTextMatchesNameOrCodeInAnyCase()
		{
			// OAK finds Red oak in any case; corser finds Red osier dogwood by its code CORSER.
			var b = Search().Post("Button1", "TextBox1", "OAK");
			Assert.True(Shows(b, "DataGrid1", "Red oak"));
			Assert.False(Shows(b, "DataGrid1", "Bunchberry"));
			b.Post("Button1", "TextBox1", "corser");
			Assert.True(Shows(b, "DataGrid1", "Red osier dogwood"));
			Assert.Equal(3, b.Rows("DataGrid1").Length);
		}

		[Fact]
		public void AllPlantsListsEveryClass()
		{
			var b = Search().Post("Button2");
			foreach (string plant in new[] { "Balsam fir", "Fireweed", "Quaking aspen", "Canada bluegrass" })
				Assert.True(Shows(b, "DataGrid1", plant));
		}

		[Fact]
		public void ARegionListsItsStandsAndAStandItsPlants()
		{
			// Choosing a region fills DropDownList3 with its stands, and Button5, which loads a
			// stand, stays disabled until a stand is chosen.
			var b = Search().Post("DropDownList2", "DropDownList2", "Upper Peninsula");
			Assert.Contains("<option value=\"Cedar swamp\">Cedar swamp</option>", b.Html);
			Assert.True(b.Disabled("Button5"));
			b.Post("DropDownList3", "DropDownList3", "Cedar swamp");
			Assert.Equal(new[] { "&nbsp;|Species|Code|Type|Class|DE|CP", "Select|Bunchberry|CORCAN|plant|Forb|3.1|10.2",
				"Select|Red osier dogwood|CORSER|plant|Shrub|2.9|8.1", "Select|Red oak|QUERUB|mast|Tree|3.6|5.2" }, b.Rows("DataGrid1").Take(4));
			Assert.False(b.Disabled("Button5"));
		}

		[Fact]
		public void SwitchingEnergyAndProteinChangesTheColumnsAndRerunsTheSearch()
		{
			// The DE and CP radio groups switch the two number columns to DDM and DP. Each switch
			// reruns the current search, so the Forb filter stays in force.
			var b = Search().Post("RadioButton2", "DE", "RadioButton2");
			Assert.Contains("Digestible Dry Matter %", b.Html);
			b.Post("DropDownList1", "DropDownList1", "Forb");
			Assert.True(Shows(b, "DataGrid1", "Bunchberry|CORCAN|plant|Forb|60|10.2"));
			b.Post("RadioButton4", "CP", "RadioButton4");
			Assert.Equal("&nbsp;|Species|Code|Type|Class|DDM|DP", b.Rows("DataGrid1")[0]);
			Assert.True(Shows(b, "DataGrid1", "Bunchberry|CORCAN|plant|Forb|60|6.3"));
			Assert.False(Shows(b, "DataGrid1", "Red oak"));
			b.Post("RadioButton1", "DE", "RadioButton1");
			Assert.True(Shows(b, "DataGrid1", "Bunchberry|CORCAN|plant|Forb|3.1|6.3"));
		}

		[Fact]
		public void SortAndTheSecondPage()
		{
			// Button2 lists all plants; Beaked willow is not on the first page.
			var b = Search().Post("Button2");
			Assert.Equal(12, b.Rows("DataGrid1").Length);
			Assert.False(Shows(b, "DataGrid1", "Beaked willow"));
			// The sort puts a row with an empty name, code VACSPP, before Balsam fir.
			b.Post(b.Link("Species", "Species"));
			Assert.StartsWith("Select|&nbsp;|VACSPP", b.Rows("DataGrid1")[1]);
			Assert.StartsWith("Select|Balsam fir", b.Rows("DataGrid1")[2]);
			// An empty row text matches every row, so Link returns the first link reading 2, the
			// one for page 2.
			b.Post(b.Link("", "2"));
			Assert.Contains("Select|Wild strawberry|FRAVIR", b.Rows("DataGrid1")[3]);
			Assert.Equal(5, b.Rows("DataGrid1").Length);
		}

		[Fact]
		public void SelectingAResultFillsTheEntryBoxes()
		{
			var b = Search().Post("DropDownList1", "DropDownList1", "Shrub");
			// A plant with an empty name fills Textbox8 with its code; a named one gets "name,
			// type", as in Red oak, mast.
			b.Post(b.Link("VACSPP", "Select"));
			Assert.Equal("VACSPP", b.Value("Textbox8"));
			b.Post("DropDownList1", "DropDownList1", "Tree");
			b.Post(b.Link("QUERUB", "Select"));
			Assert.Equal("Red oak, mast", b.Value("Textbox8"));
			Assert.Equal("3.6", b.Value("Textbox6"));
			Assert.Equal("5.2", b.Value("TextBox4"));
			Assert.DoesNotContain("color:Red", b.Html); // no validator message
		}

		/// <summary>
		/// Textbox8, Textbox7, Textbox6, TextBox4 and TextBox5 fill the grid's Plant Name, Biomass,
		/// DE, CP and % Used columns; Button4 adds the plant.
		/// </summary>
		private static Browser Add(Browser b, string name, string biomass) =>
			b.Post("Button4", "Textbox8", name, "Textbox7", biomass, "Textbox6", "3", "TextBox4", "9", "TextBox5", "50");

		[Fact]
		public void AddToTheDietListAndAnAddWithAnEmptyFieldIsRefused()
		{
			var b = Add(Search(), "Clover", "12");
			Assert.Equal(new[] { "&nbsp;|&nbsp;|Plant Name|Biomass|DE|CP|% Used of Plant", "Edit|Delete|Clover|12|3|9|50" }, b.Rows("Datagrid2"));
			// After an add, TextBox5 shows 100 again; an empty biomass is refused with a required
			// message and adds no row.
			Assert.Equal("100", b.Value("TextBox5"));
			Add(b, "Sedge", "");
			Assert.Equal(2, b.Rows("Datagrid2").Length);
			Assert.Contains("required", b.Html);
			// Enter in a data-entry box reaches the login button, which adds the plant then
			b.Post("Button7", "Textbox8", "Rush", "Textbox7", "4", "Textbox6", "2", "TextBox4", "7");
			// TextBox5 is not given here, so the value the page rendered after the refused add is
			// posted, and the row shows 50.
			Assert.Equal("Edit|Delete|Rush|4|2|7|50", b.Rows("Datagrid2")[2]);
		}

		[Fact]
		public void EditAnEntryKeepsItsPlaceAndDeleteRemovesOne()
		{
			var b = Add(Add(Add(Search(), "Clover", "1"), "Sedge", "2"), "Rush", "3");
			// In edit mode Button4 reads Update Plant, and the next Add replaces Sedge in place
			// rather than appending it.
			b.Post(b.Link("Sedge", "Edit"));
			Assert.Equal("Sedge", b.Value("Textbox8"));
			Assert.Equal("Update Plant", b.Value("Button4"));
			Add(b, "Sedge", "20");
			// Compares only the name and biomass cells, after the two link cells.
			Assert.Equal(new[] { "Clover|1", "Sedge|20", "Rush|3" }, b.Rows("Datagrid2").Skip(1).Select(r => string.Join("|", r.Split('|').Skip(2).Take(2))));
			b.Post(b.Link("Clover", "Delete"));
			Assert.Equal(new[] { "Sedge", "Rush" }, b.Rows("Datagrid2").Skip(1).Select(r => r.Split('|')[2]));
		}

		[Fact]
		public void LoadingAStandFillsTheDietList()
		{
			// Each plant of the stand comes in at 100 % used; a mast plant shows as "name, mast"
			// with biomass 0.
			var b = Search().Post("DropDownList2", "DropDownList2", "Upper Peninsula").Post("DropDownList3", "DropDownList3", "Cedar swamp").Post("Button5");
			Assert.Equal(new[] { "Edit|Delete|Red osier dogwood|120|2.9|8.1|100", "Edit|Delete|Bunchberry|45.5|3.1|10.2|100", "Edit|Delete|Red oak, mast|0|3.6|5.2|100" },
				b.Rows("Datagrid2").Skip(1));
		}

		[Fact]
		public void LoginAsAdminGoesToTheAccountPageAndAWrongPasswordClearsTheBoxes()
		{
			// A wrong password answers 200 and empties sessionstate; the right one redirects to
			// security.aspx.
			var b = Search().Post("Button7", "sessionstate", "admin", "AprilAlaska54SpringRain2", "wrong");
			Assert.Equal(200, b.Status);
			Assert.Equal("", b.Value("sessionstate"));
			b.Post("Button7", "sessionstate", "admin", "AprilAlaska54SpringRain2", "login");
			Assert.Equal(302, b.Status);
			Assert.EndsWith("security.aspx", b.Location);
		}
	}
}
