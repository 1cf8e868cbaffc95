/*
 * Tests that drive the main TabbedForm through its menus, toolbar, buttons and tab glyphs, and
 * Dispose ends the window after each test. The helpers click menu items by caption and answer
 * dialogs from a timer while an action runs. They also fill the search results and copy them into
 * a new named tab, and press toolbar buttons by sending a mouse release inside their rectangle.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WebQuery.Tests
{
	/// <summary>
	/// Jobs of the main window itself, begun behind the licence check: the activation dialog is
	/// closed as declined, then the declined flag is cleared and the window shown.
	/// </summary>
	public class MainWindowTests : IDisposable
	{
		private TabbedForm tf;

		public MainWindowTests()
		{
			File.Delete("WebQuery.lic");
			Ui.closeFormsDuring(delegate { tf = new TabbedForm(); });
			// Without this reset the declined activation makes the window close itself on load.
			// The field is found by name, so renaming it makes this line throw.
			typeof(TabbedForm).GetField("blCloseNow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tf, false);
			tf.Show();
		}

		public void Dispose()
		{
			tf.Dispose();
		}

		private void clickMenu(string strMenu, string strItem)
		{
			foreach (MenuItem mnuTop in tf.Menu.MenuItems)
			{
				foreach (MenuItem mnu in mnuTop.MenuItems)
				{
					// Captions must match exactly, ampersands included, as in "&Edit". A pair that
					// is not found throws ArgumentException naming it, so a renamed item fails the
					// test.
					if (mnuTop.Text == strMenu && mnu.Text == strItem)
					{
						mnu.PerformClick();
						return;
					}
				}
			}
			throw new ArgumentException(strMenu + " > " + strItem);
		}

		/// <summary>
		/// Runs the action and answers what it asks as the user would: the name dialog gets the
		/// name and OK, a message box its Yes button.
		/// </summary>
		private static void answering(string strName, Action action)
		{
			// A Windows Forms timer ticks on this thread, so it still fires while action waits in
			// a modal dialog's message loop and can press that dialog's buttons.
			Timer tmrAnswer = new Timer();
			tmrAnswer.Interval = 50;
			tmrAnswer.Tick += delegate
			{
				// This is a copy of OpenForms, because pressing OK closes a form and changes the
				// collection during the loop.
				foreach (Form frm in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (frm is frmNameTab && frm.Visible)
					{
						Ui.find<TextBox>(frm, "tbxName").Text = strName;
						Ui.find<Button>(frm, "btnOK").PerformClick();
					}
					foreach (Control ctl in frm.Controls)
					{
						// Any visible form with a button captioned Yes gets it pressed, which
						// answers confirmation boxes.
						if (ctl is Button && ctl.Text == "Yes" && frm.Visible)
						{
							((Button)ctl).PerformClick();
						}
					}
				}
			};
			tmrAnswer.Start();
			action();
			// The timer is disposed once action returns, so no answer fires into later steps.
			tmrAnswer.Dispose();
		}

		/// <summary>
		/// Fills the search results as btnOverture_Click does, presses Copy Over, makes a new
		/// tab and gives the name dialog the name; returns the new tab's list.
		/// </summary>
		private ListBox copyOverIntoNewTab(string strName, params string[] strResults)
		{
			ListBox lbxMain = Ui.find<ListBox>(tf, "lbxMain");
			lbxMain.Items.Clear();
			lbxMain.Items.AddRange(strResults);
			answering(strName, delegate { Ui.find<Button>(tf, "btnCopyOver").PerformClick(); });
			// Copy Over leaves the new tab selected, and its first control is its list.
			return (ListBox)Ui.find<NETabs>(tf, "tabControl1").SelectedTab.Controls[0];
		}

		/// <summary>
		/// A mouse release on the control, as the user's click ends: it makes a list the active
		/// one, or presses a toolbar button.
		/// </summary>
		private static void release(Control ctl, int intX, int intY)
		{
			// OnMouseUp is protected, so it is invoked by reflection to run the control's own
			// release handling without a real mouse.
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, intX, intY, 0) });
		}

		private void pressTool(string strTitle)
		{
			NEToolbar tbr = Ui.find<NEToolbar>(tf, "netToolbar");
			foreach (NEToolbar.ToolbarButton btn in tbr.Buttons)
			{
				if (btn.m_strTitle == strTitle)
				{
					// Aims 13 pixels in from the button's top-left corner, inside its rectangle.
					release(tbr, btn.recButton.Left + 13, btn.recButton.Top + 13);
				}
			}
		}

		[Fact]
		public void CopyOverMakesANamedNumberedTabWithoutTheCounts()
		{
			// The third is a word pasted into the results, which has no count.
			ListBox lbxTab = copyOverIntoNewTab("Shoes", "1\tred shoes 120", "2\tblue hat 40", "3\tboots");
			Assert.Equal("Shoes", lbxTab.Parent.Text);
			// Numbers are kept, counts are dropped, and the pasted word stays whole.
			Assert.Equal(new string[] { "1\tred shoes", "2\tblue hat", "3\tboots" }, Ui.items(lbxTab));
		}

		[Fact]
		public void EditCutTakesEverySelectedItemOfAListLongerThanItsView()
		{
			// Forty items are more than the view shows, so some selected items are scrolled out of
			// sight.
			string[] strResults = new string[40];
			for (int i = 0; i < strResults.Length; i++)
			{
				strResults[i] = (i + 1) + "\tkeyword " + i + " 1";
			}
			ListBox lbxTab = copyOverIntoNewTab("Shoes", strResults);
			clickMenu("&Edit", "Select All");
			clickMenu("&Edit", "Cut");
			// Painting the emptied list must not throw.
			lbxTab.Refresh();
			Assert.Empty(lbxTab.Items);
		}

		[Fact]
		public void EditDeleteRemovesOnlyTheSelectedItemsAndRenumbers()
		{
			ListBox lbxTab = copyOverIntoNewTab("Shoes", "1\ta 1", "2\tb 1", "3\tc 1", "4\td 1", "5\te 1");
			// Items 1 to 3 (b, c, d) are selected, so Delete leaves a and e, renumbered 1 and 2.
			for (int i = 1; i <= 3; i++)
			{
				lbxTab.SetSelected(i, true);
			}
			clickMenu("&Edit", "Delete");
			Assert.Equal(new string[] { "1\ta", "2\te" }, Ui.items(lbxTab));
		}

		[Fact]
		public void EditPasteWithNothingCopiedWarnsAndLeavesTheListAlone()
		{
			ListBox lbxTab = copyOverIntoNewTab("Shoes", "1\tred shoes 120");
			// With an empty clipboard, Paste raises the Clipboard Error box and changes nothing.
			Clipboard.Clear();
			Assert.Equal(new string[] { "Clipboard Error" }, Ui.closeFormsDuring(delegate { clickMenu("&Edit", "Paste"); }));
			Assert.Equal(new string[] { "1\tred shoes" }, Ui.items(lbxTab));
		}

		[Fact]
		public void UndoOfAnEditInTheSearchResultsRestoresThemAndLeavesTheTabAlone()
		{
			ListBox lbxTab = copyOverIntoNewTab("Shoes", "1\tred shoes 120", "2\tblue hat 40");
			ListBox lbxMain = Ui.find<ListBox>(tf, "lbxMain");
			// Releasing the mouse on the results makes them the active list, so Edit acts on them
			// rather than on the tab.
			release(lbxMain, 5, 5);
			lbxMain.SetSelected(0, true);
			clickMenu("&Edit", "Delete");
			Assert.Equal(new string[] { "1\tblue hat 40" }, Ui.items(lbxMain));
			clickMenu("&Edit", "Undo");
			Assert.Equal(new string[] { "1\tred shoes 120", "2\tblue hat 40" }, Ui.items(lbxMain));
			// Undo restores only the list that was edited, and the tab copied earlier is
			// untouched.
			Assert.Equal(new string[] { "1\tred shoes", "2\tblue hat" }, Ui.items(lbxTab));
		}

		[Fact]
		public void UndoOfNumbersTakesTheTabsNumberingBackToo()
		{
			ListBox lbxTab = copyOverIntoNewTab("Shoes", "1\tred shoes 120");
			// Numbers turns the tab's numbering off. After Undo, a second press must turn it off
			// again, which shows the numbering flag came back along with the items.
			pressTool("Numbers");
			Assert.Equal(new string[] { "red shoes" }, Ui.items(lbxTab));
			clickMenu("&Edit", "Undo");
			Assert.Equal(new string[] { "1\tred shoes" }, Ui.items(lbxTab));
			pressTool("Numbers");
			Assert.Equal(new string[] { "red shoes" }, Ui.items(lbxTab));
		}

		[Fact]
		public void UndoAfterAnEarlierTabClosesRestoresTheTabThatWasEdited()
		{
			copyOverIntoNewTab("Hats", "1\tblue hat 40");
			ListBox lbxShoes = copyOverIntoNewTab("Shoes", "1\tred shoes 120", "2\tboots 9");
			lbxShoes.SetSelected(0, true);
			clickMenu("&Edit", "Delete");
			NETabs tabs = Ui.find<NETabs>(tf, "tabControl1");
			tabs.SelectedIndex = 0;
			tabs.Refresh();
			// The name is empty and only the Yes answer matters, which confirms closing the Hats
			// tab.
			answering("", delegate { Ui.clickGlyph(tabs, "recCloseTab"); });
			Assert.Equal(1, tabs.TabCount);
			Assert.Equal("Shoes", tabs.TabPages[0].Text);
			// The edit was made to Shoes at index 1, which moves to index 0 once Hats closes, and
			// Undo must still restore the Shoes list.
			clickMenu("&Edit", "Undo");
			Assert.Equal(new string[] { "1\tred shoes", "2\tboots" }, Ui.items(lbxShoes));
		}

		[Fact]
		public void UsefulLinkGoesToTheBrowserAndTheWindowStaysOpen()
		{
			string strFolder = Path.Combine(Path.GetTempPath(), "webquery-xdg-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			string strLog = Path.Combine(strFolder, "url.txt");
			// A script named xdg-open is put first on PATH and writes the address it receives into
			// url.txt, so the link opens no browser.
			string strScript = Path.Combine(strFolder, "xdg-open");
			File.WriteAllText(strScript, "#!/bin/sh\necho \"$@\" > '" + strLog + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x " + strScript).WaitForExit();
			string strPath = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", strFolder + ":" + strPath);
			try
			{
				clickMenu("Useful &Links", "Translator");
				// Waits up to about five seconds (50 × 100 ms) for the file, then a little longer
				// so the script has finished writing.
				for (int i = 0; i < 50 && !File.Exists(strLog); i++)
				{
					System.Threading.Thread.Sleep(100);
				}
				System.Threading.Thread.Sleep(100);
				Assert.Equal("http://www.keyword-helper.example/translator", File.ReadAllText(strLog).Trim());
				Assert.True(tf.Visible);
				Assert.False(tf.IsDisposed);
			}
			finally
			{
				// PATH is process-wide, so it is put back even when the test fails.
				Environment.SetEnvironmentVariable("PATH", strPath);
				Directory.Delete(strFolder, true);
			}
		}
	}
}
