using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace elnevo
{
    /// <summary>
    /// Summary description for search.
    /// </summary>
    public class search : System.Web.UI.Page
    {
        #region vars definition
        private System.Data.DataTable plantsToUse = new System.Data.DataTable();
        DataRow plantsToUseRow;
        string connectionString = "server=(local);database=plant data;trusted_connection=true; uid=websearch; pwd=PASSWORD_PLACEHOLDER";
        string connectSecurity = "server=(local);database=weblogin;trusted_connection=true; uid=websearch; pwd=PASSWORD_PLACEHOLDER";
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.DropDownList DropDownList2;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.DataGrid Datagrid2;
        protected System.Data.SqlClient.SqlConnection sqlConnection1;
        protected System.Data.SqlClient.SqlCommand sqlCommand1;
        protected System.Web.UI.WebControls.DropDownList DropDownList3;
        private System.Data.SqlClient.SqlConnection myConnection;
        protected System.Web.UI.WebControls.RadioButton RadioButton1;
        protected System.Web.UI.WebControls.RadioButton RadioButton2;
        protected System.Web.UI.WebControls.RadioButton RadioButton3;
        protected System.Web.UI.WebControls.Button Button4;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.TextBox TextBox5;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator4;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
        protected System.Web.UI.WebControls.TextBox TextBox4;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator3;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
        protected System.Web.UI.WebControls.TextBox Textbox6;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.TextBox Textbox7;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.WebControls.TextBox Textbox8;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.HtmlControls.HtmlTable constraintOptions;
        protected System.Web.UI.WebControls.Button Button5;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Button Button6;
        protected System.Web.UI.WebControls.RadioButton RadioButton4;
        protected System.Web.UI.WebControls.Button Button7;
        protected System.Web.UI.WebControls.TextBox sessionstate;
        protected System.Web.UI.WebControls.TextBox AprilAlaska54SpringRain2;
        private int count;
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Check to see if we have a session cookie
            SessionData sessionData = (SessionData)Session["DataSet"];
            // Put user code to initialize the page here
            if (!IsPostBack)
            {
                // CLEAR out plant data
                sessionData.setOldQuery(null);
                // On a fresh visit the saved search and the forage list are both emptied.
                sessionData.getPlant().Clear();
            }
            //only on the first page visit
            if (!IsPostBack)
            {
                // check the DE? box and whether we have a DE variable
                if (!sessionData.getIsDE())
                {
                    RadioButton1.Checked = false;
                    RadioButton2.Checked = true;
                }
                else
                {
                    RadioButton1.Checked = true;
                    RadioButton2.Checked = false;
                }
                // check the CP? box and whether we have a CP variable
                if (!sessionData.getIsCP())
                {
                    RadioButton3.Checked = false;
                    RadioButton4.Checked = true;
                }
                else
                {
                    RadioButton3.Checked = true;
                    RadioButton4.Checked = false;
                }
            }

            if (!IsPostBack)
            {
                //bind the class select box with the info from the class table
                try
                {
                    myConnection = new SqlConnection(connectionString);
                    myConnection.Open();
                    string query = "SELECT class_name FROM class";
                    SqlCommand myComm = new SqlCommand(query,myConnection);
                    DropDownList1.DataSource = myComm.ExecuteReader();
                    DropDownList1.DataTextField = "class_name";
                    DropDownList1.DataValueField = "class_name";
                    DropDownList1.DataBind(); //this tells it to bind everything together
                    // The placeholder is inserted after DataBind, which replaces the items. Its
                    // value "nothing" marks no selection.
                    DropDownList1.Items.Insert(0, new ListItem("--Class Selection--","nothing"));
                }
                finally
                {
                    myConnection.Close(); //this makes sure the connection is always closed after a query
                }

                //bind the stand select box with the info from the stand table
                try
                {
                    myConnection = new SqlConnection(connectionString);
                    myConnection.Open();
                    string query = "SELECT region_name FROM region";
                    SqlCommand myComm = new SqlCommand(query,myConnection);
                    DropDownList2.DataSource = myComm.ExecuteReader();
                    DropDownList2.DataTextField = "region_name";
                    DropDownList2.DataValueField = "region_name";
                    DropDownList2.DataBind(); //this tells it to bind everything together
                    DropDownList2.Items.Insert(0, new ListItem("--Region Selection--","nothing"));
                }
                finally
                {
                    myConnection.Close(); //this makes sure the connection is always closed after a query
                }

            }
            string digest;
            string energy;

            // check the session cookie - CP means it should print, but
            // if it's not set to true in the session cookie, don't print it
            if (sessionData.getIsCP()) { Label6.Text = "Crude Protein %"; digest = "CP"; }
            else { Label6.Text = "Digestible Protein %"; digest = "DP"; }

            // same scheme
            if (sessionData.getIsDE()) { Label7.Text = "Digestible Energy"; energy = "DE"; }
            else { Label7.Text = "Digestible Dry Matter %"; energy = "DDM"; }
            // The table is a page field, so it is rebuilt on every request and its columns must be
            // added again each time. Their order must match the string[] layout used by AddRow:
            // name, biomass, energy, protein, percent used. For example, with IsDE false and IsCP
            // true the middle columns are named "DDM" and "CP".
            plantsToUse.Columns.Add(new System.Data.DataColumn("Plant Name", typeof(string))); //REQUIRED
            plantsToUse.Columns.Add(new System.Data.DataColumn("Biomass", typeof(string)));
            plantsToUse.Columns.Add(new System.Data.DataColumn(energy, typeof(string))); //REQUIRED
            plantsToUse.Columns.Add(new System.Data.DataColumn(digest, typeof(string))); //REQUIRED
            plantsToUse.Columns.Add(new System.Data.DataColumn("% Used of Plant", typeof(string)));
        }
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent wires the handlers, including Page_Load, before the base class
            // raises Init.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.sqlCommand1 = new System.Data.SqlClient.SqlCommand();
            this.Button7.Click += new System.EventHandler(this.Button7_Click);
            this.RadioButton1.CheckedChanged += new System.EventHandler(this.RadioButton1_CheckedChanged);
            this.RadioButton2.CheckedChanged += new System.EventHandler(this.RadioButton2_CheckedChanged);
            this.RadioButton3.CheckedChanged += new System.EventHandler(this.RadioButton3_CheckedChanged);
            this.RadioButton4.CheckedChanged += new System.EventHandler(this.RadioButton4_CheckedChanged);
            this.TextBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
            this.DropDownList2.SelectedIndexChanged += new System.EventHandler(this.DropDownList2_SelectedIndexChanged);
            this.DropDownList3.SelectedIndexChanged += new System.EventHandler(this.DropDownList3_SelectedIndexChanged);
            this.Button4.Click += new System.EventHandler(this.Button4_Click);
            this.Button5.Click += new System.EventHandler(this.Button5_Click);
            this.Button6.Click += new System.EventHandler(this.Button6_Click);
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        //this is a function that takes in the index of the drop down list,
        //and calls the class/region query function and clears the text box
        private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // the placeholder marks no selection, so there is no class to search for
            if (DropDownList1.SelectedIndex == 0) return;
            //to get rid of possible search-display conflicts
            TextBox1.Text = "";
            // The other filters are reset so only one search criterion is shown at a time.
            DropDownList2.SelectedIndex = 0;
            DropDownList3.Enabled = false;
            SqlParameter myParam = new SqlParameter("@className", SqlDbType.NVarChar);
            // create the parameter
            myParam.Value = DropDownList1.SelectedValue;
            // construct the query
            string searchClause = "WHERE plant_class = @className";
            // call the sql function
            generalQuery(searchClause,myParam);
        }//class select

        //this is a function that takes in a button-press.  clears the drop downs and does a search
        private void Button2_Click(object sender, System.EventArgs e)
        {
            //to get rid of possible search-display conflicts
            TextBox1.Text = "";
            // call the sql function
            generalQuery("",null);
        }

        private void generalQuery(string query, SqlParameter myParam)
        {
            SessionData sessionData = (SessionData)Session["DataSet"];
            // The clause and parameter are kept so the DE/CP radio buttons can rerun the same
            // search with different columns.
            sessionData.setOldQuery(query);
            sessionData.setOldParam(myParam);
            string b, dp;
            // The aliases DE/DDM and CP/DP match the column names used in Page_Load and the grid
            // headers.
            if (sessionData.getIsDE()) { b = " plant_DE AS DE "; } else { b = " plant_DDM AS DDM "; }
            if (sessionData.getIsCP()) { dp = " plant_CP AS CP "; } else { dp = " plant_DP AS DP "; }
            string genQuery = "SELECT plant_name AS Species, plant_code AS Code, plant_type As Type, plant_class AS Class,"
                + b + "," + dp + "FROM Plant ";
            // The clause is spliced between FROM and ORDER BY. An empty clause returns every
            // plant.
            genQuery = genQuery + query + " ORDER BY Code";
            submitQuery(genQuery,myParam);
        }

        //this is the general query function which takes in a certain sql statement and
        //sends the query
        protected void submitQuery(string query, SqlParameter searchS)
        {
            // Every new search starts on the first grid page so a stale page index cannot run past
            // the new results.
            DataGrid1.CurrentPageIndex = 0;
            myConnection = new SqlConnection(connectionString);

            // this gets the count of tuples from the query
            SqlCommand myComm = new SqlCommand(query, myConnection);
            if(searchS != null)
                myComm.Parameters.Add(searchS);
            SqlDataAdapter myDataAdapt = new SqlDataAdapter();
            myDataAdapt.SelectCommand = myComm;

            System.Data.DataSet ds1 = new System.Data.DataSet();

            try
            {
                myConnection.Open();
                // this puts the resulting query into a table
                myDataAdapt.Fill(ds1, "Plant");
                // this counts the number of tuples in the entire plant table
                myComm = new SqlCommand("Select Count(*) from plant",myConnection);
                // This counts the whole plant table, not the filtered rows, and that total becomes
                // the grid's virtual item count.
                count = Convert.ToInt32(myComm.ExecuteScalar());
            }
            finally
            {
                myConnection.Close(); //this makes sure the connection is always closed after a query
            }

            // the reason for doing the query twice is that we can get the tuple count now
            DataGrid1.DataSource = ds1.Tables["Plant"];
            DataGrid1.VirtualItemCount = count;
            DataGrid1.DataBind();

            SessionData sessionData = (SessionData)Session["DataSet"];
            // The filled DataSet is kept in session so sorting and paging can rebind without
            // querying again.
            sessionData.queryData = ds1;
        }

        protected void Sort_Grid(object sender, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            //Request the dataset from session state
            SessionData sessionData = (SessionData)Session["DataSet"];
            System.Data.DataSet ds = sessionData.queryData;
            //Create a dataview object and call its Sort method
            System.Data.DataView myDataView = new DataView(ds.Tables["Plant"]);
            // An empty sort expression leaves the original ORDER BY Code order.
            myDataView.Sort = e.SortExpression;
            
            //Attach the data to the DataGrid control and bind it to the DataGrid
            DataGrid1.DataSource = myDataView;
            DataGrid1.DataBind();
            // The sort is saved so a later page change keeps the same order.
            sessionData.sortedExpressionString = e.SortExpression;
        }

        protected void Change_page(object sender, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            //Request the dataset from session state
            SessionData sessionData = (SessionData)Session["DataSet"];
            System.Data.DataSet ds = sessionData.queryData; //Create a dataview object and call its Sort method
            System.Data.DataView myDataView = new DataView(ds.Tables["Plant"]);
            myDataView.Sort = sessionData.sortedExpressionString;
            //Attach the data to the DataGrid control and bind it to the DataGrid
            DataGrid1.DataSource = myDataView;
            // The page index must be set before DataBind for the new page to render.
            DataGrid1.CurrentPageIndex = e.NewPageIndex;
            DataGrid1.DataBind();
        }

        //this is a function that takes in a button-press and calls the textbox query function
        //and clears the drop downs
        private void Button1_Click(object sender, System.EventArgs e)
        {
            // reset the dropdown indexes-- make sure that we aren't doing two searches at once
            DropDownList1.SelectedIndex = 0;
            DropDownList2.SelectedIndex = 0;
            DropDownList3.Enabled = false;
            SqlParameter myParam = new SqlParameter("@searchString", SqlDbType.NVarChar);
            // Wrapping the text in % gives a contains match, so "oak" becomes "%oak%". One
            // parameter serves both the name and the code test.
            myParam.Value = "%" + TextBox1.Text + "%";
            string searchClause = "WHERE plant.plant_name LIKE @searchString OR plant.plant_code LIKE @searchString";
            generalQuery(searchClause, myParam);
        }

        //this is a function that takes in any textbox change and clears the drop downs and does a search
        private void TextBox1_TextChanged(object sender, System.EventArgs e)
        {
            // reset the dropdown indexes-- make sure that we aren't doing two searches at once
            DropDownList1.SelectedIndex = 0;
            DropDownList2.SelectedIndex = 0;
            DropDownList3.Enabled = false;
            SqlParameter myParam = new SqlParameter("@searchString", SqlDbType.NVarChar);
            myParam.Value = "%" + TextBox1.Text + "%";
            string searchClause = "WHERE plant.plant_name LIKE @searchString OR plant.plant_code LIKE @searchString";
            // call the sql function
            generalQuery(searchClause, myParam);
        }

        //this is a function that takes in a index change in the drop down, wipes the third drop down clean and rebuilds
        //a second-level list
        private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
            //Verify the first dropdownlist is not set to its default index
            if(DropDownList2.SelectedIndex > 0)
            {
                //to get rid of possible search-display conflicts
                TextBox1.Text = "";
                DropDownList1.SelectedIndex = 0;
                DropDownList3.Enabled = true;
                //bind the stand select box with the info from the stand table
                myConnection = new SqlConnection(connectionString);
                    try
                {
                    myConnection.Open();
                    SqlParameter myParam = new SqlParameter("@region", SqlDbType.NVarChar);
                    myParam.Value = DropDownList2.SelectedValue;

                    string query = "SELECT Stand_name FROM Stand WHERE region = @region";
                    SqlCommand myComm = new SqlCommand(query,myConnection);
                    myComm.Parameters.Add(myParam);
                    DropDownList3.DataSource = myComm.ExecuteReader();
                    DropDownList3.DataTextField = "Stand_name";
                    DropDownList3.DataValueField = "Stand_name";
                    DropDownList3.DataBind(); //this tells it to bind everything together
                    DropDownList3.Items.Insert(0, new ListItem("--Stand Selection--","nothing"));
                }
                finally
                {
                    myConnection.Close(); //this makes sure the connection is always closed after a query
                }
            }
            else
                DropDownList3.Enabled = false;
            

        }//stand select

        //this is a function that takes in a index change in the drop down list 
        //that selects stand, and calls the stand query function
        private void DropDownList3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // the placeholder marks no selection: no stand to search for or to load
            if (DropDownList3.SelectedIndex == 0) { Button5.Enabled = false; return; }
            SqlParameter myParam = new SqlParameter("@bioStand", SqlDbType.NVarChar);
            myParam.Value = DropDownList3.SelectedValue;
            string searchClause = "WHERE (plant_key IN (SELECT biomass_plant FROM biomass WHERE biomass_stand = @bioStand))";
            generalQuery(searchClause,myParam);
            // Loading a stand's forage list is offered only after a stand has been chosen.
            Button5.Enabled = true;
        }

        //deduction for energy and protein flags
        private void RadioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            SessionData sessionData = (SessionData)Session["DataSet"];
            sessionData.setIsDE(true);
            Label7.Text = "Digestible Energy";
            // hack we _know_ the re_search before the first search
            string str = sessionData.getOldQuery();
            SqlParameter myParam = sessionData.getOldParam();

            // The stored query is null until the first search, because Page_Load clears it on the
            // first visit. Toggling before any search only changes the flag and label.
            if (str != null)
            {
                generalQuery(str,myParam);
            }
        }

        private void RadioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            SessionData sessionData = (SessionData)Session["DataSet"];
            sessionData.setIsDE(false);
            Label7.Text = "Digestible Dry Matter %";
            // hack we _know_ the re_search before the first search
            string str = sessionData.getOldQuery();
            SqlParameter myParam = sessionData.getOldParam();

            if (str != null)
            {
                generalQuery(str,myParam);
            }
        }

        //deduction scheme for CP and digestible protein

        private void RadioButton3_CheckedChanged(object sender, System.EventArgs e)
        {
            SessionData sessionData = (SessionData)Session["DataSet"];
            sessionData.setIsCP(true);
            Label6.Text = "Crude Protein %";
            // hack we _know_ the re_search before the first search
            string str = sessionData.getOldQuery();
            SqlParameter myParam = sessionData.getOldParam();

            if (str != null)
            {
                generalQuery(str,myParam);
            }
        }

        private void RadioButton4_CheckedChanged(object sender, System.EventArgs e)
        {
            SessionData sessionData = (SessionData)Session["DataSet"];
            sessionData.setIsCP(false);
            Label6.Text = "Digestible Protein %";
            // hack we _know_ the re_search before the first search
            string str = sessionData.getOldQuery();
            SqlParameter myParam = sessionData.getOldParam();

            if (str != null)
            {
                generalQuery(str,myParam);
            }
        }

        // take an an arraylist of plants of string[]s
        // and add a record into our table of plants.

        private void AddRow(System.Collections.ArrayList foodlist)
        {
            // Only add records to the table from 0 to n-1
            // Since the arraylist does not contain all the
            // plants from our database, we need to make sure
            // that we aren't iterating past the end of foodlist.
            for (int i = 0; i < foodlist.Count; i++)
            {
                    string[] rowData = (string[]) foodlist[i];
                    plantsToUseRow = plantsToUse.NewRow();

                    for (int j = 0; j < rowData.Length; j++) {
                        // Each value is placed by position, so rowData[j] lands in column j. The
                        // arrays built here hold five strings, matching the five columns added in
                        // Page_Load. A longer array would throw.
                        plantsToUseRow[j] = rowData[j];
                    }

                    plantsToUse.Rows.Add(plantsToUseRow);
            }

            // if we have something to display make sure the table is visible
            if (foodlist.Count > 0)
            {
                // AddRow hides the grid when the list is empty, so it must be shown again once
                // rows exist.
                if (!Datagrid2.Visible)
                    Datagrid2.Visible = true;

                DataView myDataView = new DataView(plantsToUse);
                Datagrid2.DataSource = myDataView;
                Datagrid2.DataBind();
            }
            else
                Datagrid2.Visible = false;
        }

        protected void selectPlant(object sender, DataGridCommandEventArgs e) {
            if (e.CommandName.Equals("Delete")) {
                DeleteItem(e);
            }
            if (e.CommandName.Equals("Select")) {
                AddItem(e);
            }
            if (e.CommandName.Equals("Edit")) {
                EditItem(e);
            }
        }

        private void AddItem(DataGridCommandEventArgs e)
        {
            constraintOptions.Visible = true;
            // A DataGrid shows an empty bound value as "&nbsp;", so that text means no value. Cell
            // 1 holds the species name and cell 2 the code. The cells follow the search query's
            // column order, shifted by one leading cell.
            if (!e.Item.Cells[1].Text.Equals("&nbsp;"))
                Textbox8.Text = e.Item.Cells[1].Text;
            else
                Textbox8.Text = e.Item.Cells[2].Text;

            // Cell 3 holds the type. Only types other than "plant" are appended, matching the
            // naming used when loading a stand.
            if (!(e.Item.Cells[3].Text.Equals("plant")))
                Textbox8.Text += ", " + e.Item.Cells[3].Text;

            // Cells 5 and 6 hold the energy and protein values chosen by the DE/CP flags.
            if (!e.Item.Cells[5].Text.Equals("&nbsp;"))
                Textbox6.Text = e.Item.Cells[5].Text;
            else
                Textbox6.Text = "";

            if (!e.Item.Cells[6].Text.Equals("&nbsp;"))
                TextBox4.Text = e.Item.Cells[6].Text;
            else
                TextBox4.Text = "";
                
            return;
        }

        private void EditItem(System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            SessionData sessionData = (SessionData)Session["DataSet"];
            sessionData.editPlantIndex(e.Item.ItemIndex);
            sessionData.editPlant(true);
            // The row is read before DeleteItem removes it from the list. The saved index lets
            // planteval insert the edited row back at the same position.
            string[] sl = (string[])sessionData.getPlant()[sessionData.editPlantIndex()];
            // need to delete it out so we can re-add it upon completion of edit.
            DeleteItem(e);
            Textbox8.Text = sl[0].ToString();
            Textbox7.Text = sl[1].ToString();
            Textbox6.Text = sl[2].ToString();
            TextBox4.Text = sl[3].ToString();
            TextBox5.Text = sl[4].ToString();
            Button4.Text = "Update Plant";
        }

        // purpose: this function removes an item from the datagrid, since our array doesn't
        // keep the mapping.

        private void DeleteItem(DataGridCommandEventArgs e) {
            SessionData sessionData = (SessionData)Session["DataSet"];
            try {
                // The grid row index equals the list position, because AddRow builds the grid from
                // the list in the same order. The count check skips removal on an empty list.
                if (sessionData.getPlant().Count > 0)
                    sessionData.getPlant().RemoveAt(e.Item.ItemIndex);
            }catch{
            }
                
            // just clear the table and rebuild it because it's cleaner.
            AddRow(sessionData.getPlant());

            return;
        }

        private void Button4_Click(object sender, System.EventArgs e)
        {
            Validate();
            planteval();
        }

        private void planteval() {
            if (IsValid) {
                // show constraints on plant
                constraintOptions.Visible = true;

            string[] addRow = new string[5];
            addRow[0] = Textbox8.Text;
            addRow[1] = Textbox7.Text;
            addRow[2] = Textbox6.Text;
            addRow[3] = TextBox4.Text;
            addRow[4] = TextBox5.Text;

            SessionData sessionData = (SessionData)Session["DataSet"];

            // if it's an insert; just insert it at the end
            try {
                    // New case
                    if (!sessionData.editPlant()) {
                           sessionData.getPlant().Add(addRow);
                    }
                    // Editing case
                    else {
                           // Inserting at the saved index keeps the edited plant where it was
                           // instead of moving it to the end.
                           // Rows deleted meanwhile may leave the saved index past the end; the row then goes last.
                           sessionData.getPlant().Insert(Math.Min(sessionData.editPlantIndex(), sessionData.getPlant().Count),addRow);
                    }
                    Button4.Text = "Add Plant";
                    AddRow(sessionData.getPlant());
                    // Edit mode is cleared only after a successful add, so a failure inside the
                    // try leaves the flag set, and the entry boxes keep the user's input.
                    sessionData.editPlant(false);
                    }catch { return; }

            Textbox8.Text = "";
            Textbox7.Text = "";
            Textbox6.Text = "";
            TextBox4.Text = "";
            // The percent used box returns to its default of 100 for the next entry.
            TextBox5.Text = "100";
            }
        }

        private void Button3_Click(object sender, System.EventArgs e)
        {
           // With false the response is not ended, so the rest of the request still runs after the
           // redirect is set.
           Page.Response.Redirect("startDeer.aspx",false);
        }

        private void Button5_Click(object sender, System.EventArgs e)
        {
            //need to know the stand name to do a query on it
            //need either energy or DDM
            //need either protein or DP
            string b, dp;

            SessionData sessionData = (SessionData)Session["DataSet"];
            if (sessionData.getIsDE()) { b = " plant_DE AS DE "; }
            else { b = " plant_DDM AS DDM "; }
            if (sessionData.getIsCP()) { dp = " plant_CP AS CP "; }
            else { dp = " plant_DP AS DP "; }
            SqlParameter myParam = new SqlParameter("@bioStand", SqlDbType.NVarChar);
            myParam.Value = DropDownList3.SelectedValue;
            string genQuery = "SELECT plant.plant_name AS Species, plant.plant_code AS Code, A.biomass_value AS Biomass, " 
                + b + "," + dp + ",plant.plant_type AS Type FROM Plant, biomass AS A WHERE A.biomass_plant = plant.plant_key AND biomass_stand = @bioStand";
                    
            // This is a second parameter object with the same value. A SqlParameter can belong to
            // only one command's collection, and myParam is already attached to the fill command.
            SqlParameter myParam2 = new SqlParameter("@bioStandc", SqlDbType.NVarChar);
            myParam2.Value = DropDownList3.SelectedValue;
            string genQueryCount = "SELECT COUNT(*) FROM biomass WHERE biomass_stand = @bioStandc";

            myConnection = new SqlConnection(connectionString);
            SqlCommand myComm = new SqlCommand(genQuery, myConnection);
            myComm.Parameters.Add(myParam);

            SqlDataAdapter myDataAdapt = new SqlDataAdapter();
            myDataAdapt.SelectCommand = myComm;

            System.Data.DataSet ds = new System.Data.DataSet();

            try
            {
                myConnection.Open();
                //fill the datatable from the dataset.table
                myDataAdapt.Fill(ds, "Plant");
                //again!  want to get the count of tuples
                myComm = new SqlCommand(genQueryCount, myConnection);
                myComm.Parameters.Add(myParam2);
                count = Convert.ToInt32(myComm.ExecuteScalar());
            }
            finally
            {
                myConnection.Close(); //this makes sure the connection is always closed after a query
            }

           // wipe out the current food
           sessionData.getPlant().Clear();

           // convert the data to an array of string[palt_name,DE,DP,%]
           for(int i = 0; i < count; i++) {
               string[] myFood = new string[5];
               DataRow myPlant;
               myPlant = ds.Tables["Plant"].Rows[i];
               // check to make sure it has a valid code
               // plant.plant_code = Code; biomass.biomass_value = Biomass plant.plant_DE = DE; CP = DP;
               
               if(!myPlant[0].ToString().Equals("")) {
                   myFood[0] = myPlant[0].ToString();
                   // Index 5 is the Type column in this SELECT's order: Species, Code, Biomass,
                   // energy, protein, Type. Type "plant" is not appended. Any other type is added,
                   // so "Oak" of type "mast" becomes "Oak, mast".
                   if(!myPlant[5].ToString().Equals("plant"))
                       myFood[0] += ", " + myPlant[5].ToString();
               }
               else {
                   // If the species name is empty, the plant code names the row instead.
                   myFood[0] = myPlant[1].ToString();
                   if(!myPlant[5].ToString().Equals("plant"))
                       myFood[0] += ", " + myPlant[5].ToString();
               }
               
               // Empty values become "0" so the diet list never holds a blank number.
               if(!myPlant[2].ToString().Equals(""))
                   myFood[1] = myPlant[2].ToString();
               else
                   myFood[1] = "0";

               if(!myPlant[3].ToString().Equals(""))
                   myFood[2] = myPlant[3].ToString();
               else
                   myFood[2] = "0";

               if(!myPlant[4].ToString().Equals(""))
                   myFood[3] = myPlant[4].ToString();
               else
                   myFood[3]= "0";

               // Each plant loaded from a stand starts at 100 percent used.
               myFood[4] = "100";

               sessionData.getPlant().Add(myFood);
           }// for
           // Records the "region/stand" label the list came from, taken from the display text of
           // both selectors.
           sessionData.setT(DropDownList2.SelectedItem.ToString() + "/" + DropDownList3.SelectedItem.ToString());
           // fill out the table...
           AddRow(sessionData.getPlant());
           // The button is disabled after loading so the same stand is not loaded twice without a
           // new selection.
           Button5.Enabled = false;
           constraintOptions.Visible = true;
        }

        private void Button6_Click(object sender, System.EventArgs e)
        {
            Page.Response.Redirect("search.aspx",false);
        }

        private void TextBox2_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void Button7_Click(object sender, System.EventArgs e) {
            // if they typed into the dataentry box instead of clicking enter
            if ( (sessionstate.Text.Equals("")) && (AprilAlaska54SpringRain2.Text.Equals("")) && (!Textbox8.Text.Equals("")) ){
                Button4_Click(sender,e);
            }
            // this means they're trying to login
            else {
            SqlParameter user = new SqlParameter("@userid",SqlDbType.NVarChar);
            SqlParameter pass = new SqlParameter("@userpw",SqlDbType.NVarChar);
            // encrypt  
            user.Value = generic.encrypt(sessionstate.Text);
            pass.Value = generic.encrypt(AprilAlaska54SpringRain2.Text);;

            myConnection = new SqlConnection(connectSecurity);

            try {
                myConnection.Open();
                // possible values are 1 (regular user) and 2 (administrator)
                // if they return nulls, that is select statement was impossible e.g. ' =' 
                SqlCommand myComm = new SqlCommand("SELECT A.userlevel FROM users AS A, users AS B " +
                                                       "WHERE @userid = A.userID AND @userpw = B.password " +
                                                       "AND A.userID = B.userID", myConnection);
                myComm.Parameters.Add(user);
                myComm.Parameters.Add(pass);
                
                int userLevel = 0;
                // ExecuteScalar returns null when no row matches, and Convert.ToInt32(null) gives
                // 0. So a failed match leaves userLevel at 0 and takes the reset branch.
                userLevel = Convert.ToInt32(myComm.ExecuteScalar());
                
                // User is valid -- set Session Cookie and redirect to login
                if (userLevel > 0) {
                    SessionData sessionData = (SessionData)Session["DataSet"];
                    sessionData.setlogMode(userLevel);
                    sessionData.setlogName(generic.encrypt(sessionstate.Text));
                    // The stored user level (1 user, 2 administrator) and name travel in the
                    // session to security.aspx.
                    Page.Response.Redirect("security.aspx",false);
                }
                // on any error we reset the form and put a blank session cookie in place
                else {
                    // Both login boxes are cleared on a failed match so the next Enter press is
                    // not treated as another login.
                    sessionstate.Text = "";
                    AprilAlaska54SpringRain2.Text = "";
                }
            }
            finally{
                myConnection.Close();
            }
            }
        }
    }
}
