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
		/// Fills the search results as btnOverture_Click does, presses Copy Over and gives the
		/// name dialog the name; returns the new tab's list.
		/// </summary>
		private ListBox copyOverIntoNewTab(string strName, params string[] strResults)
		{
			Ui.find<ListBox>(tf, "lbxMain").Items.AddRange(strResults);
			Timer tmrAnswer = new Timer();
			tmrAnswer.Interval = 50;
			tmrAnswer.Tick += delegate
			{
				foreach (Form frm in Application.OpenForms)
				{
					if (frm is frmNameTab && frm.Visible)
					{
						Ui.find<TextBox>(frm, "tbxName").Text = strName;
						Ui.find<Button>(frm, "btnOK").PerformClick();
						break;
					}
				}
			};
			tmrAnswer.Start();
			Ui.find<Button>(tf, "btnCopyOver").PerformClick();
			tmrAnswer.Dispose();
			return (ListBox)Ui.find<NETabs>(tf, "tabControl1").SelectedTab.Controls[0];
		}

		[Fact]
		public void CopyOverMakesANamedNumberedTabWithoutTheCounts()
		{
			ListBox lbxTab = copyOverIntoNewTab("Shoes", "1\tred shoes 120", "2\tblue hat 40");
			Assert.Equal("Shoes", lbxTab.Parent.Text);
			Assert.Equal(new string[] { "1\tred shoes", "2\tblue hat" }, Ui.items(lbxTab));
		}

		[Fact]
		public void EditCutTakesEverySelectedItemOfAListLongerThanItsView()
		{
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
			for (int i = 1; i <= 3; i++)
			{
				lbxTab.SetSelected(i, true);
			}
			clickMenu("&Edit", "Delete");
			Assert.Equal(new string[] { "1\ta", "2\te" }, Ui.items(lbxTab));
		}

		[Fact]
		public void UsefulLinkGoesToTheBrowserAndTheWindowStaysOpen()
		{
			string strFolder = Path.Combine(Path.GetTempPath(), "webquery-xdg-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			string strLog = Path.Combine(strFolder, "url.txt");
			string strScript = Path.Combine(strFolder, "xdg-open");
			File.WriteAllText(strScript, "#!/bin/sh\necho \"$@\" > '" + strLog + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x " + strScript).WaitForExit();
			string strPath = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", strFolder + ":" + strPath);
			try
			{
				clickMenu("Useful &Links", "Translator");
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
				Environment.SetEnvironmentVariable("PATH", strPath);
				Directory.Delete(strFolder, true);
			}
		}
	}
}
