using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace WebQuery
{
	public class Translations
	{
		public Translations()
		{
		}
		public static void toggleLineNumbers(ListBox lbxToNumber, bool blAlreadyNumbered)
		{
			if(!blAlreadyNumbered)
			{
				addLineNumbers(lbxToNumber);
			}
			else
			{
				removeLineNumbers(lbxToNumber);
			}
		}
		public static void addLineNumbers(ListBox lbxToNumber)
		{
			Translations.addNumbersFrom(lbxToNumber, 0);
		}
		public static void addNumbersFrom(ListBox lbxToNumber, int startIndex)
		{
			//this goes through the listbox and numbers each item using the format:
			//number	original string
			string strAppend;
			
			// Numbers are one-based from the position, so startIndex 2 gives the third item
			// "3\t...". Items already numbered get a second prefix.
			for(int x = startIndex; x < lbxToNumber.Items.Count ; x++)
			{
				strAppend = (x+1) + "\t";
				lbxToNumber.Items[x] = strAppend + lbxToNumber.Items[x].ToString();
			}
		}
		public static void removeLineNumbers(ListBox lbxToStrip)
		{
			Translations.removeLineNumbersFrom(lbxToStrip, 0);
		}
		public static void removeLineNumbersFrom(ListBox lbxToStrip, int startIndex)
		{
			//this goes through the listbox and removes any numbering used by:
			//number	original string
			//if there is a \t, it strips everything before it
			int iIndexOfTab;

			// An item with no tab has IndexOf -1, so Substring(0) leaves it unchanged.
			for(int x = startIndex ; x < lbxToStrip.Items.Count; x++)
			{
				//find the tab
				iIndexOfTab = lbxToStrip.Items[x].ToString().IndexOf("\t");
				//store just the original string in the listbox
				lbxToStrip.Items[x] = lbxToStrip.Items[x].ToString().Substring(iIndexOfTab+1);
			}
		}

		public static void sortAlpha(ListBox lbxToSort, bool blRemoveNumbers)
		{
			if(blRemoveNumbers)
			{
				removeLineNumbers(lbxToSort);
			}
			//use ArrayLists to sort things for us
			ArrayList listItems = new ArrayList(lbxToSort.Items);
			// ArrayList.Sort uses the default comparer, so numbered items would sort as text ("10"
			// before "2"); numbers are stripped first when asked.
			listItems.Sort();
			//now put them back into the listbox in alphabetical order
			for(int i = 0 ; i < listItems.Count ; i++)
			{
				lbxToSort.Items[i] = listItems[i].ToString();
			}
			if(blRemoveNumbers)
			{
				addLineNumbers(lbxToSort);
			}
		}

		public static void appendToList(ListBox lbxSource, ListBox lbxToAppendTo, bool blRemoveNumbers)
		{
			// The source list is always stripped and renumbered, whatever blRemoveNumbers says.
			removeLineNumbers(lbxSource);
			if(blRemoveNumbers)
			{
				removeLineNumbers(lbxToAppendTo);
			}
			string strWordToAdd;
			for(int x = 0; x < lbxSource.Items.Count; x++)
			{
				// Everything from the last space on is dropped, e.g. "red shoes 120" gives "red
				// shoes"; an item with no space, such as a pasted word, is kept whole.
				strWordToAdd = lbxSource.Items[x].ToString();
				//store just the keyword in case we have an extended list box
				if(strWordToAdd.LastIndexOf(" ") > -1)
				{
					strWordToAdd = strWordToAdd.Substring(0, strWordToAdd.LastIndexOf(" ") );
				}
				
				lbxToAppendTo.Items.Add(strWordToAdd);
			}
			if(blRemoveNumbers)
			{
				addLineNumbers(lbxToAppendTo);
			}
			addLineNumbers(lbxSource);
		}
		public static void modifyAndAppend(ListBox lbxToAppendTo, string functionCode, bool blNumbered)
		{
			//add selected items to temporary a listbox
			ListBox lbxModifyFrom = new ListBox();
			// Selected items are copied before the list is changed, since stripping numbers
			// rewrites the items the selection points to.
			foreach(string str in lbxToAppendTo.SelectedItems)
			{
				lbxModifyFrom.Items.Add(str);
			}
			//if nothing was selected, put all items in lbxModifyFrom
			if(lbxModifyFrom.Items.Count == 0)
			{
				foreach(string str in lbxToAppendTo.Items)
				{
					lbxModifyFrom.Items.Add(str);
				}
			}
			if(blNumbered)
			{
				removeLineNumbers(lbxToAppendTo);
				removeLineNumbers(lbxModifyFrom);
			}
			string strItem;
			//go through the items selected...
			for(int i = 0; i < lbxModifyFrom.Items.Count; i++)
			{
				strItem = lbxModifyFrom.Items[i].ToString();
				//in case we wanna modify the items, do it before we add the new ones
				if (functionCode == "brackets")
				{
					//we make sure the keyword does not already have quotes or brackets around it
					if( (!strItem.StartsWith("\"") || !strItem.EndsWith("\"")) && (!strItem.StartsWith("[") || !strItem.EndsWith("]")) )
					{
						lbxToAppendTo.Items.Add("[" + strItem + "]");
					}
				}
				else if (functionCode == "quotes")
				{
					if( (!strItem.StartsWith("\"") || !strItem.EndsWith("\"")) && (!strItem.StartsWith("[") || !strItem.EndsWith("]")) )
					{
						lbxToAppendTo.Items.Add("\"" + strItem + "\"");
					}
				}
				//if the format code is not empty, put words together in different ways
				else if(lbxModifyFrom.Items[i].ToString().IndexOf(' ') > - 1)
				{
					if(functionCode == "tumble")
					{
						Translations.tumbleWords(lbxToAppendTo, lbxModifyFrom.Items[i].ToString());
					}
					else if(functionCode == "-")
					{
						lbxToAppendTo.Items.Add(lbxModifyFrom.Items[i].ToString().Replace(" ", "-"));
					}
					else if(functionCode == "+")
					{
						lbxToAppendTo.Items.Add(lbxModifyFrom.Items[i].ToString().Replace(" ", "+"));
					}
					else
					{
						lbxToAppendTo.Items.Add(lbxModifyFrom.Items[i].ToString().Replace(" ", ""));
					}
				}
			}
			if(blNumbered)
			{
				addLineNumbers(lbxToAppendTo);
			}
		}

		/// <summary>
		/// Adds every ordering of the words, n! lines for n distinct words, e.g. "a b c" adds six.
		/// </summary>
		public static void tumbleWords(ListBox lbxToAppendTo, string toRearrange)
		{
			//create an array split at the spaces
			string[] words = toRearrange.Split(' ');
			//find the length of the array
			int len = words.Length;
			// The run starts from one empty string and grows one word per level for as many levels
			// as there are words.
			ArrayList lastLevel = new ArrayList();
			lastLevel.Add("");
			lastLevel = GenerateNextLevel(len, lastLevel, new ArrayList(words));

			for(int i = 0 ; i < lastLevel.Count ; i++)
			{
				lbxToAppendTo.Items.Add(lastLevel[i].ToString());
			}
		}

		private static ArrayList GenerateNextLevel(int iLevel, ArrayList alCurrentList, ArrayList alBaseList)
		{
			// If on the last level, we can return to the list up the recursion tree
			if (iLevel < 1)
				return alCurrentList;

			// Create a temporary array list
			ArrayList alResults = new ArrayList();			
			
			// For every item in the current list, we add the base list to the end of it, thus,
			// generating the next level
			foreach(string strCurrent in alCurrentList)
				alResults.AddRange(AddWords(strCurrent, alBaseList));
							
			// call the next level, with one less level to create, the results, and the list of
			// base words
			return GenerateNextLevel(iLevel - 1, alResults, alBaseList);
		}
		
		private static ArrayList AddWords(string strCurrent, ArrayList alBaseList)
		{
			ArrayList alResults = new ArrayList();
			string[] strCurrentWords = strCurrent.Split(' ');

			// Words already in the phrase are skipped, so a repeated word in the input lets its
			// copies stand in for each other and no full-length result is made for it.
			if (strCurrent != "")
				strCurrent = strCurrent + " ";

			// Go over all the list, create result and add it to the result array list
			foreach(string strWord in alBaseList)
			{
				// Ignore the base word already exists in the current word
				if(Array.IndexOf(strCurrentWords, strWord) != -1)
					continue;
				alResults.Add(strCurrent + strWord);
			}
			return alResults;
		}

		public static void removeDuplicates(ListBox lbxSource, bool blNumbered)
		{
			//strip out numbering
			if(blNumbered)
			{
				removeLineNumbers(lbxSource);
			}

			ArrayList indexToRemove = new ArrayList();

			// Each later copy is recorded once; a first copy that was itself marked is not used to
			// mark others, so three equal items mark two indices.
			for(int i = 0; i < lbxSource.Items.Count ; i++)
			{	//store the string we want to check for duplicates
				string toCheck = lbxSource.Items[i].ToString();
				//go through the listbox items
				for(int j = 0 ; j < lbxSource.Items.Count ; j++)
				{	//when we find a match w/ different index numbers, store the second index
					//also, store the index in an array in case there are 3 of the same words
					if(toCheck == lbxSource.Items[j].ToString() && i != j && !indexToRemove.Contains(i))
					{
						indexToRemove.Add(j);
					}
				}
			}
			//sort the array of found duplicate indices
			indexToRemove.Sort();
			//go through the found duplicate Indices
			if(indexToRemove.Count > 0)
			{
				for(int i = 0 ; i < indexToRemove.Count; i++)
				{
					//as we remove each item, the index number shifts, thus, the value to remove must change
					lbxSource.Items.RemoveAt(Int32.Parse(indexToRemove[i].ToString()) - i);
				}
			}
			//add line numbers again
			if(blNumbered)
			{
				addLineNumbers(lbxSource);
			}
		}

		public static void addExtras(ListBox lbxToAlter, string addToStart, string addToEnd, bool blNumbered)
		{
			if(blNumbered)
			{
				removeLineNumbers(lbxToAlter);
			}

			int lbxSize = lbxToAlter.Items.Count;
			string newItem;

			for(int i = 0; i < lbxSize ; i++)
			{
				newItem = addToStart + lbxToAlter.Items[i].ToString() + addToEnd;
				lbxToAlter.Items[i] = newItem;
			}
			if(blNumbered)
			{
				addLineNumbers(lbxToAlter);
			}
		}
		public static void deletions(ListBox lbxToAlter, string wordToDelete, bool blNumbered, bool blDeletePhrase)
		{
			if(blNumbered)
			{
				removeLineNumbers(lbxToAlter);
			}
			string indicesToDelete = "";
			string cleaned = "";
			int index = 0;

			// Matching is against the lowercased item, so wordToDelete must be lowercase to match,
			// and a partly replaced item is stored lowercased.
			for(int i = 0; i < lbxToAlter.Items.Count; i++)
			{
				cleaned = lbxToAlter.Items[i].ToString().ToLower();
				index = cleaned.IndexOf(wordToDelete);
				if(index > -1)
				{
					//if it's the word ADA, it should delete 'ada train', 'hotel ada', and 'ada'
					if(blDeletePhrase)
					{
						// A plain substring match, so "ada" also matches inside a longer word.
						indicesToDelete += i + "|";
					}
					else
					{
					//be sure to include blank spaces in the word if you only want to remove that specific string
						//but, if the phrase = the only item, then remove the whole item
						if(wordToDelete.Length == cleaned.Length)
						{
							indicesToDelete += i + "|";
						}
						//remove just the word/phrase if it is found & not the entire item in the list
						else
						{
							lbxToAlter.Items[i] = cleaned.Replace(wordToDelete, "");
						}
					}
				}
			}
			if( indicesToDelete != "" )
			{
				// Indices are gathered in ascending order, so subtracting i makes up for the items
				// already removed.
				string[] toRemove = indicesToDelete.TrimEnd('|').Split('|');

				for(int i = 0 ; i < toRemove.Length ; i++)
				{
					lbxToAlter.Items.RemoveAt( Int32.Parse(toRemove[i]) - i );
				}
			}

			if(blNumbered)
			{
				addLineNumbers(lbxToAlter);
			}
		}

		//save type of data and name of tab in first line
		//then save data in lbx in subsequent lines
		public static void saveData(ListBox lbxDataToSave, string strFilename, bool blLineNumbers, string strTabName)
		{
			if(blLineNumbers)
			{	//if we have the item numbers, remove before we save
				removeLineNumbers(lbxDataToSave);
			}
			// The file is overwritten; its first line is the tab name wrapped in "***".
			StreamWriter sw = new StreamWriter(strFilename, false);
			//write the kind of tab this is to assure that the file was saved from the query tool
			sw.WriteLine("***" + strTabName + "***");
			for(int i = 0 ; i < lbxDataToSave.Items.Count ; i++)
			{
				sw.WriteLine(lbxDataToSave.Items[i]);
			}
			sw.Close();
			if(blLineNumbers)
			{	//if we had the item numbers, add back in
				addLineNumbers(lbxDataToSave);
			}
		}
		public static ListBox loadData(string strFileName)
		{
			ListBox lbxToFill = new ListBox();
			StreamReader sr = new StreamReader(strFileName);
			
			//first line indicates the type of data and name of tab... useful if we want to save lbx's
			//separately, yet keep the file compatible with the original query tool
			//an empty file gives an empty list, which the caller reports as a read error
			string strFirstLine = sr.ReadLine();
			if(strFirstLine != null)
			{
				lbxToFill.Items.Add(strFirstLine.Replace("***",""));
			}
			//in case nothing is loaded, we don't want the readLines to crash
			if(sr.Peek() != -1)
			{	//continue through the text file
				while(sr.Peek() != -1)
				{
					lbxToFill.Items.Add(sr.ReadLine());
				}
			}
			sr.Close();
			return lbxToFill;
		}
		public static void saveProjectData(string strProjectName, string strFilesAdded)
		{
			//note the files came in this format: [filetype]toolName*FileLoc|[filetype]etc
			string[] projFiles = strFilesAdded.Split('|');
			//start writing the file
			StreamWriter sw = new StreamWriter(strProjectName, false);
			for(int i = 0; i < projFiles.Length; i++)
			{
				sw.WriteLine(projFiles[i]);
			}
			sw.Close();
		}
		public static ArrayList getProjectData(string strProjectName)
		{
			ArrayList returnFiles = new ArrayList();
			//start reading the file
			StreamReader sr = new StreamReader(strProjectName);
			
			//in case nothing is loaded, we don't want the readLines to crash
			if(sr.Peek() != -1)
			{	//continue through the text file
				while(sr.Peek() != -1)
				{
					returnFiles.Add(sr.ReadLine());
				}
			}
			sr.Close();
			return returnFiles;
		}
	}
}
