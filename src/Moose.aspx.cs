/*
 * Fills the page's top, left and right regions with HTML produced by a new Header on each load,
 * passing "Moose" for the top part.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace elnevo
{
		public class Moose : System.Web.UI.Page
		{
			/// <summary>
			/// Created here, so Page_Load always has an instance to write to.
			/// </summary>
			protected System.Web.UI.HtmlControls.HtmlGenericControl m_oTop = new HtmlGenericControl();
			protected System.Web.UI.HtmlControls.HtmlGenericControl m_oLeft = new HtmlGenericControl();
			protected System.Web.UI.HtmlControls.HtmlGenericControl m_oRight = new HtmlGenericControl();
			
			protected Header m_oHeader;
			protected HtmlGenericControl Maindiv;

			private void Page_Load(object sender, System.EventArgs e)
			{ 
					m_oHeader = new Header();
					m_oTop.InnerHtml = m_oHeader.GetTopHtml("Moose");
					m_oLeft.InnerHtml = m_oHeader.GetLeftHtml();
					m_oRight.InnerHtml = m_oHeader.GetRightHtml();
			}
	
			protected override void OnInit(EventArgs e)
			{	
				// Attaches Page_Load to Load; without this Page_Load would never run.
				InitializeComponent();
				base.OnInit(e);
			}
			
			private void InitializeComponent()
			{    
				this.Load += new System.EventHandler(this.Page_Load);
			}
		}
}
