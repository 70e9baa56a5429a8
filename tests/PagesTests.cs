/*
 * Checks that Home, Moose and the deer settings page each draw the shared header with their own
 * tab active, judged by the active or inactive left-tab image in the HTML. It also checks that the
 * deer settings are kept in the session.
 */
using Xunit;

namespace elnevo.Tests
{
	// Home, Moose and the deer settings, with the header each of them draws
	[Collection("site")]
	public class PagesTests
	{
		[Fact]
		public void HomeShowsTheHeaderWithHomeActiveAndTheWayToTheSearch()
		{
			// An empty path gets the site's default page.
			var b = new Browser().Get("");
			Assert.Equal(200, b.Status);
			Assert.Contains("<div id='HomeTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_left.gif'", b.Html);
			Assert.Contains("frmHeader.action='startDeer.aspx'", b.Html);
			Assert.Contains("href=\"search.aspx\"", b.Html);
		}

		[Fact]
		public void MooseShowsTheHeaderWithMooseActive()
		{
			var b = new Browser().Get("Moose.aspx");
			Assert.Contains("<div id='MooseTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_left.gif'", b.Html);
			Assert.Contains("<div id='HomeTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_left.gif'", b.Html);
		}

		[Fact]
		public void DeerSettingsStartAsTheSessionsDefaultsAndAreStored()
		{
			// A fresh session shows RadioButton1, 3 and 5 checked.
			var b = new Browser().Get("startDeer.aspx");
			Assert.True(b.Checked("RadioButton1") && b.Checked("RadioButton3") && b.Checked("RadioButton5"));
			Assert.Contains("<div id='HomeTabLeft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_left.gif'", b.Html);

			// DE and KJ are radio group names, so this changes two groups and leaves
			// RadioButton3's group unchanged; the reload then shows all three.
			b.Post("Button1", "TextBox1", "North slope", "DE", "RadioButton2", "KJ", "RadioButton6");
			Assert.Equal(302, b.Status);
			Assert.EndsWith("DeerForm.aspx", b.Location);

			b.Get("startDeer.aspx");
			Assert.Equal("North slope", b.Value("TextBox1"));
			Assert.True(b.Checked("RadioButton2") && b.Checked("RadioButton3") && b.Checked("RadioButton6"));
		}
	}
}
