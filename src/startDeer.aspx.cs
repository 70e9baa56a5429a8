/*
 * Shows a form for a title and three yes/no settings kept in the session's SessionData, then sends
 * the user on to DeerForm.aspx. On the first request Page_Load copies the stored values into the
 * text box and three pairs of radio buttons. On postbacks it leaves the controls alone, and
 * Button1_Click writes them back to the same SessionData object. The header panes come from Header
 * on every request.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace elnevo
{
	public class startDeer : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The header panes are rebuilt on every request, postbacks included, before any
			// session value is read.
			m_oHeader = new Header();
			m_oTop.InnerHtml = m_oHeader.GetTopHtml("Deer");
			m_oLeft.InnerHtml = m_oHeader.GetLeftHtml();
			m_oRight.InnerHtml = m_oHeader.GetRightHtml();

			// A SessionData object must already be stored under "DataSet". If it is missing, the
			// cast yields null and the first getter call below throws.
			SessionData sdata = (SessionData) Session["DataSet"];

			// Filling only on the first load keeps a postback from overwriting the user's choices
			// before Button1_Click reads them.
			if(!IsPostBack)
			{
				TextBox1.Text = sdata.getTitle();
				// Each flag sets one pair of radio buttons so that exactly one is checked. For
				// example, getIsDE false checks RadioButton2 and clears RadioButton1.
				if(sdata.getIsDE() == false)
				{   
					RadioButton1.Checked = false;
					RadioButton2.Checked = true;
				}
				else
				{
					RadioButton1.Checked = true;
					RadioButton2.Checked = false;
				}
				if(sdata.getIsCP() == false)
				{
					RadioButton3.Checked = false;
					RadioButton4.Checked = true;
				}
				else
				{
					RadioButton3.Checked = true;
					RadioButton4.Checked = false;
				}
				if(sdata.getIsKJ() == false)
				{
					RadioButton5.Checked = false;
					RadioButton6.Checked = true;
				}
				else
				{
					RadioButton5.Checked = true;
					RadioButton6.Checked = false;
				}
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit( EventArgs e )
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit( e );
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		protected System.Web.UI.HtmlControls.HtmlGenericControl m_oTop = new HtmlGenericControl();
		protected System.Web.UI.HtmlControls.HtmlGenericControl m_oLeft = new HtmlGenericControl();
		protected System.Web.UI.HtmlControls.HtmlGenericControl m_oRight = new HtmlGenericControl();

		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RadioButton RadioButton3;
		protected System.Web.UI.WebControls.RadioButton RadioButton5;
		protected System.Web.UI.WebControls.RadioButton RadioButton6;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.RadioButton RadioButton4;
		protected Header m_oHeader;

		private void Button1_Click(object sender, System.EventArgs e)
		{
			SessionData sdata = (SessionData) Session["DataSet"];
			sdata.setT(TextBox1.Text);
			// Only the first button of each pair (1, 3, 5) is read, so a pair's second button
			// counts as false.
			sdata.setIsDE(RadioButton1.Checked);
			sdata.setIsCP(RadioButton3.Checked);
			sdata.setIsKJ(RadioButton5.Checked);

			// Passing false skips ending the response here; the redirect is still sent once the
			// handler returns.
			Page.Response.Redirect("DeerForm.aspx", false);
		}
	}
}
