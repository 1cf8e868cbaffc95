using System;
using System.Net;
using System.Windows.Forms;
using System.IO;

namespace WebQuery
{
	/// <summary>
	/// this class selects the overture data tool to be queried &
	/// designates the URL of the selected tool
	/// submits the user's search and cleans up the returned data
	/// </summary>
	public class OvertureTool
	{
	
		private string strSelectedTool;
		private string strSelectedToolURL;
		private bool blNoOvertureWarning;

		public OvertureTool()
		{
			selectTool("United States");
			blNoOvertureWarning = false;//the user wants to be warned by default
		}
		public string SelectedTool
		{
			get{ return strSelectedTool; }
		}
		public string SelectedToolURL
		{
			get{ return strSelectedToolURL; }
		}
		public bool NoOvertureWarning
		{
			get{ return blNoOvertureWarning; }
			set{ blNoOvertureWarning = value; }
		}
	
		public void selectTool(string country)
		{
			strSelectedTool = country;

			// An unknown country keeps the earlier URL while SelectedTool still changes to the new
			// name.
			switch(strSelectedTool)
			{
				case "Australia":
					strSelectedToolURL = "http://inventory.overture.com/d/searchinventory/suggestion/?mkt=au";
					break;
				case "Austria":
					strSelectedToolURL = "http://inventory.at.overture.com/d/searchinventory/suggestion/";
					break;
				case "Denmark":
					strSelectedToolURL = "http://inventory.overture.com/d/searchinventory/suggestion/?mkt=dk";
					break;
				case "Finland":
					strSelectedToolURL = "http://inventory.overture.com/d/searchinventory/suggestion/?mkt=fi";
					break;
				case "France":
					strSelectedToolURL = "http://inventory.fr.overture.com/d/searchinventory/suggestion/";
					break;
				case "Germany":
					strSelectedToolURL = "http://inventory.de.overture.com/d/searchinventory/suggestion/";
					break;
				case "Italy":
					strSelectedToolURL = "http://inventory.it.overture.com/d/searchinventory/suggestion/";
					break;
				case "Japan":
					strSelectedToolURL = "http://inventory.jp.overture.com/d/searchinventory/suggestion/";
					break;
				case "Korea":
					strSelectedToolURL = "http://inventory.overture.com/d/searchinventory/suggestion/?mkt=kr";
					break;
				case "Netherlands":
					strSelectedToolURL = "http://inventory.nl.overture.com/d/searchinventory/suggestion/";
					break;
				case "Norway":
					strSelectedToolURL = "http://inventory.overture.com/d/searchinventory/suggestion/?mkt=no";
					break;
				case "Spain":
					strSelectedToolURL = "http://inventory.es.overture.com/d/searchinventory/suggestion/";
					break;
				case "Sweden":
					strSelectedToolURL = "http://inventory.overture.com/d/searchinventory/suggestion/?mkt=se";
					break;
				case "Switzerland":
					strSelectedToolURL = "http://inventory.ch.overture.com/d/searchinventory/suggestion/";
					break;
				case "United Kingdom":
					strSelectedToolURL = "http://inventory.uk.overture.com/d/searchinventory/suggestion/";
					break;
				case "United States":
					strSelectedToolURL = "http://inventory.overture.com/d/searchinventory/suggestion/";
					break;
			}
		}
				
		public string[] performWebQuery(string searchTerm)
		{
			WebClient connection = new WebClient();
			StreamReader inputStream = null;	//closed once read, which frees the connection
			string result = "";
			// At most 100 suggestions fit; unused slots stay null.
			string[] finalSuggestions = new string[100];
			//escape the term: spaces between multiple search terms become %20, and characters
			//such as & + # or accented letters stay part of the term
			searchTerm = Uri.EscapeDataString(searchTerm);
			//build the url using the base & the search term
			string strUrl = strSelectedToolURL;
			// Some market URLs already carry a query string, so the term is joined with "&" there
			// and "?" otherwise.
			if(strSelectedToolURL.IndexOf('?') > -1)
			{
				strUrl += "&";
			}
			else
			{
				strUrl += "?";
			}
			strUrl += "term=" + searchTerm;
			try
			{
				// On failure result stays empty, so the parse below finds no table and returns an
				// empty first entry.
				inputStream = new StreamReader( connection.OpenRead(strUrl ));
				result = inputStream.ReadToEnd();
			}
			catch
			{
				MessageBox.Show("Could not establish connection","Search Overture",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			finally
			{
				if(inputStream != null)
				{
					inputStream.Close();
				}
				connection.Dispose();
			} 
			//initialize index # of the first table with suggested search terms
			int iFirstTable = result.IndexOf("<table",0);
			//initialize the index # of the second table, which has suggested search terms
			int iSecondTable = result.IndexOf("<table", iFirstTable + 1);
			//if we do have Overture suggestions, the 2nd iSecondTable is greater than -1
			if(iSecondTable > -1)
			{
				//initialize the index # of the end of the second table
				int iEndSecondTable = result.IndexOf("</table>", iSecondTable) + 8;
				//initialize a substring of the HTML code, which acts as the start of our parsing
				string strResults = result.Substring(iSecondTable, iEndSecondTable - iSecondTable);
				//first, find the index of the beginning of the first data set - where the score for the search term appears
				int iInfo = strResults.IndexOf("<td>");
				int iParseInfo = 0;
				//in case we have HTML formatting w/in the td, we initialize a boolean to check for that/what we have yet to strip
				bool blFormattingCleaned = false;
				string strCleanScore = "";
				//we initialize a counter which counts which suggestion index to store
				int iSuggestionCount = 0;
				// Cells come in pairs: the first holds the count, the second the keyword, stored
				// as "keyword|count".
				while(iInfo > -1)
				{
					//trim off the substring we've already parsed, thus, starting at <td>, because of the +4
					strResults = strResults.Substring(iInfo + 4);
					//set the index of the end of the td tag
					iParseInfo = strResults.IndexOf("</td>");
					if(blFormattingCleaned)
					{	//at this stage, we've hit the second td, which is the suggested value for the above score
						//the colons in the formatted tags keep us from our regular SubString methods in case
						//we wanted to strip the score & its tags, which we do not want
						finalSuggestions[iSuggestionCount] = cleanUp(strCleanScore, strResults.Substring(0,iParseInfo));
						iSuggestionCount++;
						//reset the score & boolean
						strCleanScore = "";
						blFormattingCleaned = false;
					}
					else
					{	//store the "score" so we can much of it's formatting w/ the suggestion
						strCleanScore = strResults.Substring(0,iParseInfo);
						blFormattingCleaned = true;
					}
					//find the next <td>
					iInfo = strResults.IndexOf("<td>");
				}
			}
			else
			{
				finalSuggestions[0] = "";
			}
			return finalSuggestions;
		}
		private string cleanUp(string score, string word)
		{
			score = removeFromString(score, "<font");

				word = removeFromString(word, "<font");
				word = removeFromString(word, "<a").Replace("</a>","");
			

			// Only the first font tag and the first link open tag are removed from each cell.
			return word.Replace("&nbsp;","") + "|" + score.Replace("&nbsp;","");
		}
		private string removeFromString(string sourceString, string toFind)
		{
			int index = sourceString.IndexOf(toFind);
			if(index > -1)
			{
				// Assumes a closing ">" follows; without one endIndex is -1 and Remove throws.
				int endIndex = sourceString.IndexOf(">", index);
				sourceString = sourceString.Remove(index, endIndex - index + 1);
			}
			return sourceString;
		}
	}
}
