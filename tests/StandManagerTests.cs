/*
 * Exercises the stand manager page as a signed-in admin: each test chains Post calls on one
 * Browser, so every step acts on the page the previous step returned, and checks the resulting
 * HTML through the small helpers. Lists and Text read dropdown options and label or textbox
 * contents, and Stand creates and selects a fresh region and stand. Some tests expect the site's
 * data to already hold the Upper Peninsula region, its Cedar swamp stand and the Hewitt 1998
 * source.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace elnevo.Tests
{
	// The stand manager: regions, stands, sources and the plants of each stand
	[Collection("site")]
	public class StandManagerTests
	{
		private static Browser Stands() => AccountTests.SignIn("admin", "login").Get("StandManager.aspx");

		/// <summary>
		/// Lazily matches the named select up to its own closing tag; Singleline lets the match
		/// cross newlines. Requiring "&gt;" before the item means only a whole option text counts,
		/// and a missing select gives an empty match and so false.
		/// </summary>
		private static bool Lists(Browser b, string list, string item) =>
			Regex.Match(b.Html, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value.Contains(">" + item + "</option>");

		/// <summary>
		/// Returns the trimmed text up to the next closing tag; an absent element also yields an
		/// empty string.
		/// </summary>
		private static string Text(Browser b, string id) =>
			Regex.Match(b.Html, "<(?:span|textarea)[^>]*id=\"" + id + "\"[^>]*>(.*?)</", RegexOptions.Singleline).Groups[1].Value.Trim();

		// a region of the test's own with one stand, chosen
		private static Browser Stand(string region, string stand) =>
			Stands().Post("Button5", "TextBox1", region).Post("DropDownList1", "DropDownList1", region)
				.Post("Button9", "TextBox4", stand).Post("DropDownList2", "DropDownList2", stand);

		[Fact]
		public void AddARegionAndRemoveIt()
		{
			var b = Stands().Post("Button5", "TextBox1", "Lake shore");
			Assert.True(Lists(b, "DropDownList1", "Lake shore"));
			b.Post("DropDownList1", "DropDownList1", "Lake shore").Post("Button10");
			Assert.False(Lists(b, "DropDownList1", "Lake shore"));
		}

		[Fact]
		public void MakeASourceTheRegionsAndChoosingTheRegionShowsIt()
		{
			var b = Stands().Post("Button5", "TextBox1", "Keweenaw").Post("DropDownList1", "DropDownList1", "Keweenaw");
			Assert.Equal("", Text(b, "Label1"));
			b.Post("DropDownList3", "DropDownList3", "Hewitt 1998").Post("Button7");
			// Choosing another entry first makes choosing Keweenaw again a change, so the region's
			// source and text are shown anew.
			b.Post("DropDownList1", "DropDownList1", "nothing").Post("DropDownList1", "DropDownList1", "Keweenaw");
			Assert.Equal("Hewitt 1998", Text(b, "Label1"));
			Assert.Equal("Browse surveys of the northern hardwood stands, 1996-1998", Text(b, "TextBox3"));
		}

		[Fact]
		public void AddASourceUpdateItsTextAndRemoveIt()
		{
			var b = Stands().Post("Button6", "TextBox2", "Rowe 2004");
			b.Post("DropDownList3", "DropDownList3", "Rowe 2004");
			Assert.Equal("Rowe 2004", Text(b, "Label1"));
			Assert.Equal("", Text(b, "TextBox3"));
			// Reselecting the source after saving shows the text is read back rather than left in
			// the box.
			b.Post("Button8", "TextBox3", "Field notes").Post("DropDownList3", "DropDownList3", "nothing").Post("DropDownList3", "DropDownList3", "Rowe 2004");
			Assert.Equal("Field notes", Text(b, "TextBox3"));
			b.Post("Button12");
			Assert.False(Lists(b, "DropDownList3", "Rowe 2004"));
		}

		[Fact]
		public void AddAStandToARegionAndRemoveIt()
		{
			var b = Stand("Isle Royale", "Moose meadow");
			Assert.True(Lists(b, "DropDownList2", "Moose meadow"));
			b.Post("Button11");
			Assert.False(Lists(b, "DropDownList2", "Moose meadow"));
			// Removing the stand leaves its region in the region list.
			Assert.True(Lists(b, "DropDownList1", "Isle Royale"));
		}

		[Fact]
		public void ChoosingAStandListsItsPlants()
		{
			var b = Stands().Post("DropDownList1", "DropDownList1", "Upper Peninsula").Post("DropDownList2", "DropDownList2", "Cedar swamp");
			Assert.Equal("Upper Peninsula, Cedar swamp - Hewitt 1998", Text(b, "Label2"));
			// Skip(1) drops the header row; a plant with no biomass shows as &nbsp;.
			Assert.Equal(new[] { "Edit|1|Red osier dogwood|CORSER|plant|120|Delete", "Edit|2|Bunchberry|CORCAN|plant|45.5|Delete", "Edit|3|Red oak|QUERUB|mast|&nbsp;|Delete" },
				b.Rows("DataGrid1").Skip(1));
			Assert.False(b.Disabled("Button13"));
		}

		[Fact]
		public void ThePlantAdderSortsPagesAndAddsAPlantToTheStand()
		{
			var b = Stand("Huron hills", "Oak ridge").Post("Button13");
			Assert.Equal(12, b.Rows("DataGrid2").Length);
			b.Post(b.Link("plant_name", "plant_name"));
			Assert.StartsWith("Select|3|&nbsp;|VACSPP", b.Rows("DataGrid2")[1]);
			// Follows the pager link "2" to the second page.
			b.Post(b.Link("", "2"));
			Assert.Equal(5, b.Rows("DataGrid2").Length);
			b.Post(b.Link("Sugar maple", "Select"));
			// A selected plant leaves the adder and joins the stand with biomass 0.
			Assert.DoesNotContain(b.Rows("DataGrid2"), r => r.Contains("Sugar maple"));
			Assert.Contains(b.Rows("DataGrid1"), r => r.Contains("|Sugar maple|ACESAC|plant|0|"));
			// Button13 again hides the adder, leaving its grid empty.
			b.Post("Button13");
			Assert.Empty(b.Rows("DataGrid2"));
		}

		[Fact]
		public void EditUpdateCancelAndDeleteABiomassValue()
		{
			var b = Stand("Thumb", "Dune").Post("Button13");
			b.Post(b.Link("Bunchberry", "Select")).Post(b.Link("Fireweed", "Select")).Post("Button13");
			b.Post(b.Link("Bunchberry", "Edit"));
			// The edit box's generated name is read from the page; Bunchberry's new value is 0,
			// the first such box.
			string box = Regex.Match(b.Html, "<input type=\"text\" value=\"0\" name=\"([^\"]*)\"").Groups[1].Value;
			// A non-numeric update followed by Cancel must leave the stored 0 unchanged.
			b.Post(b.Link("Bunchberry", "Update"), box, "not a number");
			b.Post(b.Link("Bunchberry", "Cancel"));
			Assert.Contains(b.Rows("DataGrid1"), r => r.Contains("|Bunchberry|CORCAN|plant|0|"));
			b.Post(b.Link("Bunchberry", "Edit")).Post(b.Link("Bunchberry", "Update"), box, "75.5");
			Assert.Contains(b.Rows("DataGrid1"), r => r.StartsWith("Edit|") && r.Contains("|Bunchberry|CORCAN|plant|75.5|"));
			b.Post(b.Link("Fireweed", "Delete"));
			// Only the header and Bunchberry rows remain after Fireweed is deleted.
			Assert.Equal(2, b.Rows("DataGrid1").Length);
		}

		[Fact]
		public void VisitsWithoutSigningInEditUsersAboveLevelOneAndLogOut()
		{
			// A visitor who is not signed in is redirected to search.aspx.
			Assert.EndsWith("search.aspx", new Browser().Get("StandManager.aspx").Location);
			var b = Stands();
			Assert.False(b.Disabled("Button4"));
			// The admin creates user ivan, who then sees Button4 disabled.
			AccountTests.SignIn("admin", "login").Get("usermanager.aspx").Post("Button6", "TextBox1", "ivan");
			Assert.True(AccountTests.SignIn("ivan", "login").Get("StandManager.aspx").Disabled("Button4"));
			// Button1 logs out, after which the page answers with a redirect.
			b.Post("Button1");
			Assert.EndsWith("search.aspx", b.Location);
			Assert.Equal(302, b.Get("StandManager.aspx").Status);
		}
	}
}
