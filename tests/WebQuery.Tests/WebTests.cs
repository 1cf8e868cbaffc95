using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Xunit;

namespace WebQuery.Tests
{
	/// <summary>
	/// Starts the web stand-in (stubs/web) and makes it the proxy of every WebClient, as the
	/// start command does through http_proxy.
	/// </summary>
	public class WebStandIn : IDisposable
	{
		private Process prcServer;

		public WebStandIn()
		{
			string strRoot = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(strRoot, "stubs")))
			{
				strRoot = Path.GetDirectoryName(strRoot);
			}
			ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(strRoot, "stubs", "web", "server.py") + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			prcServer = Process.Start(psi);
			string strAddress = prcServer.StandardOutput.ReadLine().Replace("listening on ", "");
			WebRequest.DefaultWebProxy = new WebProxy(strAddress);
		}

		public void Dispose()
		{
			prcServer.Kill();
			WebRequest.DefaultWebProxy = null;
		}
	}

	public class WebTests : IClassFixture<WebStandIn>
	{
		private static void assertMostSearchedFirst(string[] strResults, string strTerm)
		{
			int intLastCount = int.MaxValue;
			int intFound = 0;
			foreach (string strResult in strResults)
			{
				if (strResult == null)
				{
					break;
				}
				string[] strParts = strResult.Split('|');
				Assert.Contains(strTerm, strParts[0]);
				int intCount = int.Parse(strParts[1]);
				Assert.True(intCount <= intLastCount, strResult + " follows a smaller count");
				intLastCount = intCount;
				intFound++;
			}
			Assert.True(intFound > 1);
		}

		[Fact]
		public void SearchGivesKeywordAndCountMostSearchedFirstOrEmptyFirstEntry()
		{
			OvertureTool tool = new OvertureTool();
			// A market whose URL already has a query string, then one without.
			tool.selectTool("Australia");
			assertMostSearchedFirst(tool.performWebQuery("running shoes"), "running shoes");
			Assert.Equal("", tool.performWebQuery("zzyzx quux")[0]);

			tool.selectTool("Germany");
			assertMostSearchedFirst(tool.performWebQuery("insurance"), "insurance");
			Assert.Equal("", tool.performWebQuery("zzyzx")[0]);
		}

		[Fact]
		public void ThreeSearchesInARowInOneMarketAllComeBack()
		{
			// A response left open keeps its connection, and two are allowed a server: the third
			// search would then wait until its request times out and show the connection error.
			OvertureTool tool = new OvertureTool();
			tool.selectTool("France");
			foreach (string strTerm in new string[] { "insurance", "car insurance", "cheap" })
			{
				string[] strResults = null;
				Assert.Empty(Ui.closeFormsDuring(delegate { strResults = tool.performWebQuery(strTerm); }));
				assertMostSearchedFirst(strResults, strTerm);
			}
		}

		[Fact]
		public void EachMarketHasItsOwnUrlAndUnknownNameKeepsTheLastOne()
		{
			// The names are the Edit > Datacenter menu items, which TabbedForm passes as keys.
			string[] strMarkets = { "Australia", "Austria", "Denmark", "Finland", "France", "Germany", "Italy", "Japan", "Korea", "Netherlands", "Norway", "Spain", "Sweden", "Switzerland", "United Kingdom", "United States" };
			OvertureTool tool = new OvertureTool();
			Assert.Equal("http://inventory.overture.com/d/searchinventory/suggestion/", tool.SelectedToolURL);
			System.Collections.Hashtable htUrls = new System.Collections.Hashtable();
			foreach (string strMarket in strMarkets)
			{
				tool.selectTool(strMarket);
				Assert.StartsWith("http://inventory.", tool.SelectedToolURL);
				Assert.False(htUrls.Contains(tool.SelectedToolURL), strMarket + " repeats " + htUrls[tool.SelectedToolURL]);
				htUrls[tool.SelectedToolURL] = strMarket;
			}
			tool.selectTool("Atlantis");
			Assert.Equal("Atlantis", tool.SelectedTool);
			Assert.Equal("http://inventory.overture.com/d/searchinventory/suggestion/", tool.SelectedToolURL);
		}
	}
}
