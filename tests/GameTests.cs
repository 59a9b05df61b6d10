/*
 * Runs the game end to end against a local HTTP server and checks the printed lines and static
 * state after each scripted command. Parallel runs are off because the engine loop, PlayerPrefs,
 * the gameConfigs page lists, the served table and Console.Out are all static and shared. The
 * constructor resets that state and captures output before each test. Start serves a config, loads
 * the scene and runs one second, and Run returns only the output of the commands it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as example/ does and drives it with the start's commands;
// the config and images come from an HttpListener on 127.0.0.1 that UNITY_WWW_BASE points at.
public class GameTests : IDisposable
{
	/// <summary>
	/// Maps a request path to its body and is read by the listener thread; a path not in it gets
	/// 404.
	/// </summary>
	static Dictionary<string, string> served = new Dictionary<string, string>();
	static string server = Serve();
	StringWriter output = new StringWriter();
	TextWriter console = Console.Out;

	static string Serve () {
		// Binding port 0 lets the system pick a free port, which is released so HttpListener can
		// take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		// GetContext blocks, so the loop serves one request at a time for the life of the test
		// process.
		Task.Run(() => {
			while (true) {
				HttpListenerContext call = listener.GetContext();
				string body;
				// AbsolutePath drops the query, so only the path is matched.
				if (served.TryGetValue(call.Request.Url.AbsolutePath, out body)) call.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
				else call.Response.StatusCode = 404;
				call.Response.Close();
			}
		});
		return url;
	}

	public GameTests () {
		// WWW rewrites each URL onto this server with the same path and query, so the config's
		// img1 image is fetched as /img1.png.
		Environment.SetEnvironmentVariable("UNITY_WWW_BASE", server);
		Engine.Reset();
		// The page lists are static and would otherwise keep the previous test's actions.
		foreach (List<string> page in Pages()) page.Clear();
		// firstTimeAdmob is private and static, so reflection restores it to true for each test.
		typeof(gameConfigs).GetField("firstTimeAdmob", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		gameConfigs.ForMobile = true;
		WebViewTest.ismoreGamesShowing = false;
		served.Clear();
		// The body is a placeholder; the stub's texture takes only the URL.
		served["/img1.png"] = served["/img2.png"] = served["/promo.png"] = "png";
		Console.SetOut(output);
	}

	public void Dispose () { Console.SetOut(console); }

	static List<string>[] Pages () {
		return new[] { gameConfigs.MENUfs, gameConfigs.INGAMEfs, gameConfigs.LEVELCOMPLETEfs, gameConfigs.LEVELFAILfs };
	}

	/// <summary>
	/// Joins the pages with | in the order menu, in game, level complete, level fail, and each
	/// page's actions with commas. An empty page leaves an empty slot, as in
	/// Actionadmob|||Actionchartboost.
	/// </summary>
	static string PageActions () { return string.Join("|", Pages().Select(page => string.Join(",", page))); }

	static string Config (string st, string mpad) {
		return "<gameconfigs><mpad need=\"" + mpad + "\" img1=\"https://ads.example/img1.png\" img2=\"https://ads.example/img2.png\" linkto=\"https://ads.example/menuad\"/>"
			+ "<g1 st=\"" + st + "\"/><mg1 linkto=\"https://ads.example/more1\" exitlinkto=\"https://ads.example/exit1\"/>"
			+ "<mg2 linkto=\"https://ads.example/more2\" exitlinkto=\"https://ads.example/exit2\"/>"
			+ "<promo need=\"true\" popupimg=\"https://ads.example/promo.png\" linkto=\"https://ads.example/promo\"/></gameconfigs>";
	}

	string Run (params string[] commands) {
		// Clearing first makes the result only what these commands printed.
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Program.Command(command);
		return output.ToString();
	}

	/// <summary>
	/// The config is served under the main path unless path names another, in which case the main
	/// path answers 404.
	/// </summary>
	string Start (string st, string mpad = "false", bool portrait = false, int gameXML_ID = 1, string path = "/xmltimuz/allcomman.xml") {
		served[path] = Config(st, mpad);
		Program.Load(gameXML_ID, portrait);
		return Run("wait 1");
	}

	/// <summary>
	/// Counts literal, non-overlapping matches; Regex.Escape keeps dots in the line from acting as
	/// patterns.
	/// </summary>
	static int Count (string shown, string line) { return Regex.Matches(shown, Regex.Escape(line)).Count; }

	[Fact]
	public void MainServerConfigSetsUpPagesLinksAndReminder () {
		string shown = Start("0_13_234_0", portrait: true, gameXML_ID: 0);
		Assert.Contains("Error: Nullll Error", shown);
		Assert.Equal("Actionchartboost|Actionadmob|Actionchartboost,Actionadmob|Actionadmob", PageActions());
		Assert.Equal("https://ads.example/more1", gameConfigs.moregameLinkNormal);
		Assert.Equal("https://ads.example/exit1", gameConfigs.moregamelinkExit);
		Assert.Equal("false", PlayerPrefs.GetString("noadsdata"));
		Assert.Equal("false", PlayerPrefs.GetString("rated"));
		Assert.Contains("Chartboost.cacheInterstitial Default", shown);
		Assert.Contains("Local notification \"Tap to run now..\" in 86400 s", shown);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void BackupServerServesWhenMainFailsAndStartsOnce () {
		// Serving only the backup path makes the main request fail with 404 first.
		string shown = Start("0_4_1_0", path: "/mg/allcomman.xml");
		Assert.Contains("Analytics event gamexml/s3error", shown);
		Assert.Equal("Actionadmob|||Actionchartboost", PageActions());
		Assert.Equal("https://ads.example/more2", gameConfigs.moregameLinkNormal);
		Assert.Equal(1, Count(shown, "Application.LoadLevel menu"));
		Assert.Equal(1, Count(shown, "Local notification"));
	}

	[Fact]
	public void BundledConfigServesWhenBothServersFail () {
		// Nothing is served for either config path, so both downloads fail.
		Program.Load(1, false);
		string shown = Run("wait 1");
		Assert.Contains("Analytics event gamexml/timuzerror", shown);
		Assert.Equal("Actionchartboost|Actionadmob|Actionchartboost,Actionadmob|Actionadmob", PageActions());
		Assert.Equal("https://adconfig.example/mg/moregames2.html", gameConfigs.moregameLinkNormal);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void PortalPageFromBothServersFallsBackToBundledConfig () {
		// Both servers answer successfully but with an HTML page, which the game must reject in
		// favour of the bundled config.
		served["/xmltimuz/allcomman.xml"] = served["/mg/allcomman.xml"] = "<html><body>Sign in to the Wi-Fi<br></body></html>";
		Program.Load(1, false);
		string shown = Run("wait 1");
		Assert.Contains("Analytics event gamexml/s3error", shown);
		Assert.Contains("balatmm game xml taken from local..", shown);
		Assert.Equal(1, Count(shown, "Application.LoadLevel menu"));
	}

	[Fact]
	public void MenuAdShowsOpensItsLinkThenLoadsMenu () {
		Assert.Contains("GUITexture https://ads.example/img1.png shown", Start("3_1_1_0", "true", portrait: true));
		// The image fills the screen, so 10,10 hits it; the menu must not load within these 2.5 s
		// but must load by 3.5 s.
		Assert.Contains("Application.OpenURL https://ads.example/menuad", Run("click 10 10", "wait 1.5"));
		Assert.Null(Application.loadedLevelName);
		Run("wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuAdImageFailingGoesStraightToMenu () {
		// Removing the second image makes the landscape start's ad download return 404.
		served.Remove("/img2.png");
		Assert.Contains("balatm menu ad NOT loaded=404", Start("3_1_1_0", "true"));
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void PageRunsItsAdsInOrderThenRequestsTheNextAdmobAndMenuRequestsOnce () {
		Start("0_13_234_0");
		string shown = Run("page levelcompletpage");
		Assert.True(shown.IndexOf("Chartboost.showInterstitial") < shown.IndexOf("SHOWADMOB()"));
		Assert.Contains("GPLUS(true)", shown);
		Assert.Contains("Analytics event pagesn/LComplete", shown);
		Assert.DoesNotContain("GUITexture", shown);
		// The next LOADADMOB is expected between 74 and 76 s after the page.
		Assert.DoesNotContain("LOADADMOB", Run("wait 74"));
		Assert.Contains("LOADADMOB", Run("wait 2"));
		shown = Run("page ingamepage");
		Assert.DoesNotContain("SHOWADMOB", shown);
		Assert.Contains("GPLUS(f)", shown);
		shown = Run("page menupage");
		Assert.Contains("GPLUS(false)", shown);
		Assert.Contains("LOADADMOB", shown);
		Assert.DoesNotContain("LOADADMOB", Run("page menupage"));
	}

	[Fact]
	public void NoAdsStopsBothAdsAndForMobileFalseStopsAll () {
		Start("0_1_1_0");
		// Set after Start, so it only affects the pages run afterwards.
		PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
		string shown = Run("page menupage");
		Assert.DoesNotContain("Chartboost", shown);
		Assert.DoesNotContain("ADMOB", shown);
		gameConfigs.ForMobile = false;
		shown = Run("page menupage");
		Assert.DoesNotContain("AndroidJavaClass", shown);
		Assert.DoesNotContain("Analytics", shown);
	}

	[Fact]
	public void RatingAsksOnceTimeHasPassedThenWaitsAndNotWhenRated () {
		Start("0_2_2_0");
		PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
		Assert.Contains("balatm no rating popup..", Run("page ingamepage"));
		Assert.Contains("SHOWRATING", Run("wait 180", "page ingamepage"));
		Assert.DoesNotContain("SHOWRATING", Run("wait 300", "page ingamepage"));
		PlayerPrefs.SetString("rated", "true");
		Assert.Contains("mirono tm already rated..", Run("wait 1000", "page ingamepage"));
	}

	[Fact]
	public void PromoPopupShowsOnEndPagesAndOpensItsLink () {
		Start("0_0_0_1");
		Assert.Contains("GUITexture https://ads.example/promo.png shown", Run("page levelfailpage"));
		string shown = Run("click 400 320");
		Assert.Contains("Analytics event pages/popupadclick", shown);
		Assert.Contains("Application.OpenURL https://ads.example/promo", shown);
		Assert.Contains("hidden", Run("page ingamepage"));
		Assert.Contains("Application.OpenURL", Run("page levelcompletpage", "popup 0 0 0 0.5", "click 10 10"));
		// Loading a level is expected to hide the popup, and the later click then opens nothing.
		Assert.Contains("hidden", Run("level LoadingScene"));
		Assert.DoesNotContain("OpenURL", Run("click 10 10"));
		Assert.Contains("hidden", Run("page levelcompletpage", "hidepopup"));
	}

	[Fact]
	public void MoreGamesThenBackKeyHidesThenShowsExitPage () {
		Start("0_0_0_0");
		Assert.Contains("WebView load https://ads.example/more2", Run("moregames"));
		Assert.Contains("WebView hidden", Run("escape"));
		// The first escape hides the more-games view; a second, with it hidden, loads the exit
		// page.
		Assert.Contains("WebView load https://ads.example/exit2", Run("escape"));
	}

	[Fact]
	public void BuyProOpensTheProGame () {
		// Runs without Start, so no config is served or loaded in this test.
		Assert.Contains("Application.OpenURL market://details?id=com.timuzsolutions.transporter3d", Run("buypro"));
	}
}
