/*
 * Manages rows of the users table: it lists accounts, adds new ones, changes an account's level
 * and deletes accounts. Page_Load turns away sessions whose logMode is zero or less, then rebinds
 * the grid on every request through loadNames. The grid is filled only when the session user's
 * userlevel is above zero. User IDs are stored through generic.encrypt, so lookups encrypt the
 * typed ID and the listing decrypts it. Grid commands switch the page into an edit or delete mode
 * by enabling buttons. Button5 or Button8 then runs the SQL and calls Button7_Click to return to
 * add mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace elnevo
{
	public class usermanager : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			SessionData sdata = (SessionData)Session["DataSet"];
			// Passing true ends the response, so neither loadNames nor any click handler runs for
			// such a session.
			if(sdata.getlogMode() <= 0) Page.Response.Redirect("search.aspx", true);
			// This runs before click handlers, so every handler that changes the table calls
			// loadNames again to show the result.
			loadNames();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button6.Click += new System.EventHandler(this.Button6_Click);
			this.Button5.Click += new System.EventHandler(this.Button5_Click);
			this.Button7.Click += new System.EventHandler(this.Button7_Click);
			this.Button8.Click += new System.EventHandler(this.Button8_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void Button1_Click(object sender, System.EventArgs e)
		{
			SessionData sdata = (SessionData)Session["DataSet"];
			// With logMode at 0, any later load of this page redirects to search.aspx.
			sdata.setlogMode(0);
			Page.Response.Redirect("search.aspx", false);
		}

		private void loadNames()
		{
			SessionData sdata = (SessionData)Session["DataSet"];

			SqlConnection myConnection;

			myConnection = new SqlConnection(connectSecurity);
			try
			{
				myConnection.Open();

				// logName is sent unchanged, so it must already hold the encrypted ID as stored.
				// The edit and delete checks decrypt it to compare against the plain IDs in the
				// grid.
				SqlParameter p1 = new SqlParameter("@userid", sdata.getlogName());
				
					// get the userlevel
				SqlCommand superUserCheck = new SqlCommand("SELECT A.userlevel FROM " +
					"users AS A WHERE @userid = A.userID", myConnection);
				superUserCheck.Parameters.Add(p1);

				int sup = 0;
				// If no row matches, ExecuteScalar returns null and Convert.ToInt32 gives 0, so
				// the grid is not bound.
				sup = Convert.ToInt32(superUserCheck.ExecuteScalar());
				if(sup > 0) // verify authenticity
				{
					sdata.changePassMessage = "Password Changed Sucessfully";

					SqlCommand myCommand = new SqlCommand("SELECT userID, userlevel FROM users", myConnection);
					SqlDataReader myReader = myCommand.ExecuteReader();
					
					DataRow dr;
					DataTable dt = new DataTable();

					dt.Columns.Add(new DataColumn("User_ID", typeof(string)));
					dt.Columns.Add(new DataColumn("User_Level", typeof(string)));

					// DeleteItem and EditItem read the ID from cell 2 and the level from cell 3 of
					// a grid row, so the grid's columns must keep those positions for these
					// values.
					while(myReader.Read())
					{
						dr = dt.NewRow();
						dr[0] = generic.decrypt(myReader.GetString(0));
						dr[1] = myReader.GetInt32(1).ToString();
						dt.Rows.Add(dr);
					}

					DataView dv = new DataView(dt);
					userlist.DataSource = dv;
					userlist.DataBind();
				}
			}
			finally
			{
				// The connection is closed even when a query throws, and the exception still
				// propagates.
				myConnection.Close();
			}
		}

		private void Button6_Click(object sender, System.EventArgs e)
		{
			// Validate runs the page validators, such as RequiredFieldValidator1, because a
			// handler can run without them having been checked.
			Validate();
			if (IsValid)
			{
				SqlConnection myConnection;

				myConnection = new SqlConnection(connectSecurity);
				try
				{
					SqlParameter p1 = new SqlParameter("@userid", generic.encrypt((TextBox1.Text)));

					myConnection.Open();
					SqlCommand userCheck = new SqlCommand("SELECT COUNT(*) FROM users " +
						"WHERE userID = @userid", myConnection);
					userCheck.Parameters.Add(p1);
					
					int use = System.Convert.ToInt32(userCheck.ExecuteScalar());
					if(use <= 0)
					{
						// At most 19 characters pass this check; a 20-character ID gets the "too
						// long" message.
						if(TextBox1.Text.Length < 20) // protect against users with a big name
						{
							SqlParameter p3 = new SqlParameter("@userid2", generic.encrypt(TextBox1.Text));
							// A new account always gets the encrypted password "login" and the
							// level from DropDownList1's selected value.
							SqlParameter p4 = new SqlParameter("@pass", generic.encrypt("login"));
							SqlParameter p5 = new SqlParameter("@level", DropDownList1.SelectedValue);

							SqlCommand Insert = new SqlCommand("INSERT INTO users " +
								"(userID, password, userlevel) VALUES (@userid2,@pass,@level)", myConnection);
							Insert.Parameters.Add(p3);
							Insert.Parameters.Add(p4);
							Insert.Parameters.Add(p5);
							Insert.ExecuteNonQuery();
							Label1.Text = TextBox1.Text + " has been added with password 'login'";
						}
						else Label1.Text = "User ID is too long";
					}
					else Label1.Text = "User ID already exists";

				}
				finally
				{
					// Whether the insert ran, was refused or threw, the form is reset and the grid
					// reloaded.
					myConnection.Close();
					TextBox1.Text = "";
					DropDownList1.SelectedIndex = 0;
					loadNames();
				}

			}
		}

		protected void selectOption(object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label1.Text = "";
			// Any other command name only clears the label.
			if (e.CommandName.Equals("Delete")) DeleteItem(e);
			if (e.CommandName.Equals("Edit")) EditItem(e);
		}

		private void DeleteItem(DataGridCommandEventArgs e)
		{
			SessionData sdata = (SessionData)Session["DataSet"];
			// The logged-in user's stored ID is decrypted here so it can be compared with the
			// plain ID shown in the grid; rows for "admin" and for this user are refused.
			if( !e.Item.Cells[2].Text.Equals("admin") && !e.Item.Cells[2].Text.Equals(generic.decrypt(sdata.getlogName()))) 
			{
				// Deleting takes two steps. The plain ID is kept in SessionData across the
				// postback, and only Cancel (Button7) and Confirm (Button8) stay enabled.
				sdata.setUserToDelete(e.Item.Cells[2].Text);
				Button5.Enabled = false;
				Button6.Enabled = false;
				Button7.Enabled = true;
				Button8.Enabled = true;
				TextBox1.Text = "";
				Label1.Text = "press the 'Confirm Delete' button to delete " + sdata.getUserToDelete() + "'s account, or 'Cancel'";
			}
			else Label1.Text = "unable to delete 'admin' or 'logged in' account";
		}

		private void EditItem(DataGridCommandEventArgs e)
		{
			SessionData sdata = (SessionData)Session["DataSet"];
			if( !e.Item.Cells[2].Text.Equals("admin") && !e.Item.Cells[2].Text.Equals(generic.decrypt(sdata.getlogName()))) 
			{
				Button6.Enabled = false;
				Button5.Enabled = true;
				Button7.Enabled = true;  
				Button8.Enabled = false;
				TextBox1.Text = (e.Item.Cells[2].Text);
				// Levels map to dropdown indexes one lower, so level 3 selects index 2. A
				// non-numeric cell makes Convert.ToInt16 throw.
				DropDownList1.SelectedIndex =  System.Convert.ToInt16(e.Item.Cells[3].Text) - 1;
				// The ID is locked because Button5_Click uses this text to find the row to update.
				TextBox1.ReadOnly = true;
				Label1.Text = "After making change to 'Access Level' press 'Submit Change'";
			}
			else Label1.Text = "unable to change 'admin' or 'logged in' account";

		}

		/// <summary>
		/// Returns the page to add mode. Button5_Click and Button8_Click call it after their work,
		/// so it must keep clearing the pending delete.
		/// </summary>
		private void Button7_Click(object sender, System.EventArgs e)
		{
			SessionData sdata = (SessionData)Session["DataSet"];
			TextBox1.Text = "";
			DropDownList1.SelectedIndex = 0;
			Button6.Enabled = true;
			Button5.Enabled = false;
			Button7.Enabled = false;
			Button8.Enabled = false;
			sdata.setUserToDelete("");
			sdata.changePassMessage = "";
		}

		private void Button8_Click(object sender, System.EventArgs e)
		{
			TextBox1.ReadOnly = false;
			SessionData sdata = (SessionData)Session["DataSet"];
			string command = "";
			SqlConnection myConnection;

			myConnection = new SqlConnection(connectSecurity);
			try
			{
				// The pending ID is kept in plain form and encrypted here to match the stored
				// userID.
				SqlParameter p1 = new SqlParameter("@userid", generic.encrypt(sdata.getUserToDelete()));
				command = "DELETE FROM users WHERE userID = @userid";

				myConnection.Open();
				SqlCommand delete = new SqlCommand(command, myConnection);
				delete.Parameters.Add(p1);
				delete.ExecuteNonQuery();
				Label1.Text = "'" + sdata.getUserToDelete() + "' has been removed";

			}
			finally
			{
				myConnection.Close();
				sdata.setUserToDelete("");
				// Whatever the outcome, the pending delete is cleared, the buttons are reset and
				// the grid is reloaded.
				Button7_Click(sender, e);
				loadNames();
			}
		}

		private void Button5_Click(object sender, System.EventArgs e)
		{
			string myString = DropDownList1.SelectedValue;
			SqlConnection myConnection;

			myConnection = new SqlConnection(connectSecurity);
			myConnection = new SqlConnection(connectSecurity);
			try
			{
				myConnection.Open();
				SqlParameter p1 = new SqlParameter("@userid", generic.encrypt(TextBox1.Text));
				// The current password is read and written back unchanged, so in effect the UPDATE
				// only changes userlevel.
				SqlCommand pass = new SqlCommand("SELECT password FROM users WHERE userID = @userid", myConnection);
				pass.Parameters.Add(p1);
				SqlParameter p2 = new SqlParameter("@pass", System.Convert.ToString(pass.ExecuteScalar()));
				
				SqlParameter p3 = new SqlParameter("@userid2", generic.encrypt(TextBox1.Text));
				SqlParameter p4 = new SqlParameter("@level", myString);
				SqlCommand myCommand = new SqlCommand("UPDATE users " + "\n" +
					"SET password = @pass, userlevel = @level" + 
					" WHERE userid = @userid2", myConnection);
				myCommand.Parameters.Add(p3);
				myCommand.Parameters.Add(p2);
				myCommand.Parameters.Add(p4);
				myCommand.ExecuteNonQuery();
			}
			catch (System.Exception ex)
			{
				Label1.Text = ex.ToString();
			}
			finally
			{
				myConnection.Close();
				// Button7_Click resets the buttons and loadNames reloads the grid. The ID box is
				// then unlocked after EditItem locked it.
				Button7_Click(sender, e);
				loadNames();
				TextBox1.ReadOnly = false;
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Page.Response.Redirect("PlantManager.aspx", false);
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			Page.Response.Redirect("StandManager.aspx", false);
		}

		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Data.SqlClient.SqlConnection sqlConnection1;
		protected System.Data.SqlClient.SqlCommand sqlCommand1;
		protected System.Web.UI.WebControls.DataGrid userlist;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button5;
		protected System.Web.UI.WebControls.Button Button6;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Button7;
		protected System.Data.DataTable myReader;
		protected System.Web.UI.WebControls.Button Button8;
		/// <summary>
		/// Each data handler opens its own SqlConnection from this string and closes it in its
		/// finally block.
		/// </summary>
		private string connectSecurity = "server=(local);database=weblogin;" +
			"trusted_connection=true; uid=websearch; pwd=<password>";
	}
}
