/*
 * Backs an administration page for editing regions, stands, sources (collector authors) and the
 * plant biomass rows attached to each stand, all stored in SQL Server. Every handler opens its own
 * short-lived connection from one connection string and closes it in a finally block, then rebinds
 * the affected drop-down or grid so the page shows the new database state. The session's
 * SessionData object carries state across postbacks: the login level checked on load, the selected
 * region's source author, and the cached plant query and sort expression used for paging and
 * sorting. The usual order of use is region, then stand, then biomass grid, then the "plant adder"
 * grid, which lists plants not yet in the stand.
 */
namespace elnevo {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Data.SqlClient;

    /// <summary>
    /// Drop-downs 1, 2 and 3 hold regions, stands and sources; each begins with a placeholder item
    /// at index 0 whose value is "nothing", so every "SelectedIndex &gt; 0" test means a real row
    /// is chosen.
    /// </summary>
    public class StandManager : Page {
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button4;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Button Button5; // Add Region
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.Button Button6; // Add Source
        protected System.Web.UI.WebControls.DropDownList DropDownList2;
        protected System.Web.UI.WebControls.Button Button7; // Update Source
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        /// <summary>
        /// Shows the source text of the author named in Label1; Button8 writes whatever is typed
        /// here back to that author's row.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Button Button8; // Update Text
        protected System.Web.UI.WebControls.DropDownList DropDownList3;
        /// <summary>
        /// Holds the collector author that Button8 updates; it is set from the region's linked
        /// source or from DropDownList3, whichever changed last.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox TextBox4;
        protected System.Web.UI.WebControls.Button Button9; // Add Stand
        protected System.Web.UI.WebControls.Button Button10; // Remove Region
        protected System.Web.UI.WebControls.Button Button11; // Remove Stand
        protected System.Web.UI.WebControls.Button Button12; // Remove Source
        /// <summary>
        /// Heading above the biomass grid in the form "region, stand - source author", for example
        /// "R1, S1 - A1".
        /// </summary>
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Button Button13;
        /// <summary>
        /// Its Enabled flag doubles as the open/closed state of the plant adder; Button13_Click,
        /// the region change handler and the delete and select handlers all test it.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGrid2;
        protected System.Web.UI.WebControls.Button Button2;

        /// <summary>
        /// Every database method builds a new SqlConnection from this string rather than sharing
        /// one, so no connection outlives a single handler call.
        /// </summary>
        private string connectionString = "server=(local);database=plant data;trusted_connection=true; uid=websearch; pwd=<password>";

        private void Page_Load(object sender, System.EventArgs e) {
            SessionData mysession = (SessionData) Session["DataSet"]; // Store the session data into the current page
            // A log mode of zero or less means not logged in; Redirect with true ends the response
            // here, so nothing below runs for such a user.
            if (mysession.getlogMode() <= 0){ // Check user privileges to view the page
                Page.Response.Redirect("search.aspx", true);
            }
            // Only levels above 1 get the user-manager button. The check runs on first load only,
            // because the button's enabled state is kept in view state across postbacks.
            if (!Page.IsPostBack && mysession.getlogMode() > 1){ // check user privileges to view the page
                Button4.Enabled = true; // Enable "Edit Users" to users with high privileges
            }
            // The lists are filled only on first load; refilling them on a postback would reset
            // the user's selection before the change handlers read it.
            if (!Page.IsPostBack) {
                fillRegion(); // fill the Region ListBox
                fillSource(); // fill the Source ListBox
            }
        }

        protected override void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Button4.Click += new System.EventHandler(this.Button4_Click);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button5.Click += new System.EventHandler(this.Button5_Click);
            this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
            this.Button10.Click += new System.EventHandler(this.Button10_Click);
            this.Button9.Click += new System.EventHandler(this.Button9_Click);
            this.DropDownList2.SelectedIndexChanged += new System.EventHandler(this.DropDownList2_SelectedIndexChanged);
            this.Button11.Click += new System.EventHandler(this.Button11_Click);
            this.Button13.Click += new System.EventHandler(this.Button13_Click);
            this.Button6.Click += new System.EventHandler(this.Button6_Click);
            this.DropDownList3.SelectedIndexChanged += new System.EventHandler(this.DropDownList3_SelectedIndexChanged);
            this.Button12.Click += new System.EventHandler(this.Button12_Click);
            this.Button7.Click += new System.EventHandler(this.Button7_Click);
            this.Button8.Click += new System.EventHandler(this.Button8_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void Button2_Click(object sender, System.EventArgs e) {
            Page.Response.Redirect("PlantManager.aspx", false); // Display Plant Manager page upon clicking Button2
        }

        private void Button4_Click(object sender, System.EventArgs e) {
            Page.Response.Redirect("usermanager.aspx", false); // Display User Manager upon clicking Button4
        }

        private void Button1_Click(object sender, System.EventArgs e) {
            SessionData mysession = (SessionData)Session["DataSet"];
            mysession.setlogMode(0); // log user off back to search page
            Page.Response.Redirect("search.aspx", false);
        }

        /// <summary>
        /// DataBind replaces all items with the region names, so the placeholder must be inserted
        /// after binding or it would be lost. The reader is consumed by DataBind before the finally
        /// block closes the connection.
        /// </summary>
        private void fillRegion() {
            SqlConnection myconn = new SqlConnection(connectionString);
            try {
                myconn.Open();
                string mystring = "SELECT region_name FROM region";
                SqlCommand mycmnd = new SqlCommand(mystring, myconn);
                DropDownList1.DataSource = mycmnd.ExecuteReader();
                DropDownList1.DataTextField = "region_name";
                DropDownList1.DataValueField = "region_name";
                DropDownList1.DataBind();
                DropDownList1.Items.Insert(0, new ListItem("--Region Selection--", "nothing"));
            } finally {
                myconn.Close();
            }
        }

        private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e) {
            // If the plant adder is open, Button13_Click toggles it closed, because its rows
            // belong to the previously selected stand.
            if (DataGrid2.Enabled) {
                Button13_Click(sender, e);
            }
            // The plant-adder button stays disabled until a stand is picked in DropDownList2,
            // whose handler turns it back on.
            Button13.Enabled = false;
            // A real region enables the stand controls. On the placeholder they are disabled, but
            // fillStand still runs with the value "nothing", so the stand list is rebuilt from
            // that query rather than left showing the old region's stands.
            if (DropDownList1.SelectedIndex > 0) {
                DropDownList2.Enabled = true;
                TextBox4.Enabled = true;
                Button9.Enabled = true;
                Button11.Enabled = true;
                fillStand();
                Button7.Enabled = true;
            }
            else {
                DropDownList2.Enabled = false;
                TextBox4.Enabled = false;
                Button9.Enabled = false;
                Button11.Enabled = false;
                Button7.Enabled = false;
                fillStand();
            }
            SqlConnection myconn = new SqlConnection(connectionString);
            try {    
                SqlParameter regionParam = new SqlParameter();
                regionParam.ParameterName = "@region";
                regionParam.SqlDbType = SqlDbType.VarChar;
                regionParam.Value = DropDownList1.SelectedValue;

                myconn.Open();
                string mystring = "SELECT region_source FROM Region WHERE region_name = @region";

                SqlCommand mycmnd = new SqlCommand(mystring, myconn);
                mycmnd.Parameters.Add(regionParam);

                SessionData mysession = (SessionData)Session["DataSet"]; // Store the session data into the current page
                // ExecuteScalar returns null when no region row matches, and Convert.ToString
                // turns that into an empty string. The value is saved in the session because
                // DropDownList2's handler uses it to build Label2 on a later postback.
                mysession.sourceText = Convert.ToString(mycmnd.ExecuteScalar());
                Label1.Text = mysession.sourceText;
            } finally {
                myconn.Close();
            }

            // Reopens the same connection object after it was closed above. The author just found
            // in Label1 selects that source's text, so TextBox3 and Label1 stay paired for
            // Button8.
            try {
                myconn.Open();
                SqlParameter sourceParam = new SqlParameter("@source", Label1.Text);
                string mystring = "SELECT source FROM Source WHERE Collector_author = @source";
                SqlCommand mycmnd = new SqlCommand(mystring, myconn);
                mycmnd.Parameters.Add(sourceParam);
                TextBox3.Text = Convert.ToString(mycmnd.ExecuteScalar());
            } finally {
                myconn.Close();
            }
        }

        /// <summary>
        /// Same bind-then-insert-placeholder pattern as fillRegion, over all collector authors.
        /// Close is called twice, and the second call has no effect on an already closed
        /// connection.
        /// </summary>
        private void fillSource () {
            SqlConnection myconn = new SqlConnection(connectionString);
            try{
                myconn.Open();
                string mystring = "SELECT Collector_author FROM Source";
                SqlCommand mycmnd = new SqlCommand(mystring, myconn);
                DropDownList3.DataSource = mycmnd.ExecuteReader();
                DropDownList3.DataTextField = "Collector_author";
                DropDownList3.DataValueField = "Collector_author";
                DropDownList3.DataBind();
                DropDownList3.Items.Insert (0, new ListItem ("--Source Selection--", "nothing"));
                myconn.Close();
            } finally {
                myconn.Close();
            }
        }

        /// <summary>
        /// Lists only the stands whose region column equals the selected region value. Rebinding
        /// discards the old stand selection, so callers that change stands rebuild the list through
        /// this method.
        /// </summary>
        private void fillStand () {
            SqlConnection myconn = new SqlConnection(connectionString);
            try{
                myconn.Open();
                SqlParameter regionParam = new SqlParameter();
                regionParam.ParameterName = "@region";
                regionParam.SqlDbType = SqlDbType.VarChar;
                regionParam.Value = DropDownList1.SelectedValue;
                string mystring = "SELECT Stand_name FROM Stand WHERE region = @region";
                SqlCommand mycmnd = new SqlCommand(mystring, myconn);
                mycmnd.Parameters.Add(regionParam);
                DropDownList2.DataSource = mycmnd.ExecuteReader();
                DropDownList2.DataTextField = "Stand_name";
                DropDownList2.DataValueField = "Stand_name";
                DropDownList2.DataBind();
                DropDownList2.Items.Insert (0, new ListItem ("--Stand Selection--", "nothing"));
            } finally {
                myconn.Close();
            }
        }

        private void Button5_Click(object sender, System.EventArgs e) { // Add region button
            // An empty name is ignored. The stand controls are disabled because the region list is
            // about to be rebuilt and no region will be selected.
            if (!TextBox1.Text.Equals("")) {
                TextBox4.Enabled = false;
                Button9.Enabled = false;
                DropDownList2.Enabled = false;
                Button11.Enabled = false;
                Button13.Enabled = false;
                SqlParameter regionBox = new SqlParameter("@region", SqlDbType.VarChar, 50);
                regionBox.Value = TextBox1.Text;
                SqlConnection myconn = new SqlConnection(connectionString);
                try {
                    myconn.Open(); // insert the region value into region
                    SqlCommand mycmnd = new SqlCommand("INSERT INTO region (region_name) VALUES(@region)",myconn);
                    mycmnd.Parameters.Add(regionBox);
                    mycmnd.ExecuteNonQuery();
                } finally {
                    myconn.Close();
                    // The list is refreshed in finally, so it is rebuilt even when the insert
                    // throws, for example on a duplicate name; the exception then propagates and
                    // the text box keeps its text.
                    fillRegion(); // update the Region ListBox
                }
                TextBox1.Text = ""; // clear TextBox
            }
        }

        private void DropDownList3_SelectedIndexChanged(object sender, System.EventArgs e) { // populate Label1 and TextBox3 based on what source is selected
            // Choosing a source makes it the author that Button8 will update, replacing any author
            // set by the region handler. The placeholder writes "nothing" here and looks that
            // value up.
            Label1.Text = DropDownList3.SelectedValue;
            SqlConnection myconn = new SqlConnection(connectionString);
            try {
                SqlParameter sourceParam = new SqlParameter ("@source", SqlDbType.VarChar);
                sourceParam.Value = DropDownList3.SelectedValue;
                myconn.Open(); // Insert the selected source value from the ListBox into TextBox3
                SqlCommand mycmnd = new SqlCommand("SELECT source.source FROM source WHERE collector_author = @source", myconn);
                mycmnd.Parameters.Add(sourceParam);
                TextBox3.Text = Convert.ToString(mycmnd.ExecuteScalar());
            } finally {
                myconn.Close();
            }
        }

        /// <summary>
        /// Writes TextBox3 to the Source row whose author equals Label1.Text. If Label1 is empty or
        /// names no row, the update matches nothing and makes no change.
        /// </summary>
        private void Button8_Click(object sender, System.EventArgs e) { // Update Source
            SqlConnection myconn = new SqlConnection(connectionString);
            try {
                SqlParameter sourceBox = new SqlParameter("@text", TextBox3.Text);
                SqlParameter sourceParam = new SqlParameter ("@source", Label1.Text);
                myconn.Open(); // Update the source in the selected Source ListBox with the new source
                SqlCommand mycmnd = new SqlCommand("UPDATE Source SET source = @text WHERE Collector_author = @source", myconn);
                mycmnd.Parameters.Add(sourceBox);
                mycmnd.Parameters.Add(sourceParam);
                mycmnd.ExecuteNonQuery();
            } finally {
                myconn.Close();
            }
        }

        private void Button7_Click(object sender, System.EventArgs e) { // Change the Author associated with the Region
            // Requires a real source selection. The region is not checked here; the button is
            // enabled only by the region handler when a real region is chosen.
            if (DropDownList3.SelectedIndex > 0) {
                SqlParameter regionParam = new SqlParameter ("@region", SqlDbType.VarChar);
                regionParam.Value = DropDownList1.SelectedValue;
                SqlParameter sourceParam = new SqlParameter ("@source", SqlDbType.VarChar);
                sourceParam.Value = DropDownList3.SelectedValue;
                SqlConnection myconn = new SqlConnection(connectionString);
                try {
                    myconn.Open(); // change the source of the region
                    SqlCommand mycmnd = new SqlCommand("UPDATE region SET region_source = @source WHERE region_name = @region", myconn);
                    // SqlClient binds parameters by name, so adding @source before @region does
                    // not matter.
                    mycmnd.Parameters.Add(sourceParam);
                    mycmnd.Parameters.Add(regionParam);
                    mycmnd.ExecuteNonQuery();
                } finally {
                    myconn.Close();
                }
            }
        }

        private void Button6_Click(object sender, System.EventArgs e) { // Add Author Button
            // New authors are inserted with a null source text, which DropDownList3's handler
            // later shows as an empty TextBox3.
            if (!TextBox2.Text.Equals("")) {
                SqlParameter sourceParam = new SqlParameter();
                sourceParam.ParameterName = "@source";
                sourceParam.SqlDbType = SqlDbType.VarChar;
                sourceParam.Value = TextBox2.Text;
                SqlConnection myconn = new SqlConnection(connectionString);
                try {
                    myconn.Open(); // insert the source value into the source
                    SqlCommand mycmnd = new SqlCommand("INSERT INTO source (Collector_author, Source) VALUES( @source, null)", myconn);
                    mycmnd.Parameters.Add(sourceParam);
                    mycmnd.ExecuteNonQuery();
                } finally {
                    myconn.Close();
                    // Runs in finally so the author list is rebuilt even when the insert fails,
                    // and the clear below is skipped.
                    fillSource(); // update the ListBox with sources
                }
                TextBox2.Text = ""; // clear TextBox
            }
        }

        private void DropDownList2_SelectedIndexChanged (object sender, System.EventArgs e) { // load all plant associated with the standselected
            SqlConnection myconn = new SqlConnection(connectionString);
            try {
                SqlParameter standParam = new SqlParameter();
                standParam.ParameterName = "@stand";
                standParam.SqlDbType = SqlDbType.VarChar;
                standParam.Value = DropDownList2.SelectedValue;

                myconn.Open();
                // Joins plant to biomass on the plant key, giving one grid row per biomass entry
                // of the selected stand.
                string mystring = "SELECT Plant_name, Plant_code, Plant_type, Biomass_value FROM plant, biomass WHERE biomass_plant = plant_key AND Biomass_stand = @stand";

                SqlCommand mycmnd = new SqlCommand(mystring, myconn);
                mycmnd.Parameters.Add(standParam);
                DataGrid1.DataSource = mycmnd.ExecuteReader();
                DataGrid1.DataBind();
                SessionData mysession = (SessionData)Session["DataSet"]; // Store the session data into the current page
                // sourceText comes from the session and was set the last time a region was chosen;
                // if no region change happened in this session, it holds whatever SessionData last
                // stored there.
                Label2.Text = DropDownList1.SelectedValue + ", " + DropDownList2.SelectedValue + " - " + mysession.sourceText;
                // The plant adder can only be opened for a real stand; the placeholder disables it
                // again.
                if (DropDownList2.SelectedIndex > 0) {
                    Button13.Enabled = true;
                } else {
                    Button13.Enabled = false;
                }
            } finally {
                myconn.Close();
            }
        }

        private void Button9_Click(object sender, System.EventArgs e) { // Add Stand button is pressed
            // Needs both a name and a real region, because the new stand row stores the region
            // name as its parent.
            if (!TextBox4.Text.Equals("") && DropDownList1.SelectedIndex > 0){
                SqlParameter regionBox = new SqlParameter();
                regionBox.ParameterName = "@region";
                regionBox.SqlDbType = SqlDbType.VarChar;
                regionBox.Value = DropDownList1.SelectedValue;
                SqlParameter standBox = new SqlParameter();
                standBox.ParameterName = "@stand";
                standBox.SqlDbType = SqlDbType.VarChar;
                standBox.Value = TextBox4.Text;
                SqlConnection myconn = new SqlConnection(connectionString);
                try {
                    myconn.Open(); // Insert the stand name and the region into stand
                    SqlCommand mycmnd = new SqlCommand("INSERT INTO stand (Stand_name, Region) VALUES( @stand, @region)", myconn);
                    mycmnd.Parameters.Add(regionBox);
                    mycmnd.Parameters.Add(standBox);
                    mycmnd.ExecuteNonQuery();
                } finally {
                    myconn.Close();
                    // Rebuilding the stand list makes the new stand selectable right away; it runs
                    // in finally, so it also runs after a failed insert.
                    fillStand(); // update the Stand ListBox
                }
                TextBox4.Text = ""; // clear TextBox
            }
        }

        private void Button10_Click(object sender, System.EventArgs e) { // Remove the selected region
            // Only the Region row is deleted. Stands that name this region keep their region
            // value, and the stand controls are disabled because the rebuilt list returns to the
            // placeholder.
            if (DropDownList1.SelectedIndex > 0) {
                TextBox4.Enabled = false;
                Button9.Enabled = false;
                DropDownList2.Enabled = false;
                Button11.Enabled = false;
                Button13.Enabled = false;
                SqlParameter regionBox = new SqlParameter();
                regionBox.ParameterName = "@region";
                regionBox.SqlDbType = SqlDbType.VarChar;
                regionBox.Value = DropDownList1.SelectedValue;
                SqlConnection myconn = new SqlConnection(connectionString);
                try {
                    myconn.Open(); // remove from region
                    SqlCommand mycmnd = new SqlCommand("DELETE FROM Region WHERE Region_name = @region",myconn);
                    mycmnd.Parameters.Add(regionBox);
                    mycmnd.ExecuteNonQuery();
                } finally {
                    myconn.Close();
                    fillRegion(); // update the ListBox
                }
            }
        }

        private void Button11_Click(object sender, System.EventArgs e) { // Remove the selected stand
            // Both a real region and a real stand must be selected. The delete matches on stand
            // name alone, so every Stand row with that name is removed, whatever its region.
            if (DropDownList2.SelectedIndex > 0 && DropDownList1.SelectedIndex > 0) {
                SqlParameter standBox = new SqlParameter();
                standBox.ParameterName = "@stand";
                standBox.SqlDbType = SqlDbType.VarChar;
                standBox.Value = DropDownList2.SelectedValue;
                SqlConnection myconn = new SqlConnection(connectionString);
                try {
                    myconn.Open(); // remove from stand
                    SqlCommand mycmnd = new SqlCommand("DELETE FROM Stand WHERE Stand_name = @stand",myconn);
                    mycmnd.Parameters.Add(standBox);
                    mycmnd.ExecuteNonQuery();
                } finally {
                    myconn.Close();
                    fillStand(); // update the ListBox
                }
            }
        }

        private void Button12_Click(object sender, System.EventArgs e) { // remove the selected source
            // Removes the author row. The list is rebuilt in finally whether or not the delete
            // succeeds.
            if (DropDownList3.SelectedIndex > 0) {
                SqlParameter sourceBox = new SqlParameter();
                sourceBox.ParameterName = "@source";
                sourceBox.SqlDbType = SqlDbType.VarChar;
                sourceBox.Value = DropDownList3.SelectedValue;
                SqlConnection myconn = new SqlConnection(connectionString);
                try {
                    myconn.Open(); // remove from source
                    SqlCommand mycmnd = new SqlCommand("DELETE FROM Source WHERE Collector_author = @source",myconn);
                    mycmnd.Parameters.Add(sourceBox);
                    mycmnd.ExecuteNonQuery();                         
                } finally {
                    myconn.Close();
                    fillSource(); //update the ListBox
                }
            }
        }

        /// <summary>
        /// Column 1 of the clicked row must hold the numeric biomass key; Convert.ToInt32 throws on
        /// any other text. After the delete, an open plant adder is requeried because the removed
        /// plant becomes available to the stand again.
        /// </summary>
        protected void DataGrid1_DeleteCommand (object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            int biomass_key = Convert.ToInt32(e.Item.Cells[1].Text);
            SqlConnection myconn = new SqlConnection(connectionString);
            try {
                myconn.Open();
                string mystring = "DELETE FROM Biomass WHERE Biomass_key = @key";
                SqlCommand mycmnd = new SqlCommand(mystring, myconn);
                SqlParameter keyParam = new SqlParameter ("@key", SqlDbType.Int);
                keyParam.Value = biomass_key;
                mycmnd.Parameters.Add(keyParam);
                mycmnd.ExecuteNonQuery();
                DataGrid1.DataBind();
            } finally {
                myconn.Close();
                if (DataGrid2.Enabled) {
                    submitQuery();
                }
            }
        }

        /// <summary>
        /// Setting the edit index and rebinding makes the grid render that row with text boxes,
        /// which UpdateCommand later reads.
        /// </summary>
        protected void DataGrid1_EditCommand (object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            DataGrid1.EditItemIndex = e.Item.ItemIndex;
            DataGrid1.DataBind();
        }

        /// <summary>
        /// Same join as the stand handler, with Biomass_key added as the first column.
        /// CloseConnection hands the connection to the reader, so the caller must close the reader
        /// to release it.
        /// </summary>
        protected SqlDataReader myData(){
            SqlParameter regionParam = new SqlParameter ("@stand", SqlDbType.VarChar);
            regionParam.Value = DropDownList2.SelectedValue;
            SqlConnection myconn = new SqlConnection(connectionString);
            myconn.Open();
            SqlCommand mycmnd = new SqlCommand("SELECT Biomass_key, Plant_name, Plant_code, Plant_type, Biomass_value FROM plant, biomass WHERE biomass_plant = plant_key AND Biomass_stand = @stand",myconn);
            mycmnd.Parameters.Add(regionParam);
            // CommandBehavior.CloseConnection closes the connection when the reader is closed
            return mycmnd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Loads every plant not yet linked to the selected stand, so the adder never offers a
        /// plant the stand already has. The result goes to both the grid and the session, and
        /// Sort_Grid and Change_page rebuild views from that cached copy without another query.
        /// </summary>
        protected void submitQuery () {
            SqlParameter standParam = new SqlParameter ("@stand", SqlDbType.VarChar);
            standParam.Value = DropDownList2.SelectedValue;
            // A new result set may be shorter than the old one, so paging restarts at the first
            // page.
            DataGrid2.CurrentPageIndex = 0; // start with the first page

            int virtualItemCount;
            // Open SQL Server connection and fill dataset for data grid
            SqlConnection myConnection = new SqlConnection(connectionString);
            SqlCommand myCommand = new SqlCommand("SELECT plant_key, plant_name, plant_code, plant_type FROM plant WHERE plant_key NOT IN (SELECT biomass_plant FROM biomass WHERE biomass_stand = @stand)", myConnection);
            myCommand.Parameters.Add(standParam);
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            myAdapter.SelectCommand = myCommand;
            DataSet myDataSet = new DataSet();
            try {
                myConnection.Open();
                myAdapter.Fill(myDataSet, "Plant");

                myCommand = new SqlCommand ("Select Count(*) from plant", myConnection);
                // Counts all plants, not only those not in the stand, and this total becomes the
                // grid's virtual item count.
                virtualItemCount = Convert.ToInt32(myCommand.ExecuteScalar());
            } finally {
                myConnection.Close();
            }
            DataGrid2.DataSource = myDataSet.Tables["Plant"];
            DataGrid2.VirtualItemCount = virtualItemCount;
            DataGrid2.DataBind();

            SessionData mysession = (SessionData) Session["DataSet"]; // Store the session data into the current page
            mysession.queryData = myDataSet; // Store the dataset
        }

        protected void Sort_Grid (Object sender, DataGridSortCommandEventArgs e) {
            SessionData mysession = (SessionData) Session["DataSet"]; // Store the session data into the current page
            // Sort the datagrid using the DataView object
            DataSet myDataSet = mysession.queryData;
            // Sorts the cached table without going back to the database. The view is built on the
            // table cached by the last submitQuery call.
            DataView myDataView = new DataView (myDataSet.Tables["Plant"]);

            myDataView.Sort = e.SortExpression;
            DataGrid2.DataSource = myDataView;
            DataGrid2.DataBind();

            // Saved so Change_page can keep the same order when the user moves between pages.
            mysession.sortedExpressionString = e.SortExpression; // store the newly created expression string
        }

        protected void Change_page (Object sender, DataGridPageChangedEventArgs e) {
            SessionData mysession = (SessionData) Session["DataSet"]; // Store the session data into the current page
            // Sort the datagrid using the DataView object
            DataSet myDataSet = mysession.queryData;
            DataView myDataView = new DataView (myDataSet.Tables["Plant"]);
            // Reapplies the last sort expression. submitQuery does not clear it, so an earlier
            // sort carries over to a freshly loaded plant list.
            myDataView.Sort = mysession.sortedExpressionString;
            DataGrid2.DataSource = myDataView;
            DataGrid2.CurrentPageIndex = e.NewPageIndex;
            DataGrid2.DataBind();
        }

        protected void DataGrid1_CancelCommand (object sender, DataGridCommandEventArgs e) {
            // An edit index of -1 leaves edit mode; every row renders read-only again after
            // rebinding.
            DataGrid1.EditItemIndex = -1;
            DataGrid1.DataBind();
        }

        protected void DataGrid1_UpdateCommand (object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            // checks the integrity of the values entered into the datagrid
            int biomass_key = Convert.ToInt32(e.Item.Cells[1].Text);
            // Column 5 in edit mode holds a TextBox as its first control, and its text is the new
            // biomass value.
            string valueTextBox = ((TextBox)e.Item.Cells[5].Controls[0]).Text;

            try{
                // Any text that does not parse as a number (for example "abc") is replaced by
                // "-1", so the >= 0 test below rejects it along with real negatives. In both cases
                // nothing is saved and the row stays in edit mode.
                Convert.ToDouble(valueTextBox);
            } catch {
                valueTextBox = "-1";
            }

            if (Convert.ToDouble(valueTextBox) >= 0) {
                SqlConnection myConnection = new SqlConnection(connectionString);
                try {
                    // load the plant key of the selected plant in the selected stand so that it no longer is indexed by plant name but plantkey
                    myConnection.Open();
                    // Reads the row's current plant key so the update below writes the same plant
                    // back; only the value and stand can change.
                    SqlCommand myCommand = new SqlCommand("SELECT Biomass_plant FROM Biomass WHERE Biomass_key = @key", myConnection);
                    SqlParameter lookupParam = new SqlParameter ("@key", SqlDbType.Int);
                    lookupParam.Value = biomass_key;
                    myCommand.Parameters.Add(lookupParam);
                    int plantKey = Convert.ToInt32(myCommand.ExecuteScalar ());                    
                    // The connection is closed and reopened between the lookup and the update. The
                    // finally block closes it again, which does nothing if it is already closed.
                    myConnection.Close();

                    // Updating into the DataGrid must utilize the SQL statement 'UPDATE'
                    string mystring = "UPDATE Biomass SET Biomass_value = @value, Biomass_plant = @plant, Biomass_stand = @stand WHERE Biomass_key = @key";
                    SqlParameter valueParam = new SqlParameter ("@value", SqlDbType.VarChar);
                    // The validated text is sent as a string, not the parsed double, so "2.50" is
                    // stored as typed.
                    valueParam.Value = valueTextBox;

                    SqlParameter plantParam = new SqlParameter ("@plant", SqlDbType.Int);
                    plantParam.Value = plantKey;

                    SqlParameter standParam = new SqlParameter ("@stand", SqlDbType.VarChar);
                    // The stand comes from the current DropDownList2 selection, so the row is
                    // reassigned to whatever stand is selected now.
                    standParam.Value = DropDownList2.SelectedValue;

                    // get the biomass we need to update
                    SqlParameter keyParam = new SqlParameter ("@key", SqlDbType.Int);
                    keyParam.Value = biomass_key;

                    // Change the values in the database from the selected row on the DataGrid
                    SqlCommand mycmnd = new SqlCommand(mystring, myConnection);
                    mycmnd.Parameters.Add(valueParam);
                    mycmnd.Parameters.Add(plantParam);
                    mycmnd.Parameters.Add(standParam);
                    mycmnd.Parameters.Add(keyParam);
                    myConnection.Open();
                    mycmnd.ExecuteNonQuery(); // changes to commit if the value is verified
                } finally {
                    myConnection.Close();
                }
                DataGrid1.EditItemIndex = -1;
                DataGrid1.DataBind();
            }
        }

        private void Button13_Click(object sender, System.EventArgs e) { // button which switches views
            // Opening shows the grid and runs a fresh query; closing only hides and disables it,
            // leaving the cached session data in place.
            if (!DataGrid2.Enabled) {
                // Enable and show second datagrid
                DataGrid2.Enabled = true;
                DataGrid2.Visible = true;
                Button13.Text = "Close ''plant adder''";
                submitQuery(); // submit query for second data grid view
            }
            else {
                // Disable and hide second datagrid
                DataGrid2.Enabled = false;
                DataGrid2.Visible = false;
                Button13.Text = "Add Plants to Stand";
            }
        }

        protected void selectPlant (Object sender, DataGridCommandEventArgs e) {
            // Only the grid's "Select" command adds a plant; every other command reaching this
            // handler is ignored.
            if(e.CommandName.Equals("Select")) {
                SqlConnection myConnection = new SqlConnection(connectionString);
                try {
                    myConnection.Open();
                    // Column 1 holds plant_key, the first column of the submitQuery result. The
                    // new biomass row starts with a value of '0', which the user can then edit in
                    // DataGrid1.
                    SqlParameter plantParam = new SqlParameter ("@pkey", e.Item.Cells[1].Text);
                    SqlParameter standParam = new SqlParameter ("@stand", DropDownList2.SelectedValue);

                    // Insert the selected plant with a value of 0 on the stand
                    SqlCommand mycmnd = new SqlCommand ("INSERT INTO biomass (Biomass_value, Biomass_plant, Biomass_stand) VALUES( '0', @pkey, @stand)", myConnection);
                    mycmnd.Parameters.Add(plantParam);
                    mycmnd.Parameters.Add(standParam);
                    mycmnd.ExecuteNonQuery();
                } finally {
                    // Runs in finally, so the adder is requeried even after a failed insert. When
                    // the insert succeeds, the added plant drops out of the adder list.
                    // submitQuery uses its own connection, so closing this one afterwards does not
                    // affect it.
                    submitQuery(); // refresh the lower datagrid
                    DataGrid1.DataBind();
                    myConnection.Close();
                }
                TextBox4.Text = ""; // clear TextBox
            }
        }

    }
}
