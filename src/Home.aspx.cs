/*
 * Code-behind for the home page. It fills three placeholder controls with the shared frame, asking
 * Header for the top block with the Home tab active and for the left and right strings. Page_Load
 * does this work when the Load event fires.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace elnevo
{
	/// <summary>
	/// Summary description for Home.
	/// </summary>
	public class Home : System.Web.UI.Page
	{
		protected Header m_oHeader;
		protected System.Web.UI.HtmlControls.HtmlGenericControl m_oTop = new HtmlGenericControl();
		protected System.Web.UI.HtmlControls.HtmlGenericControl m_oLeft = new HtmlGenericControl();
		protected System.Web.UI.HtmlControls.HtmlGenericControl m_oRight = new HtmlGenericControl();



		protected System.Web.UI.HtmlControls.HtmlGenericControl Maindiv;



		/// <summary>
		/// Assigns InnerHtml, which writes the strings as markup without encoding. A fresh Header
		/// is created on each request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			m_oHeader = new Header();
			((System.Web.UI.HtmlControls.HtmlContainerControl)m_oTop).InnerHtml= m_oHeader.GetTopHtml("Home");
            ((System.Web.UI.HtmlControls.HtmlContainerControl)m_oLeft).InnerHtml = m_oHeader.GetLeftHtml();
            ((System.Web.UI.HtmlControls.HtmlContainerControl)m_oRight).InnerHtml = m_oHeader.GetRightHtml();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			
			// Hooks Page_Load to Load before base.OnInit runs, so the handler is in place before
			// the Load event fires.
			InitializeComponent();
			
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
