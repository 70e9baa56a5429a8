/*
* This class has some local getters and setters... 
* It is used mostly for storing historical information
* about what is going on during the current session
* 
* See the Session_OnStart function in global.asax.cs
* for resetting this class (typically the first time a search is run)
* 
* the SessionData class is also used as a link to communicate
* between the various functions of the backend. It is sad
* to admit, but SessionData is a hack, trying to minimize the
* amount of data sent, and re-calculated between page visits.
* 
* VERSION HISTORY
* Version 2.0: No planned modifications
* 
* Version 1.0: Encountered Problems:
* 1. This class cannot access the database, in order to
*    get there, you would have to pass all info to the
*    BackEnd code, not really so feasible
* 2. A history would be useful for the model calculations
* 3. Along the lines of 2, a list of stands that have been
*    selected would be mighty useful, rather than having to go
*    through a new detail quary.
* 4. There is no information about the previous query, as
*    this information is encoded into a string, the pattern
*    matching is quite hard, and may quite possibly be
*    unnecessary for our purposes.
*
* Version 1.0: 5. Down the road, it would probably be a good idea to write
*    some procedures that save user state so it doesn't
*    even have to requery in a lot of cases. It is quite likely
*    that most things will be requeried when a new search is done
*    this will probably mean a minor slow-down, but again, I
*    believe it is a bit minor and most likely is not a deal
*    breaker for the moment in terms of stressing functionality.
*    
* Except for the serious data structure problems encounted 
* in version 1.0, some non-data structure things were 
* encountered problems as well
*/

namespace elnevo
{
	using System;
	using System.Collections;
	using System.Data.SqlClient;

	/// <summary>
	/// All of this functionality could be rewritten... this is very hard
	/// on maintenance as we are duplicating code everywhere
	/// </summary>
	public class SessionData
	{
		// getters and setters for the query, it is useful
		// when constructing custom queries
		// When something is tested (or used), it is wise to 
		// use a 'copy' constructor
		private SqlParameter oldParam;
		
		public string sourceText;
		public System.Data.DataSet queryData;

		// string that allows for the sorting of the datagrid
		public string sortedExpressionString;
		
		// **************HACK************* instead of redesign a function
		//      SessionData stores a copy of the query before
		//      constructing the SQL statement for query counting
		//      This is before the top N number is appended
		private string queryString;

		// store the name of the user to delete if that option is selected
		private string userToDelete="";

		// store the name of the current user
		private string logName="";

		// stores the current level of the user that is logged in,
		// *IMPORTANT*, this is the level of the currently logged in
		// user and not the level from the DB (which is temporary).
		// Make sure you call security.aspx.cs, which is responsible
		// for changing passwords and user levels to update this variable
		//0=none, 1=guest 2=curator, 3=admin
		private int logMode = 0;

		// store the message after clicking on the reset password button
		public string changePassMessage="";

		// store the plant selected for model processing
		private System.Collections.ArrayList plant = new System.Collections.ArrayList();

		// store the animal selected for model processing
		private string[] animal=new string[1];

		// store the title of the stand for model processing
		private string title;

		// store the different plant parts selected for model processing
		private double[] plantPart = new double[1];

		// record whether the parameter input sets return true or false, used when
		// a user selects multiple stands
		private bool hasAnimalData = false;
		/// <summary>
		/// The DE, KJ and CP flags start as true and the has-data flags start as false, so a fresh
		/// session reports all three inputs switched on but no plant or animal data.
		/// </summary>
		private bool hasPlantData = false;
		private bool isDE = true;
		private bool isKJ = true;
		private bool isCP = true;
		private bool reset = false;
		private bool edit = false;
		private int index;

		public SessionData()
		{
			// queryData is created here, so it is never null right after construction; sourceText,
			// sortedExpressionString, title and the old query all start as null.
			queryData = new System.Data.DataSet();
		}

		// getters (returns the parameter)
		public SqlParameter getOldParam()  { return (this.oldParam==null) ? 
			null : new System.Data.SqlClient.SqlParameter(this.oldParam.ParameterName, this.oldParam.Value); }

		public string getOldQuery() { return this.queryString; }

		public string getUserToDelete() { return this.userToDelete; }

		public int getlogMode() { return this.logMode; }

		public string getlogName() { return this.logName; }

		public string getTitle() { return this.title; }
		
		public bool editPlant() { return this.edit; }

		public int editPlantIndex() { return this.index; }

		public bool getIsDE() { return this.isDE; }
		
		public bool getIsCP() { return this.isCP; }

		public bool getIsKJ() { return this.isKJ; }

		// boolean relations - these let you know what type of
		// data exist so that the report viewer can draw the
		// model inputs or not
		
		// true if there is animal data, false otherwise
		public bool hasAnimal()
		{
			return this.hasAnimalData;
		}

		// returns true is the animal has planty data, false otherwise
		public bool hasPlant()
		{
			return this.hasPlantData;
		}

		// resets this class to the blank configuration
		public void resetData() 
		{
			// Only the plant list is replaced, with an empty one, which drops hasPlantData to
			// false; animal, plant parts, title and login state stay as they were.
			this.reset = true;
			this.set(new System.Collections.ArrayList());
		}

		// sets the reset value to the value indicated	
		public void resetData(bool newSetting) 
		{
			// Passing false only clears the flag and leaves the current plant list in place.
			this.reset = newSetting;
			if(this.reset)
				this.set(new System.Collections.ArrayList());
		}

		// checks whether the system was initialized, maybe
		// you want to add one to it
		public bool isReset()  { return this.reset; }

		public void setOldParam(SqlParameter newParam) { this.oldParam = newParam; }

		public void setOldQuery(string newQuery) { this.queryString = newQuery; }

		public void setUserToDelete(string du) { this.userToDelete = du; }

		public void setlogName(string name) { this.logName=name; }

		/// <summary>
		/// No range check here; pages treat zero or less as logged out and anything above 1 as
		/// curator or higher.
		/// </summary>
		public void setlogMode(int level) { this.logMode=level; }

		public void setT(string newTitle) { this.title = newTitle; }
		
		public void editPlant(bool type) { this.edit = type; }

		public void editPlantIndex(int indexNumber) { this.index = indexNumber; }

		public void setIsDE(bool type) { this.isDE = type; }
		
		public void setIsCP(bool type) { this.isCP = type; }
		
		public void setIsKJ(bool type) { this.isKJ = type; }

		/// <summary>
		/// This is the stored list itself, so a caller that adds or removes items changes the
		/// session without hasPlantData being recomputed.
		/// </summary>
		public ArrayList getPlant()  { return this.plant; }

		public string[] getAnimal() { return this.animal; }

		public double[] getPLP() { return this.plantPart; }

		public void set(ArrayList p)
		{
			// The list is stored before its count is read, and the flag follows the count on every
			// call, e.g. 0 items gives false.
			this.plant = p;

			// check to see if there is any plant to work with
			if(p.Count>0)  
				hasPlantData = true;
			else
				hasPlantData = false;
		}

		public void set(string[] a)
		{
			// The flag becomes true on every call whatever the array holds, and nothing in this
			// class sets it back to false.
			this.animal = a;
			// there is animal data
			hasAnimalData = true;
		}

		// set the plant parts
		public void set(double[] plp) { this.plantPart = plp; }
	}
}
