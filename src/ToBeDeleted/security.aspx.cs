namespace elnevo.ToBeDeleted
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for security.
	/// </summary>
	public class security : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button changePass;
		protected System.Web.UI.HtmlControls.HtmlForm Password;

		private string connectSecurity = "server=(local);database=weblogin;trusted_connection=true; uid=websearch; pwd=PLACEHOLDER_PASSWORD";
		private string connectUpdater = "server=(local);database=weblogin;trusted_connection=true; uid=webmodify; pwd=PLACEHOLDER_PASSWORD";

		protected System.Data.SqlClient.SqlConnection sqlConnection1;
		protected System.Data.SqlClient.SqlCommand sqlCommand1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The session must already hold a SessionData under "DataSet", or the cast result is
			// null and the next line throws.
			SessionData curStatus = (SessionData)Session["DataSet"];

			// Redirect the user if they are not logged into the system.
			// also, don't show the user manager to those without permissions
			if (curStatus.getlogMode() <=0)
				this.Page.Response.Redirect("search.aspx", false);
			else
				Label4.Text = "Hello, "+generic.decrypt(curStatus.getlogName());
			
			// Redirect(..., false) does not end the request, so this block still runs after the
			// logged-out redirect above.
			if (!this.Page.IsPostBack)
			{
				// enable plant manager for only curators
				if (curStatus.getlogMode()>1)
					this.Button4.Enabled = true;
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		
		{ 
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlCommand1 = new System.Data.SqlClient.SqlCommand();
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.TextBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
			this.changePass.Click += new System.EventHandler(this.changePass_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label5;

		// when logout is clicked
		private void Button1_Click(object sender, System.EventArgs e)
		{
			SessionData curStatus = (SessionData)Session["DataSet"];
			// Only the level is cleared; the name and other session fields remain, and pages
			// checking getlogMode() <= 0 treat the user as logged out.
			curStatus.setlogMode(0);
			this.Page.Response.Redirect("search.aspx", false);
		}

		protected void changePass_Click(object sender, System.EventArgs e)
		{
			dealWithPassword();
		}

		private void dealWithPassword()
		{
			SessionData curStatus = (SessionData)Session["DataSet"];

			// users that are not logged in are being redirected, so
			// there is no password to change for them
			if (curStatus.getlogMode() <= 0)
				return;

			string changePassMessage = this.TextBox2.Text;

			// With an empty TextBox1, nothing is changed and no message is shown, so a partly
			// filled form does nothing here.
			if (this.TextBox2.Text.Equals(this.TextBox1.Text) && !this.TextBox1.Text.Equals(""))
			{
				System.Data.SqlClient.SqlParameter newParam0 = new System.Data.SqlClient.SqlParameter();
				newParam0.ParameterName = "@user";
				newParam0.SqlDbType = System.Data.SqlDbType.NVarChar;
				// Page_Load decrypts this value for display, so it is compared with userID here in
				// its stored form without decrypting.
				newParam0.Value = curStatus.getlogName();
						
				System.Data.SqlClient.SqlParameter newParam1 = new System.Data.SqlClient.SqlParameter();
				newParam1.ParameterName = "@pass";
				newParam1.SqlDbType = System.Data.SqlDbType.NVarChar;
				// TextBox3 holds the old password; it is encrypted the same way as the stored one,
				// so the two can be compared in SQL.
				newParam1.Value = generic.encrypt(this.TextBox3.Text);
			
				SqlConnection workCon = new SqlConnection(this.connectUpdater);
				try
				{
					workCon.Open();
					
					// The count is of rows where the user id matches and the stored password
					// equals the encrypted old one, so 0 means no match.
					SqlCommand upSQLCmd = new SqlCommand("SELECT count(A.userlevel) FROM users AS A, users AS B WHERE A.userID = @user AND @pass = B.password AND A.userID = B.userID", workCon);
	
					upSQLCmd.Parameters.Add(newParam0);
					upSQLCmd.Parameters.Add(newParam1);

					// This query should return 1 if they are use user, but maybe who knows...
					// regardless, you can't have user level < 0, so we are okay for now.
					int userLevelSelector = Convert.ToInt32(upSQLCmd.ExecuteScalar());
				
					// Verify that the user knows their old password, if they do, we change it
					// it should return 1 for a valid user.
					if (userLevelSelector==0)
					{
						this.TextBox1.Text="";
						this.TextBox2.Text="";
						this.TextBox3.Text="";
						this.Label5.Text = "Change Password Failure: Old password is not valid";
					}
					else
					{
						// update the user's password
						System.Data.SqlClient.SqlParameter newParam2 = new System.Data.SqlClient.SqlParameter();
						newParam2.ParameterName = "@user2";
						newParam2.SqlDbType = System.Data.SqlDbType.NVarChar;
						newParam2.Value = curStatus.getlogName();		

						System.Data.SqlClient.SqlParameter newParam3 = new System.Data.SqlClient.SqlParameter();
						newParam3.ParameterName = "@level";
						newParam3.SqlDbType = System.Data.SqlDbType.Int;
						// The stored level is overwritten with the level held in the session, not
						// kept from the row.
						newParam3.Value = curStatus.getlogMode();

						System.Data.SqlClient.SqlParameter newParam4 = new System.Data.SqlClient.SqlParameter();
						newParam4.ParameterName = "@newpass";
						newParam4.SqlDbType = System.Data.SqlDbType.NVarChar;
						// This uses the TextBox2 value captured before any field is cleared.
						newParam4.Value = generic.encrypt(changePassMessage);
      
						
						SqlCommand upSQLCmd2 = new SqlCommand("UPDATE users \n"+"SET password = @newpass, userlevel = @level WHERE userid = @user2", workCon);
						upSQLCmd2.Parameters.Add(newParam4);
						upSQLCmd2.Parameters.Add(newParam3);
						upSQLCmd2.Parameters.Add(newParam2);
						upSQLCmd2.ExecuteNonQuery();
						this.Label5.Text = "Password Changed Sucessfully";
						this.TextBox1.Text="";
						this.TextBox2.Text="";
						this.TextBox3.Text="";
					}
				}
				finally 
				{
					// Runs even when a query throws, so the connection is closed on every path.
					workCon.Close();
				}
			}
			else
			{
				if (!this.TextBox1.Text.Equals(""))
					this.Label5.Text = "'New Password' and 'Verify New Password', do not match";
			}
		}

		/// <summary>
		/// Both this event and the change button call the same routine.
		/// </summary>
		protected void TextBox1_TextChanged(object sender, System.EventArgs e)
		{
			dealWithPassword();
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			this.Page.Response.Redirect("usermanager.aspx", false);
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			this.Page.Response.Redirect("PlantManager.aspx", false);
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			this.Page.Response.Redirect("StandManager.aspx", false);
		}
	}
}
