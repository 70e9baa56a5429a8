/*
 * Gives the tests a running site and a scripted browser. Site is shared by the "site" collection
 * through SiteCollection: it runs ./start with its own ports and a new temporary data folder,
 * waits until search.aspx answers, and adds test plants. On disposal it kills the process tree and
 * deletes the folder. Browser keeps one cookie container and the last page's HTML, and builds each
 * post from that HTML the way Web Forms postbacks expect, so a test chains Get and Post on one
 * Browser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

namespace elnevo.Tests
{
	/// <summary>
	/// Starts the program with ./start, as a user does, on a run folder of its own,
	/// and stops it after the last test.
	/// </summary>
	public sealed class Site : IDisposable
	{
		/// <summary>
		/// Must match the PORT passed to ./start below.
		/// </summary>
		public const string Root = "http://127.0.0.1:8091/";
		private readonly Process start;
		/// <summary>
		/// A new folder for each run, so runs share no databases; Dispose deletes it.
		/// </summary>
		public readonly string Data = Path.Combine(Path.GetTempPath(), "elnevo-tests-" + Guid.NewGuid().ToString("N"));

		public Site()
		{
			// Four levels up from the test build output is taken as the folder that holds ./start.
			string top = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
			var info = new ProcessStartInfo(Path.Combine(top, "start")) { RedirectStandardOutput = true, RedirectStandardError = true };
			info.Environment["PORT"] = "8091";
			info.Environment["FCGI_PORT"] = "9091";
			info.Environment["DATA"] = Data;
			start = Process.Start(info);
			// Both redirected streams are read asynchronously, so the child process can't stall on
			// a full pipe.
			start.BeginOutputReadLine();
			start.BeginErrorReadLine();
			// Polls up to 240 times, half a second apart, which comes to about two minutes;
			// connection failures are swallowed. If the site never answers, the loop just ends and
			// the tests fail on their own requests.
			for (int i = 0; i < 240; i++)
			{
				try { if (new Browser().Get("search.aspx").Status == 200) break; } catch (HttpRequestException) { }
				Thread.Sleep(500);
			}
			// the tests' own plants, beside those of db/: enough for a second page of results
			using var db = new SqliteConnection("Data Source=" + Path.Combine(Data, "plant data.db"));
			// Opening with the default mode creates a missing file, so the database must already
			// exist with its plant table before the INSERT runs.
			db.Open();
			using var cmd = db.CreateCommand();
			cmd.CommandText = "INSERT INTO plant (plant_name, plant_code, plant_type, plant_class, plant_DE, plant_DDM, plant_CP, plant_DP) VALUES " +
				"('Sugar maple', 'ACESAC', 'plant', 'Tree', 2.8, 51, 6.9, 3.3), ('Balsam fir', 'ABIBAL', 'plant', 'Tree', 2.2, 40, 5.5, 2.1), " +
				"('Wild strawberry', 'FRAVIR', 'plant', 'Forb', 3.4, 66, 11.0, 7.0), ('Hazelnut', 'CORCOR', 'mast', 'Shrub', 3.8, 74, 6.0, 2.5), " +
				"('Bracken fern', 'PTEAQU', 'plant', 'Forb', 1.9, 35, 9.0, 4.0)";
			cmd.ExecuteNonQuery();
		}

		public void Dispose()
		{
			// Kills the whole process tree that ./start began, and waits for it to exit before the
			// folder is deleted.
			start.Kill(true);
			start.WaitForExit();
			Directory.Delete(Data, true);
		}
	}

	/// <summary>
	/// xUnit builds one Site for every class marked [Collection("site")] and runs those tests one
	/// after another.
	/// </summary>
	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site> { }

	/// <summary>
	/// One visitor with a session cookie: gets pages and posts their forms back as a browser would.
	/// </summary>
	public class Browser
	{
		/// <summary>
		/// Redirects are not followed, so tests see the 302 and its Location; the cookies keep one
		/// session across requests.
		/// </summary>
		private readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
		/// <summary>
		/// The URL of the last Get; Post always posts back to it, even after a redirect answer.
		/// </summary>
		private string page;
		public string Html;
		public int Status;
		public string Location;

		public Browser Get(string url)
		{
			page = url;
			return Answer(http.GetAsync(Site.Root + url).Result);
		}

		// posts the form with every field as rendered, the given fields changed, and a
		// submit button pressed (a name without a value in Fields) or an event target
		public Browser Post(string button, params string[] fields)
		{
			var form = Fields();
			for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
			// A name with $, or a name that has no submit input in the page, is treated as a
			// control raising a postback and goes in __EVENTTARGET. Otherwise the button's own
			// name and value are sent, as a pressed submit sends them.
			if (button.Contains('$') || !Regex.IsMatch(Html, "type=\"submit\"[^>]*name=\"" + Regex.Escape(button) + "\""))
				form["__EVENTTARGET"] = button;
			else
				form[button] = Value(button);
			return Answer(http.PostAsync(Site.Root + page, new FormUrlEncodedContent(form)).Result);
		}

		// the link button of the grid row that holds the given text
		public string Link(string rowText, string linkText)
		{
			// The first row that contains rowText and has a link reading linkText wins.
			foreach (Match row in Regex.Matches(Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
				if (row.Value.Contains(rowText))
				{
					// Accepts the postback call with its quotes written either as &#39; or as
					// plain ', and returns whichever group caught the target.
					var m = Regex.Match(row.Value, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + linkText + "<|__doPostBack\\('([^']*)',''\\)\">" + linkText + "<");
					if (m.Success) return m.Groups[1].Value + m.Groups[2].Value;
				}
			throw new Exception("no " + linkText + " in a row with " + rowText);
		}

		public string Value(string name)
		{
			// Takes the first input with that name; an input with no value attribute gives "".
			var m = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
			var v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
			return WebUtility.HtmlDecode(v.Groups[1].Value);
		}

		// the texts of the grid's rows, cell by cell, as "a|b|c"
		public string[] Rows(string grid)
		{
			// Cells are stripped of tags and trimmed, so a link cell reads as its text, for
			// example Select; the header row is included.
			string table = Regex.Match(Html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
			return Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
				.Select(r => string.Join("|", Regex.Matches(r.Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
					.Select(c => Regex.Replace(c.Groups[1].Value, "<[^>]*>", "").Trim())))
				.ToArray();
		}

		/// <summary>
		/// Only matches when id is the input's first attribute.
		/// </summary>
		public bool Checked(string id) => Regex.IsMatch(Html, "<input id=\"" + id + "\"[^>]*checked");

		/// <summary>
		/// Looks only at the first tag whose id matches.
		/// </summary>
		public bool Disabled(string id) => Regex.Match(Html, "<[^>]*id=\"" + id + "\"[^>]*>").Value.Contains("disabled");

		public string Selected(string name)
		{
			var select = Regex.Match(Html, "<select name=\"" + name + "\".*?</select>", RegexOptions.Singleline).Value;
			return WebUtility.HtmlDecode(Regex.Match(select, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		private Dictionary<string, string> Fields()
		{
			var form = new Dictionary<string, string>();
			// Mirrors a browser's form submission: named inputs except submit buttons and disabled
			// ones, with radios and checkboxes only when checked.
			foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
			{
				string type = Regex.Match(m.Value, "type=\"(\\w+)\"").Groups[1].Value;
				string name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
				if (name == "" || type == "submit" || m.Value.Contains("disabled=")) continue;
				if ((type == "radio" || type == "checkbox") && !m.Value.Contains("checked")) continue;
				form[name] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
			}
			foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\"([^>]*)>(.*?)</select>", RegexOptions.Singleline))
			{
				if (m.Groups[2].Value.Contains("disabled")) continue;
				var option = Regex.Match(m.Groups[3].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
				// A select with no selected option posts its first option.
				if (!option.Success) option = Regex.Match(m.Groups[3].Value, "<option value=\"([^\"]*)\"");
				form[m.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
			}
			// Cleared here so that Post sets these only for a control that raises a postback.
			form["__EVENTTARGET"] = "";
			form["__EVENTARGUMENT"] = "";
			return form;
		}

		private Browser Answer(HttpResponseMessage response)
		{
			// Every Get and Post stores the answer here and returns this same Browser.
			Status = (int)response.StatusCode;
			Location = response.Headers.Location?.ToString();
			Html = response.Content.ReadAsStringAsync().Result;
			return this;
		}
	}
}
