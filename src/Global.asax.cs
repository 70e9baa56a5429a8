using System;
using System.Web;

namespace elnevo
{
	/// <summary>
	/// The application: every new session gets its own SessionData.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		// each page casts Session["DataSet"] to SessionData and uses it
		protected void Session_Start(Object sender, EventArgs e)
		{
			Session["DataSet"] = new SessionData();
		}
	}
}
