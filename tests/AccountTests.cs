/*
 * Drives the account page and the user manager through Browser sessions that sign in with the
 * search page's login form. The tests cover the greeting, password changes, sign-out redirects,
 * and adding, editing and deleting users. Every test class shares one running site and one
 * database through the "site" collection, so each test that changes accounts works on a user name
 * of its own. A successful sign-in answers 302 and a refused one answers 200, and the tests use
 * this to check which passwords the stored accounts accept.
 */
using Xunit;

namespace elnevo.Tests
{
	// The account page (security.aspx) and the user manager
	[Collection("site")]
	public class AccountTests
	{
		/// <summary>
		/// Presses Button7 with the user name in sessionstate and the password in the field named
		/// AprilAlaska54SpringRain2; the returned Browser keeps its cookie, so later Gets run in
		/// that session.
		/// </summary>
		public static Browser SignIn(string user, string password) =>
			new Browser().Get("search.aspx").Post("Button7", "sessionstate", user, "AprilAlaska54SpringRain2", password);

		private static Browser Users() => SignIn("admin", "login").Get("usermanager.aspx");

		/// <summary>
		/// New accounts start with the password login, which AddAUserAndTheRefusedIds checks.
		/// </summary>
		private static Browser AddUser(string user) => Users().Post("Button6", "TextBox1", user);

		[Fact]
		public void TheGreetingShowsTheSignedInName()
		{
			// Button4 is enabled for admin, who is level 3 in the grid, but disabled for a new
			// level-1 user such as carol.
			var b = SignIn("admin", "login").Get("security.aspx");
			Assert.Contains("Hello, admin", b.Html);
			Assert.False(b.Disabled("Button4"));
		}

		[Fact]
		public void APasswordChangeAndItsRefusals()
		{
			AddUser("carol");
			var b = SignIn("carol", "login").Get("security.aspx");
			Assert.True(b.Disabled("Button4"));
			// The order matters: the mismatch and the wrong old password must each leave the
			// password unchanged, so the last post still gives login as the old password.
			b.Post("changePass", "TextBox3", "login", "TextBox1", "new1", "TextBox2", "new2");
			Assert.Contains("'New Password' and 'Verify New Password', do not match", b.Html);
			b.Post("changePass", "TextBox3", "wrong", "TextBox1", "new1", "TextBox2", "new1");
			Assert.Contains("Change Password Failure: Old password is not valid", b.Html);
			b.Post("changePass", "TextBox3", "login", "TextBox1", "new1", "TextBox2", "new1");
			Assert.Contains("Password Changed Sucessfully", b.Html);
			// Only the new password signs in after the change.
			Assert.Equal(302, SignIn("carol", "new1").Status);
			Assert.Equal(200, SignIn("carol", "login").Status);
		}

		[Fact]
		public void PagesOpenedWithoutSigningInGoToTheSearchAndLogOutSignsOut()
		{
			Assert.EndsWith("search.aspx", new Browser().Get("security.aspx").Location);
			Assert.EndsWith("search.aspx", new Browser().Get("usermanager.aspx").Location);
			// Button1 signs out on either page, so the same Browser is redirected again
			// afterwards.
			var b = SignIn("admin", "login").Get("security.aspx").Post("Button1");
			Assert.EndsWith("search.aspx", b.Location);
			Assert.Equal(302, b.Get("security.aspx").Status);
			b = SignIn("admin", "login").Get("usermanager.aspx").Post("Button1");
			Assert.Equal(302, b.Get("usermanager.aspx").Status);
		}

		[Fact]
		public void AddAUserAndTheRefusedIds()
		{
			var b = AddUser("erin");
			Assert.Contains("erin has been added with password 'login'", b.Html);
			// The second cell holds the level: 3 for admin and 1 for a new user.
			Assert.Contains("<td>admin</td><td>3</td>", b.Html);
			Assert.Contains("<td>erin</td><td>1</td>", b.Html);
			Assert.Equal(302, SignIn("erin", "login").Status);
			b.Post("Button6", "TextBox1", "erin");
			Assert.Contains("User ID already exists", b.Html);
			// A twenty-character id is refused and must not appear anywhere in the returned page,
			// not even echoed back in TextBox1.
			b.Post("Button6", "TextBox1", "abcdefghijklmnopqrst");
			Assert.Contains("User ID is too long", b.Html);
			Assert.DoesNotContain("abcdefghijklmnopqrst", b.Html);
		}

		[Fact]
		public void ChangeAUsersLevel()
		{
			var b = AddUser("frank");
			b.Post(b.Link("frank", "Edit"));
			Assert.Equal("frank", b.Value("TextBox1"));
			Assert.Equal("1", b.Selected("DropDownList1"));
			Assert.DoesNotContain("color:Red", b.Html); // no validator message
			// Button5 saves the new level, and Button6 must be enabled once the edit is saved.
			b.Post("Button5", "DropDownList1", "2");
			Assert.Contains("<td>frank</td><td>2</td>", b.Html);
			Assert.False(b.Disabled("Button6"));
		}

		[Fact]
		public void DeleteWithConfirmAndCancel()
		{
			var b = AddUser("gina");
			b.Post(b.Link("gina", "Delete"));
			Assert.Contains("press the 'Confirm Delete' button to delete gina's account", b.Html);
			// Button7 cancels the delete and Button8 confirms it; the removed account's sign-in
			// then answers 200.
			b.Post("Button7");
			Assert.Contains("<td>gina</td>", b.Html);
			b.Post(b.Link("gina", "Delete")).Post("Button8");
			Assert.Contains("'gina' has been removed", b.Html);
			Assert.DoesNotContain("<td>gina</td>", b.Html);
			Assert.Equal(200, SignIn("gina", "login").Status);
		}

		[Fact]
		public void AdminAndTheSignedInAccountCantBeEditedOrDeleted()
		{
			var b = AddUser("hank");
			b.Post(b.Link("admin", "Edit"));
			Assert.Contains("unable to change 'admin' or 'logged in' account", b.Html);
			b.Post(b.Link("admin", "Delete"));
			Assert.Contains("unable to delete 'admin' or 'logged in' account", b.Html);
			// hank is raised to level 3 and then signs in as itself, to check that the signed-in
			// account can't delete itself.
			b.Post(b.Link("hank", "Edit")).Post("Button5", "DropDownList1", "3");
			b = SignIn("hank", "login").Get("usermanager.aspx");
			b.Post(b.Link("hank", "Delete"));
			Assert.Contains("unable to delete 'admin' or 'logged in' account", b.Html);
		}
	}
}
