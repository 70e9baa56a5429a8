/*
 * Builds the site's page frame as raw HTML strings: a banner and tab strip at the top, and a left
 * and right border that wrap the page body. GetTopHtml writes the banner and a caption bar, then
 * picks one of three private tab builders by a page key, so the matching tab is drawn with the
 * active images. GetLeftHtml opens a nested table whose centre cell holds the body. GetRightHtml
 * closes those same tags in reverse and adds the empty form frmHeader that every tab's click
 * handler submits through. The class keeps no state, so the caller decides the order: top, left,
 * body, right.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace elnevo
{
	/// <summary>
	/// Summary description for Header.
	/// </summary>
	public class Header
	{
		
		/// <summary>
		/// Nothing to set up: the class has no fields, so one instance can serve any number of
		/// calls in any order.
		/// </summary>
		public Header()
		{
		}

		/// <summary>
		/// Returns the banner, the caption bar and the tab row for runpage. The key is matched by
		/// exact, case-sensitive comparison, and only 'Home', 'Deer' and 'Moose' select a builder.
		/// Any other value, including null or 'home', adds no tab row and returns just the banner
		/// and an empty tab table.
		/// </summary>
		public string GetTopHtml(string runpage)
		{

            string page = runpage;

            // Built by repeated concatenation. No piece below carries a newline, so the whole
            // header comes out as one line of HTML.
            string strHtml = "";

            // Outer table, centred at 93% of the page width; it holds the banner row and then the
            // caption row.
            strHtml += "<table cellSpacing='0' cellPadding='0' width='93%' align='center' border='0'>";
            strHtml += "<tr>";
            strHtml += "<td valign='top' colSpan='12' height='12'>";
            // Banner table with the slice image as its background, so the slice tiles behind the
            // two fixed images across whatever width the 93% table gives.
            strHtml += "<table height='15' cellSpacing='0' cellPadding='5' width='100%' background='images/Menu_Tabs/header_slice.jpg'";
            strHtml += "border='0'>";
            strHtml += "<tr>";
            // Two fixed images 61 pixels high, 469 and 281 pixels wide (750 together), one in each
            // cell of the banner row.
            strHtml += "<td valign='top' width='100%' height='30'><IMG height='61' src='images/Menu_Tabs/header_left.jpg' width='469'></td>";
            strHtml += "<td valign='top' width='100%' height='30'><IMG height='61' src='images/Menu_Tabs/header_right.jpg' width='281'></td>";
            strHtml += "</tr>";
            strHtml += "</table>";
            strHtml += "</td>";
            strHtml += "</tr>";
            // Second row of the outer table: a caption bar over the tiled nav bar image, in small
            // Verdana type.
            strHtml += "<tr>";
            strHtml += "<td valign='top' colSpan='12' height='12'>";
            strHtml += "<table cellSpacing='5' cellPadding='5' width='100%' ";
            strHtml += "border='0'>";
            strHtml += "<tr>";
            // The caption is split over two pieces, 'Habitat ' and ' Simulation System', so the
            // source has two spaces; HTML collapses them to one when rendered.
            strHtml += "<td valign='top' background='images/Menu_Tabs/nav_bar_slice.gif' height='15'><font face='Verdana, Arial, Helvetica, sans-serif' size='1'>Habitat ";
            strHtml += " Simulation System</font></td>";
            strHtml += "</tr>";
            strHtml += "</table>";
            strHtml += "</td>";
            strHtml += "</tr>";
            strHtml += "</table>";
       
				strHtml += "</td>";
				strHtml += "</tr>";
				strHtml += "</table>";

            // Second centred table of the same 93% width, holding only the tab row. Each tab
            // builder returns a whole <tr> for it.
            strHtml += "<table cellSpacing='0' cellPadding='0' width='93%' align='center' border='0'>";
   
			switch(page)
			{
				// Each case adds one complete row in which only the named tab uses the active
				// images.
				case "Home":
					strHtml += HomeTab();	
					break;
				case "Deer":
                    strHtml += DeerTab();
					break;
				case "Moose":
					strHtml += MooseTab();
					break;
			}
					
			// Closes the tab table whether or not a row was added, so an unmatched key still
			// yields an empty, closed table.
			strHtml += "</table>";
			// Opens a third table of the same width that this method does not close, so markup
			// written after the top block lands inside it.
			strHtml += "<table cellSpacing='0' cellPadding='0' width='93%' align='center' border='0'>";

            return strHtml;

		}
		/// <summary>
		/// Opens the frame around the page body and stops inside the content cell. Six elements are
		/// left open (table, row, cell, inner table, row, content cell), and GetRightHtml closes
		/// the same six in reverse order after adding the right border. The string is only well
		/// formed when the two are written in that order with the body between them.
		/// </summary>
		public string GetLeftHtml()
		{

			string strHtml = "";

			// Height 100% is set on the outer table, its cell and the inner table so that the
			// green side columns run the full height of the body.
			strHtml += "<table cellSpacing='0' cellPadding='0' height='100%' width='93%' align='center' border='0'>";
			strHtml += "\t<tr>";
			strHtml += "\t\t<td bgColor='#ffffff' colSpan='12' height='100%'>";
			strHtml += "\t\t\t<table cellSpacing='0' cellPadding='0' height='100%' width='100%' border='0'>";
			strHtml += "\t\t\t\t<TR>";
			// Left border: an empty cell 13 pixels wide in #9FDB9B. GetRightHtml draws the
			// matching cell on the other side.
			strHtml += "\t\t\t\t\t<td vAlign='top' width='13'  bgColor='#9FDB9B' height='100%'>";
			strHtml += "\t\t\t\t\t</td>";
			// Content cell spanning 11 columns, left open here. The page body goes between this
			// string and GetRightHtml's.
			strHtml += "\t\t\t\t\t<td vAlign='top' bgColor='#ffffff' colSpan='11' height='100%'>";

            return strHtml;
		}
		/// <summary>
		/// Closes what GetLeftHtml opened, so it belongs after that string and the body, never on
		/// its own.
		/// </summary>
		public string GetRightHtml()
		{

			string strHtml = "";

			// The first tag closes the content cell that GetLeftHtml left open.
			strHtml += "\t\t\t\t\t</td>";
			// Right border, with the same 13 pixel width and colour as the left one.
			strHtml += "\t\t\t\t\t<td vAlign='top' align='left' width='13' bgColor='#9FDB9B' height='100%'>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t</TR>";
			strHtml += "\t\t\t</table>";
			strHtml += "\t\t</td>";
			strHtml += "\t</tr>";
			// Last of the closing tags: the outer table opened first in GetLeftHtml.
			strHtml += "\t</table>";	

			// Empty form named frmHeader, placed outside the frame. Every tab's onclick sets this
			// form's action to a page and submits it, so the tabs navigate only if this string is
			// on the page too. With no inputs and no method set, the browser sends a plain GET to
			// the chosen page.
			strHtml += "\t<form name=frmHeader></form>";
            
            return strHtml;

		}

		/// <summary>
		/// Tab row with Home active. DeerTab and MooseTab emit the same three tabs, differing
		/// mainly in which tab uses the tab_active_* images for its left cap, slice background and
		/// right cap.
		/// </summary>
		private string HomeTab()
		{

			string strHtml = "";

			
			// Returns one <tr> with a single cell spanning 12 columns, meant for the tab table
			// opened in GetTopHtml.
			strHtml += "<tr>";
			strHtml += "\t\t<td valign='top' bgColor='#ffffff' colSpan='12' height='12'>";
			// Inner table: a spacer row, then one row of cells for the tab strip.
			strHtml += "\t\t\t<table cellSpacing='0' cellPadding='0' width='100%' border='0'>";
			strHtml += "\t\t\t\t<tr>";
			// Blank spacer above the tabs, 17 pixels high and spanning 13 columns.
			strHtml += "\t\t\t\t\t<td colSpan='13' height='17'>&nbsp;</td>";
			strHtml += "\t\t\t\t</tr>";
			// Tab strip, built left to right: an end cap and a left slice, then for each tab a
			// left cap, a slice holding the label and a right cap, then a closing end image.
			strHtml += "\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t<td width='13' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'><IMG height='32' src='images/Menu_Tabs/tab_end_left.gif' width='12'></div>";
			strHtml += "\t\t\t\t\t</td>";
			// Tiled left slice: an empty cell whose background image fills the space before the
			// first tab.
			strHtml += "\t\t\t\t\t<td width='100%' background='images/Menu_Tabs/left_side_slice.gif' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Home's left cap, slice and right cap use the active images here. Swapping these
			// three file names is all that marks a tab as current.
			strHtml += "\t\t\t\t\t\t<div id='HomeTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_left.gif' width='26' name='HomeTableft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td id='HomeTabslice' align='center' width='100%' background='images/Menu_Tabs/tab_active_slice.gif'";
			strHtml += "\t\t\t\t\t\theight='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			// Every label cell uses class inActiveTab, even for the current tab, so the active
			// look comes only from the images around it. The onclick value is unquoted, which
			// holds only while it contains no spaces; a space would end the attribute early.
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='HomeTab'  onclick=javascript:frmHeader.action='Home.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Home</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Home's active right cap, 10 pixels wide, closing the current tab.
			strHtml += "\t\t\t\t\t\t<div id='HomeTabRight' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_right.gif' width='10' name='HomeTabRight'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// The Deer tab's left cap and slice carry the ids HomeTabLeft and reporttabslice, and
			// its right cap TabRight. These ids are the same in all three builders, so they point
			// at Deer's cells whichever tab is active.
			strHtml += "\t\t\t\t\t\t<div id='HomeTabLeft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_left.gif' width='26' name='HomeTabLeft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td id='reporttabslice' width='100%' background='images/Menu_Tabs/tab_inactive_slice.gif' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			// Deer goes to startDeer.aspx, while Home and Moose go to Home.aspx and Moose.aspx.
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='DeerTab'  onclick=javascript:frmHeader.action='startDeer.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Deer</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Deer's right cap is inactive here, matching its inactive left cap and slice.
			strHtml += "\t\t\t\t\t\t<div id='TabRight' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_right.gif' width='10' name='TabRight'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Moose's slice cell below is given height 32, where the other slices use 17.
			strHtml += "\t\t\t\t\t\t<div id='MooseTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_left.gif' width='26' name='MooseTableft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td id='MooseTabslice' width='100%' background='images/Menu_Tabs/tab_inactive_slice.gif' height='32'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			// The Moose label cell follows the same onclick pattern, so it too depends on
			// frmHeader being on the page.
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='MooseTab' onclick=javascript:frmHeader.action='Moose.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Moose</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			strHtml += "\t\t\t\t\t\t<div id='MooseTabright' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_right.gif' width='10' name='MooseTabright'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Closing end image, with no size given, aligned right in the last cell.
			strHtml += "\t\t\t\t\t\t<div align='right'><IMG src='images/Menu_Tabs/tab_end.gif'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t</tr>";
			strHtml += "\t\t\t</table>";
			strHtml += "\t\t</td>";
			strHtml += "\t</tr>";

			return strHtml;

		}
		/// <summary>
		/// Tab row with Deer active. Apart from the image names, this is the same markup as
		/// HomeTab: Home's caps and slice switch to inactive and Deer's to active.
		/// </summary>
		private string DeerTab()
		{

			string strHtml = "";
			strHtml += "<tr>";
			strHtml += "\t\t<td valign='top' bgColor='#ffffff' colSpan='12' height='12'>";
			strHtml += "\t\t\t<table cellSpacing='0' cellPadding='0' width='100%' border='0'>";
			strHtml += "\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t<td colSpan='13' height='17'>&nbsp;</td>";
			strHtml += "\t\t\t\t</tr>";
			strHtml += "\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t<td width='13' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'><IMG height='32' src='images/Menu_Tabs/tab_end_left.gif' width='12'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' background='images/Menu_Tabs/left_side_slice.gif' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Home drawn inactive: left cap, slice background and right cap below all use
			// tab_inactive_* images.
			strHtml += "\t\t\t\t\t\t<div id='HomeTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_left.gif' width='26' name='HomeTableft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td id='HomeTabslice' align='center' width='100%' background='images/Menu_Tabs/tab_inactive_slice.gif'";
			strHtml += "\t\t\t\t\t\theight='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='HomeTab'  onclick=javascript:frmHeader.action='Home.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Home</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			strHtml += "\t\t\t\t\t\t<div id='HomeTabRight' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_right.gif' width='10' name='HomeTabRight'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Deer's left cap, slice and right cap (TabRight) use the active images.
			strHtml += "\t\t\t\t\t\t<div id='HomeTabLeft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_left.gif' width='26' name='HomeTabLeft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			// The active slice here is the background of the cell with id reporttabslice, which
			// holds the Deer label.
			strHtml += "\t\t\t\t\t<td id='reporttabslice' width='100%' background='images/Menu_Tabs/tab_active_slice.gif' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='DeerTab'  onclick=javascript:frmHeader.action='startDeer.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Deer</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Active right cap for Deer, under the id TabRight.
			strHtml += "\t\t\t\t\t\t<div id='TabRight' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_right.gif' width='10' name='TabRight'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Moose stays inactive in this row.
			strHtml += "\t\t\t\t\t\t<div id='MooseTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_left.gif' width='26' name='MooseTableft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td id='MooseTabslice' width='100%' background='images/Menu_Tabs/tab_inactive_slice.gif' height='32'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='MooseTab' onclick=javascript:frmHeader.action='Moose.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Moose</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			strHtml += "\t\t\t\t\t\t<div id='MooseTabright' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_right.gif' width='10' name='MooseTabright'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Same end image as in HomeTab.
			strHtml += "\t\t\t\t\t\t<div align='right'><IMG src='images/Menu_Tabs/tab_end.gif'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t</tr>";
			strHtml += "\t\t\t</table>";
			strHtml += "\t\t</td>";
			strHtml += "\t</tr>";
				
			
			return strHtml;

		}

		/// <summary>
		/// Tab row with Moose active. The Home and Deer tabs use inactive images, and Moose's caps
		/// and slice use active ones.
		/// </summary>
		private string MooseTab()
		{

			string strHtml = "";
			strHtml += "<tr>";
			strHtml += "\t\t<td valign='top' bgColor='#ffffff' colSpan='12' height='12'>";
			strHtml += "\t\t\t<table cellSpacing='0' cellPadding='0' width='100%' border='0'>";
			strHtml += "\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t<td colSpan='13' height='17'>&nbsp;</td>";
			strHtml += "\t\t\t\t</tr>";
			strHtml += "\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t<td width='13' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'><IMG height='32' src='images/Menu_Tabs/tab_end_left.gif' width='12'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' background='images/Menu_Tabs/left_side_slice.gif' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Home drawn inactive, as in DeerTab.
			strHtml += "\t\t\t\t\t\t<div id='HomeTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_left.gif' width='26' name='HomeTableft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td id='HomeTabslice' align='center' width='100%' background='images/Menu_Tabs/tab_inactive_slice.gif'";
			strHtml += "\t\t\t\t\t\theight='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='HomeTab'  onclick=javascript:frmHeader.action='Home.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Home</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			strHtml += "\t\t\t\t\t\t<div id='HomeTabRight' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_right.gif' width='10' name='HomeTabRight'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			strHtml += "\t\t\t\t\t\t<div id='HomeTabLeft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_left.gif' width='26' name='HomeTabLeft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			// Deer drawn inactive as well, with the same ids as in the other builders.
			strHtml += "\t\t\t\t\t<td id='reporttabslice' width='100%' background='images/Menu_Tabs/tab_inactive_slice.gif' height='17'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='DeerTab'  onclick=javascript:frmHeader.action='startDeer.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Deer</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			strHtml += "\t\t\t\t\t\t<div id='TabRight' align='left'><IMG height='32' src='images/Menu_Tabs/tab_inactive_right.gif' width='10' name='TabRight'></div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Moose's left cap switches to the active image.
			strHtml += "\t\t\t\t\t\t<div id='MooseTableft' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_left.gif' width='26' name='MooseTableft'></div>";
			strHtml += "\t\t\t\t\t</td>";
			// Active slice behind the Moose label; the cell keeps its height of 32.
			strHtml += "\t\t\t\t\t<td id='MooseTabslice' width='100%' background='images/Menu_Tabs/tab_active_slice.gif' height='32'>";
			strHtml += "\t\t\t\t\t\t<div align='left'>";
			strHtml += "\t\t\t\t\t\t\t<table cellSpacing='0' cellPadding='0' width='100' border='0'>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td class='inActiveTab' id='MooseTab' onclick=javascript:frmHeader.action='Moose.aspx';frmHeader.submit();>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='center'><font style='CURSOR: hand; POSITION: relative' face='Verdana, Arial, Helvetica, sans-serif'";
			strHtml += "\t\t\t\t\t\t\t\t\t\t\t\tcolor='#000000' size='2'>Moose</font></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t\t<tr>";
			strHtml += "\t\t\t\t\t\t\t\t\t<td width='13' height='16'>";
			strHtml += "\t\t\t\t\t\t\t\t\t\t<div align='left'></div>";
			strHtml += "\t\t\t\t\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t\t\t\t</tr>";
			strHtml += "\t\t\t\t\t\t\t</table>";
			strHtml += "\t\t\t\t\t\t</div>";
			strHtml += "\t\t\t\t\t</td>";
			strHtml += "\t\t\t\t\t<td width='100%' height='17'>";
			// Active right cap for Moose.
			strHtml += "\t\t\t\t\t\t<div id='MooseTabright' align='left'><IMG height='32' src='images/Menu_Tabs/tab_active_right.gif' width='10' name='MooseTabright'></div>";
			strHtml += "\t\t\t\t\t</td>";
			// The row ends after the Moose right cap. Unlike HomeTab and DeerTab, no tab_end.gif
			// cell follows.
			strHtml += "\t\t\t\t</tr>";
			strHtml += "\t\t\t</table>";
			strHtml += "\t\t</td>";
			strHtml += "\t</tr>";

		return strHtml;

		}

	}
}
