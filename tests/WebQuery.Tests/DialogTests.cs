/*
 * xUnit tests that build each small dialog directly, set its controls by name, press its buttons
 * and check the result. They check what the dialog leaves in its public fields, in its
 * DialogResult, in the lists it edits, or in what the press yields. frmFindAndReplace reaches its
 * lists through its Owner. mainWindowWith therefore builds an owner form holding a ListBox named
 * lbxMain and a TabControl named tabControl1.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace WebQuery.Tests
{
	public class DialogTests
	{
		[Fact]
		public void NameTabRefusesEmptyAndTakenNamesAndReturnsChosenOne()
		{
			// The first argument is the proposed name shown in the box, and the array lists names
			// already in use.
			frmNameTab fnt = new frmNameTab("Keywords 2", new string[] { "Search Results", "Keywords 1" });
			TextBox tbxName = Ui.find<TextBox>(fnt, "tbxName");
			Assert.Equal("Keywords 2", tbxName.Text);

			// A name of only a space is refused, as a taken name is. Both presses yield "Name
			// Window" and leave the dialog open.
			tbxName.Text = " ";
			Assert.Equal(new string[] { "Name Window" }, Ui.click(fnt, "btnOK"));
			tbxName.Text = "Search Results";
			Assert.Equal(new string[] { "Name Window" }, Ui.click(fnt, "btnOK"));
			Assert.True(fnt.Visible);

			// An unused name closes the dialog with OK and comes back in strChosenName.
			tbxName.Text = "Shoes";
			Assert.Empty(Ui.click(fnt, "btnOK"));
			Assert.Equal(DialogResult.OK, fnt.DialogResult);
			Assert.Equal("Shoes", fnt.strChosenName);
		}

		[Fact]
		public void PrintOptionsGiveOneWindowByIndexOrAllWindowsWithPageBreaks()
		{
			string[] strWindows = new string[] { "Search Results", "Keywords 1", "Shoes" };
			frmPrintOptions fpo = new frmPrintOptions(strWindows);
			// Index 2 is the third name, "Shoes", so intPrintChoice is 2 and blPrintAllPages is
			// false.
			Ui.find<RadioButton>(fpo, "rbnOneWindow").Checked = true;
			Ui.find<ComboBox>(fpo, "cbxWindow").SelectedIndex = 2;
			Ui.click(fpo, "btnPrint");
			Assert.Equal(DialogResult.Yes, fpo.DialogResult);
			Assert.False(fpo.blPrintAllPages);
			Assert.Equal(2, fpo.intPrintChoice);

			// A fresh dialog starts with All windows checked, so only the page-break box changes
			// here.
			fpo = new frmPrintOptions(strWindows);
			Ui.find<CheckBox>(fpo, "chkSeparatePages").Checked = true;
			Ui.click(fpo, "btnPrint");
			Assert.True(fpo.blPrintAllPages);
			Assert.True(fpo.blSeparatePages);
		}

		/// <summary>
		/// An owner that holds the main window's search results and tab control under their names.
		/// </summary>
		private static Form mainWindowWith(ListBox lbxSearchResults, ListBox lbxTab)
		{
			Form frmOwner = new Form();
			TabControl tabs = new TabControl();
			TabPage page = new TabPage("Keywords 1");
			// The tab list sits on a page of the tab control, while the results list sits straight
			// on the form.
			page.Controls.Add(lbxTab);
			tabs.Controls.Add(page);
			tabs.Name = "tabControl1";
			lbxSearchResults.Name = "lbxMain";
			frmOwner.Controls.Add(tabs);
			frmOwner.Controls.Add(lbxSearchResults);
			return frmOwner;
		}

		[Fact]
		public void FindNextWrapsIgnoringCaseAndLineNumbersAndSaysWhenNothingMatches()
		{
			ListBox lbxTab = Ui.list("1\tRed shoes", "2\tblue hat", "3\tred hat");
			// The second argument picks the list that is searched: 1 here is the tab list, and 0
			// in the next test is the search results. With false, the Replace button is hidden.
			frmFindAndReplace fnr = new frmFindAndReplace(false, 1);
			fnr.Owner = mainWindowWith(Ui.list(), lbxTab);
			Assert.False(Ui.find<Button>(fnr, "btnReplace").Visible);

			// Matching ignores case, so "RED" hits items 0 and 2. The third Find Next wraps back
			// to item 0 and leaves only it selected.
			Ui.find<TextBox>(fnr, "tbxFind").Text = "RED";
			Ui.click(fnr, "btnFindNext");
			Assert.Equal(0, lbxTab.SelectedIndex);
			Ui.click(fnr, "btnFindNext");
			Assert.Equal(2, lbxTab.SelectedIndex);
			Ui.click(fnr, "btnFindNext");
			Assert.Equal(new int[] { 0 }, new System.Collections.ArrayList(lbxTab.SelectedIndices).ToArray(typeof(int)));

			// "2" appears only in a line number, which is not searched, so nothing matches and the
			// press yields "Find".
			Ui.find<TextBox>(fnr, "tbxFind").Text = "2";
			Assert.Equal(new string[] { "Find" }, Ui.click(fnr, "btnFindNext"));
			fnr.Close();
		}

		[Fact]
		public void ReplaceChangesSelectedMatchAndReplaceAllEveryItemKeepingNumbers()
		{
			ListBox lbxMain = Ui.list("1\tred shoes 120", "2\tblue hat 40", "3\tRed hat 10");
			frmFindAndReplace fnr = new frmFindAndReplace(true, 0);
			fnr.Owner = mainWindowWith(lbxMain, Ui.list());
			Ui.find<TextBox>(fnr, "tbxFind").Text = "red";
			Ui.find<TextBox>(fnr, "tbxReplace").Text = "green";

			// Nothing selected: Replace only finds the first match.
			Ui.click(fnr, "btnReplace");
			Assert.Equal("1\tred shoes 120", lbxMain.Items[0]);
			// The second press replaces the match it selected in item 0 and moves the selection on
			// to the next match, item 2.
			Ui.click(fnr, "btnReplace");
			Assert.Equal("1\tgreen shoes 120", lbxMain.Items[0]);
			Assert.Equal(2, lbxMain.SelectedIndex);

			Ui.find<TextBox>(fnr, "tbxFind").Text = "HAT";
			Ui.find<TextBox>(fnr, "tbxReplace").Text = "cap $1";
			// Replace All changes every match in every item, ignoring case, and puts "$1" in as
			// plain text. Numbers and counts stay, and item 0 has no "hat".
			Ui.click(fnr, "btnReplaceAll");
			Assert.Equal(new string[] { "1\tgreen shoes 120", "2\tblue cap $1 40", "3\tRed cap $1 10" }, Ui.items(lbxMain));
			fnr.Close();
		}

		[Fact]
		public void EditBoxReplacesSelectedItemKeepingItsNumber()
		{
			ListBox lbx = Ui.list("1\tred shoes", "2\tblue hat");
			lbx.SelectedIndex = 1;
			// The box shows the selected item without its number, and OK writes the new text back
			// under the same number.
			frmEditBox feb = new frmEditBox(lbx, true);
			TextBox tbxNewValue = Ui.find<TextBox>(feb, "tbxNewValue");
			Assert.Equal("blue hat", tbxNewValue.Text);
			tbxNewValue.Text = "green hat";
			Ui.click(feb, "btnOK");
			Assert.Equal(new string[] { "1\tred shoes", "2\tgreen hat" }, Ui.items(lbx));
		}

		[Fact]
		public void AboutShowsProductAndVersionAndNewsShowsTextReadOnly()
		{
			frmAbout fa = new frmAbout();
			// The name and version come from the program's assembly.
			Assert.Equal("PPC Accelerator" + Environment.NewLine + "Version 1.0.0", Ui.find<Label>(fa, "lblProduct").Text);

			// The given text appears in a read-only box.
			frmPopup fp = new frmPopup("New markets added");
			TextBox tbxNews = Ui.find<TextBox>(fp, "tbxNews");
			Assert.Equal("New markets added", tbxNews.Text);
			Assert.True(tbxNews.ReadOnly);
		}
	}
}
