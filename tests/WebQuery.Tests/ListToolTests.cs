/*
 * Tests for the list jobs in Translations. Each runs straight on a ListBox built from strings and
 * checks the items left behind. A numbered item reads number, tab, text. Most jobs work on the
 * text alone and, when the flag passed is true, number the result again from 1. The file jobs
 * write to a temporary file, read it back and delete it.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WebQuery.Tests
{
	/// <summary>
	/// The toolbar and file jobs, driven through Translations with the arguments TabbedForm passes:
	/// a tab's list and its numbering flag.
	/// </summary>
	public class ListToolTests
	{
		[Fact]
		public void NumbersToggleOnAndOff()
		{
			ListBox lbx = Ui.list("red shoes", "blue hat");
			// The flag says whether the list is numbered now: false adds numbers and true takes
			// them off.
			Translations.toggleLineNumbers(lbx, false);
			Assert.Equal(new string[] { "1\tred shoes", "2\tblue hat" }, Ui.items(lbx));
			Translations.toggleLineNumbers(lbx, true);
			Assert.Equal(new string[] { "red shoes", "blue hat" }, Ui.items(lbx));
		}

		[Fact]
		public void SortStripsSortsAndRenumbersANumberedList()
		{
			ListBox lbx = Ui.list("pear", "apple", "fig", "kiwi", "lime", "plum", "date", "yam", "nut", "bean", "corn");
			Translations.addLineNumbers(lbx);
			// Eleven items show the numbers are stripped before sorting. Sorting "10\t..." as a
			// string would put it before "2\t...", yet apple comes first and the numbers run 1 to
			// 11 after the sort.
			Translations.sortAlpha(lbx, true);
			Assert.Equal(new string[] { "1\tapple", "2\tbean", "3\tcorn", "4\tdate", "5\tfig", "6\tkiwi", "7\tlime", "8\tnut", "9\tpear", "10\tplum", "11\tyam" }, Ui.items(lbx));

			lbx = Ui.list("pear", "apple");
			Translations.sortAlpha(lbx, false);
			Assert.Equal(new string[] { "apple", "pear" }, Ui.items(lbx));
		}

		[Fact]
		public void ComboAppendsEveryOrderingOfMultiWordItems()
		{
			ListBox lbx = Ui.list("1\tred shoes", "2\that");
			// tumble appends every word ordering of each item with more than one word, the
			// original order included. "red shoes" adds "red shoes" and "shoes red", and
			// single-word "hat" adds nothing.
			Translations.modifyAndAppend(lbx, "tumble", true);
			Assert.Equal(new string[] { "1\tred shoes", "2\that", "3\tred shoes", "4\tshoes red" }, Ui.items(lbx));

			lbx = Ui.list("cheap red shoes");
			// Three words give 3 × 2 × 1 = 6 orderings appended, so there are 7 items with 6
			// distinct ones, the original appearing twice.
			Translations.modifyAndAppend(lbx, "tumble", false);
			Assert.Equal(7, lbx.Items.Count);
			Assert.Equal(6, toSet(lbx).Count);
		}

		private static IDictionary toSet(ListBox lbx)
		{
			// A Hashtable keeps one key per string, so its Count is the number of distinct items.
			Hashtable ht = new Hashtable();
			foreach (string s in lbx.Items)
			{
				ht[s] = true;
			}
			return ht;
		}

		[Fact]
		public void DelimitersAddDashPlusAndJoinedFormsWithoutCopies()
		{
			// As btnDelimeters_Click: three passes, then the copies go.
			ListBox lbx = Ui.list("1\tred shoes", "2\thats", "3\tred-shoes");
			// Each pass rejoins the items that have a space with the given separator. "red shoes"
			// yields "red-shoes", "red+shoes" and "redshoes", while "hats" and "red-shoes" add
			// nothing. removeDuplicates then drops the second "red-shoes".
			Translations.modifyAndAppend(lbx, "-", true);
			Translations.modifyAndAppend(lbx, "+", true);
			Translations.modifyAndAppend(lbx, "", true);
			Translations.removeDuplicates(lbx, true);
			Assert.Equal(new string[] { "1\tred shoes", "2\thats", "3\tred-shoes", "4\tred+shoes", "5\tredshoes" }, Ui.items(lbx));
		}

		[Fact]
		public void MinusNoSpacesAndPlusUseOnlyItemsWithASpace()
		{
			ListBox lbx = Ui.list("shoes", "red shoes");
			// "shoes" has no space, so only "red shoes" yields forms, which are appended in pass
			// order.
			Translations.modifyAndAppend(lbx, "-", false);
			Translations.modifyAndAppend(lbx, "", false);
			Translations.modifyAndAppend(lbx, "+", false);
			Assert.Equal(new string[] { "shoes", "red shoes", "red-shoes", "redshoes", "red+shoes" }, Ui.items(lbx));
		}

		[Fact]
		public void CopiesLeaveOneOfEachItem()
		{
			ListBox lbx = Ui.list("1\that", "2\tshoes", "3\that", "4\that", "5\tshoes", "6\tcap");
			// Copies are judged on the text after the number, since the numbered strings all
			// differ. The first of each is kept and the survivors are renumbered 1 to 3.
			Translations.removeDuplicates(lbx, true);
			Assert.Equal(new string[] { "1\that", "2\tshoes", "3\tcap" }, Ui.items(lbx));
		}

		[Fact]
		public void BracketsAndQuotesWrapOnlyBareItemsAndOnlySelectedOnes()
		{
			// As btnExtras_Click: brackets, then quotes.
			ListBox lbx = Ui.list("1\tred shoes", "2\t\"hat\"", "3\t[cap]");
			// brackets skips items already in quotes or brackets. quotes then skips those as well
			// as the "[red shoes]" just added, so each pass adds one item.
			Translations.modifyAndAppend(lbx, "brackets", true);
			Translations.modifyAndAppend(lbx, "quotes", true);
			Assert.Equal(new string[] { "1\tred shoes", "2\t\"hat\"", "3\t[cap]", "4\t[red shoes]", "5\t\"red shoes\"" }, Ui.items(lbx));

			lbx = Ui.list("red shoes", "hat", "cap");
			// Once an item is selected, only the selected items are wrapped.
			lbx.SetSelected(1, true);
			Translations.modifyAndAppend(lbx, "quotes", false);
			Assert.Equal(new string[] { "red shoes", "hat", "cap", "\"hat\"" }, Ui.items(lbx));
		}

		[Fact]
		public void FrontAndBackAddTheSearchBoxWords()
		{
			// As addWords: the search box text and a space.
			ListBox lbx = Ui.list("1\tshoes", "2\thats");
			// The prefix goes before each item's text and the suffix after it, both behind the
			// number.
			Translations.addExtras(lbx, "cheap" + " ", "", true);
			Translations.addExtras(lbx, "", " " + "online", true);
			Assert.Equal(new string[] { "1\tcheap shoes online", "2\tcheap hats online" }, Ui.items(lbx));
		}

		[Fact]
		public void DeleteWordCutsItOutAndDeleteLineRemovesEveryItemHoldingIt()
		{
			ListBox lbx = Ui.list("1\tRed Shoes", "2\tshoes", "3\tblue hat", "4\tshoes cheap");
			// With the last flag false, the word is cut out of each item ignoring case and its
			// spaces are kept. The text comes back in lower case, the item left empty is dropped
			// and the rest are renumbered.
			Translations.deletions(lbx, "shoes", true, false);
			Assert.Equal(new string[] { "1\tred ", "2\tblue hat", "3\t cheap" }, Ui.items(lbx));

			lbx = Ui.list("1\tred shoes", "2\tblue hat", "3\tshoes", "4\tsnowshoes");
			// With true, every item holding the word is removed, even where it sits inside another
			// word as in "snowshoes".
			Translations.deletions(lbx, "shoes", true, true);
			Assert.Equal(new string[] { "1\tblue hat" }, Ui.items(lbx));
		}

		[Fact]
		public void AppendingResultsDropsTheirCountsAndKeepsNumbering()
		{
			// The search results as btnOverture_Click fills them: "keyword count", numbered; the
			// last is a word pasted into them, which has no count.
			ListBox lbxMain = Ui.list("1\tred shoes 120", "2\tblue hat 40", "3\tcap");
			ListBox lbxTab = Ui.list("1\tboots");
			// Each result is appended without its trailing count, numbered on from the tab's last
			// number, and the results list stays as it was. "cap" has no count and is kept whole.
			Translations.appendToList(lbxMain, lbxTab, true);
			Assert.Equal(new string[] { "1\tboots", "2\tred shoes", "3\tblue hat", "4\tcap" }, Ui.items(lbxTab));
			Assert.Equal(new string[] { "1\tred shoes 120", "2\tblue hat 40", "3\tcap" }, Ui.items(lbxMain));

			lbxTab = Ui.list("boots");
			// With false, the items are appended with no numbers.
			Translations.appendToList(lbxMain, lbxTab, false);
			Assert.Equal(new string[] { "boots", "red shoes", "blue hat", "cap" }, Ui.items(lbxTab));
		}

		[Fact]
		public void SavedListOpensWithItsNameAndItemsWithoutNumbers()
		{
			string strFile = Path.GetTempFileName();
			try
			{
				ListBox lbx = Ui.list("1\tred shoes", "2\tblue hat");
				// The file starts with the name between three asterisks, followed by the items
				// without numbers. The list itself keeps its numbers.
				Translations.saveData(lbx, strFile, true, "Shoes");
				Assert.Equal(new string[] { "***Shoes***", "red shoes", "blue hat" }, File.ReadAllLines(strFile));
				Assert.Equal(new string[] { "1\tred shoes", "2\tblue hat" }, Ui.items(lbx));

				// loadData returns a list whose first item is the name with the asterisks taken
				// off.
				Assert.Equal(new string[] { "Shoes", "red shoes", "blue hat" }, Ui.items(Translations.loadData(strFile)));

				// The search results are saved with an empty name and open as such.
				Translations.saveData(Ui.list(), strFile, true, "");
				Assert.Equal(new string[] { "" }, Ui.items(Translations.loadData(strFile)));
			}
			finally
			{
				File.Delete(strFile);
			}
		}

		[Fact]
		public void SavedProjectListsItsWindowFilesInOrder()
		{
			string strFile = Path.GetTempFileName();
			try
			{
				// As saveProjectToFile joins them.
				Translations.saveProjectData(strFile, "Shop_SRS.txt|Shop_KW1.txt|Shop_KW2.txt");
				// getProjectData splits the line on '|' and returns the file names in their saved
				// order.
				Assert.Equal(new object[] { "Shop_SRS.txt", "Shop_KW1.txt", "Shop_KW2.txt" }, Translations.getProjectData(strFile).ToArray());
			}
			finally
			{
				File.Delete(strFile);
			}
		}
	}
}
