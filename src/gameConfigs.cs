/*
 * Loads the game's ad and promotion setup from an XML config, then runs ads, rating prompts and a
 * promo popup as the game moves between pages. The config comes from a primary remote URL, then a
 * backup URL, then a bundled Resources asset. Each loader reads the same nodes: mpad for a menu
 * ad, g<gameXML_ID> whose st attribute is split on '_' into page codes, mg1/mg2 for more-games
 * links, and promo for a clickable popup. checkpages fills the four static page lists from those
 * codes, and runActions replays the matching list through loadActions. Awake publishes the
 * instance through mee and keeps it across scenes, and Update polls the back key and taps on the
 * popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;



using ChartboostSDK;

public class gameConfigs : MonoBehaviour
{
	/// <summary>
	/// Minimum seconds between SHOWADMOB calls; setup also derives requestAt from it, so 90 gives a
	/// preload request 75 seconds after each shown ad.
	/// </summary>
	public int AdmobTimer = 90;


	/// <summary>
	/// Set in Awake, so it is only usable once this object has awoken; gameXML_ID selects the
	/// g&lt;N&gt; node, and 0 is replaced by 1 with an error log.
	/// </summary>
	public static gameConfigs mee; public int gameXML_ID;
	
	private string menuAdImgPath = "";
	public static string menuAdClickLink = "";
	private string backupLink = "https://adconfig.example/mg/allcomman.xml";
	/// <summary>
	/// Set only when the mpad node has need="true"; when false, setup loads the menu level
	/// directly.
	/// </summary>
	private bool needMenuAd = false;

	/// <summary>
	/// PlayerPrefs key; a stored value of "true" suppresses both ad networks, and setup seeds it
	/// with "false" when absent.
	/// </summary>
	public static string NoAdsDone = "noadsdata";
	public static int adMobsCount = 0;
	/// <summary>
	/// Static, so the first-menu LOADADMOB preload in runActions happens once per process, not once
	/// per scene.
	/// </summary>
	private static bool firstTimeAdmob = true;
	/// <summary>
	/// When false, runActions logs and returns without running any page action.
	/// </summary>
	public static bool ForMobile = true;
	

	/// <summary>
	/// Starts at minus the timer so that the first check (Time.time &gt; adshowenAt + AdmobTimer)
	/// passes as soon as Time.time is above 0; setup resets it the same way.
	/// </summary>
	private float adshowenAt = -90;
	private int requestAt = 75;
	public int ratingTimeInSec = 180;
	/// <summary>
	/// Reference time for the rating prompt; setup sets it to the setup time, and each shown prompt
	/// pushes it forward.
	/// </summary>
	private float popUpTiming = 1;
	
	//to staore all actions differnet page wise

	public static List<string> MENUfs = new List<string>();
	/// <summary>
	/// Static lists are only appended to, so a page code repeated in st, such as "11", makes that
	/// action run twice on that page.
	/// </summary>
	public static List<string> INGAMEfs= new List<string>();
	public static List<string> LEVELCOMPLETEfs = new List<string>();
	public static List<string> LEVELFAILfs = new List<string>();
	
	/// <summary>
	/// Page names that callers pass to runActions; any other string matches no branch and does
	/// nothing.
	/// </summary>
	public static string MENU_page = "menupage";
	public static string INGAME_page = "ingamepage";
	public static string LEVELCOMPLETE_page = "levelcompletpage";
	public static string LEVELFAIL_page = "levelfailpage";
	
	//Action setup
	
	public static string ACTION_Rate = "Actionrate";
	public static string ACTION_Promo = "Actionpromo";
	public static bool promoRequire = false;
	public static bool ismoreGamesShowing = false;
	public static string ACTION_Admob = "Actionadmob";
	public static string ACTION_Chart = "Actionchartboost";
	
	
	//imgLinks
	public static string imgLinkTo;
	public static string needChartBoost;
	public static string moregameLinkNormal = "";
	public static string moregamelinkExit = "";
	
	public static string ImgPath = "forshare.png";
	public static string gamePackageID = "com.timuzsolutions.freeball3d2";
	public string gameName = "yourgamename";
	public string localNotifText = "Tap to run now..";
	
	public static AndroidJavaClass jo;
	private string actionn = "";
	private string popupImgLink = "";
	/// <summary>
	/// Shared loop counter used by both checkpages and loadActions.
	/// </summary>
	private int k;
	/// <summary>
	/// Stays null until LoadPopup downloads an image; every popup method checks it before use.
	/// </summary>
	private GameObject popup;
	void Awake () {
	
	DontDestroyOnLoad(gameObject);
		print ("AWAke function called in gameconfigs");
		mee = this;
		
	}
	
	/// <summary>
	/// Tries the primary XML first; on a network or parse error it starts loadBackupUrl and stops,
	/// so the timer, PlayerPrefs and level-loading steps below run on only one of the two paths.
	/// </summary>
	IEnumerator Start () {
		
		
		if (gameXML_ID == 0) {
			
			gameXML_ID = 1;

			Debug.LogError ("Nullll Error...again you forgot to change gameXML_ID..?");
			
		}
		
		
		
		
		
		String pathh = "https://s3-us-west-2.amazonaws.com/xmltimuz/allcomman.xml";
		
		WWW www = new WWW(pathh);
		yield return www;
		
		XmlDocument xmlDoc = new XmlDocument();
		string xmlError = www.error;
		// A parse failure is folded into xmlError so that malformed XML takes the same fallback
		// path as a failed download.
		if (xmlError == null) try { xmlDoc.LoadXml (www.text); } catch (XmlException e) { xmlError = e.Message; }
		if (xmlError == null) {
			
			
			
			
			Debug.Log ("xml taken from S3 server");
			
			
			XmlNode node = xmlDoc.SelectNodes("gameconfigs/mpad")[0];
			if (node.Attributes.GetNamedItem("need").Value == "true") {
				
				
				
				// Portrait games use img1 and landscape games use img2 for the menu ad image.
				if (ImageLoader.mee.isPortraitGame)
				{
					menuAdImgPath = node.Attributes.GetNamedItem("img1").Value;
				}
				else {
					menuAdImgPath = node.Attributes.GetNamedItem("img2").Value;
				}
				
				
				needMenuAd = true;
				menuAdClickLink=node.Attributes.GetNamedItem("linkto").Value;
				
				MonoBehaviour.print("menu link to "+menuAdClickLink);
			
				
				
				
			}
			
			
			
			
			XmlNode node2 = xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0];
			string adSetup=(node2.Attributes.GetNamedItem ("st").Value);
			
			
			// st is split on '_'; for "x_13_2_1", d[1]="13" puts Chartboost on the menu and
			// level-complete pages, d[2]="2" puts the AdMob action in-game, and d[3]="1" enables
			// the promo popup.
			string[] d= adSetup.Split(new char[]{'_'});
			
			if (needMenuAd && d[0]!=null){
				ImageLoader.mee.loadImageForMenuAd (d[0], menuAdImgPath);
			}
			
			
			if (d[1]!=null){
				checkpages(d[1],ACTION_Chart);
			}
			
			
			
			if (d[2]!=null){
				checkpages(d[2],ACTION_Admob);
			}
			
			
			
			XmlNode node3;
			
			
			if (ImageLoader.mee.isPortraitGame)
			{
				
				node3 = xmlDoc.SelectNodes("gameconfigs/mg1")[0];
				
			}else{
				node3 = xmlDoc.SelectNodes("gameconfigs/mg2")[0];
			}
			
			
			moregameLinkNormal=(node3.Attributes.GetNamedItem ("linkto").Value);
			
			moregamelinkExit=(node3.Attributes.GetNamedItem ("exitlinkto").Value);
						
			XmlNode node0 = xmlDoc.SelectNodes("gameconfigs/promo")[0];
			
			
			if (node0.Attributes.GetNamedItem("need").Value=="true")
			{
				
				
				
				
				if (d[3]!=null){
					int tempo;
					// On this path the popup also needs d[3] to parse to 1; a non-numeric value
					// leaves tempo at 0 and no popup is loaded.
					int.TryParse(d[3], out tempo);
					
					if (tempo==1)
					{
					StartCoroutine(LoadPopup (node0.Attributes.GetNamedItem("popupimg").Value));
					popupImgLink=node0.Attributes.GetNamedItem("linkto").Value;
					}
					
				}
				
				
				
				
			}
			//for webviewini
			WebViewTest.mee.InitWebViewWithLinksMirono();
			
			
			
			
			
		}else {
			
			Debug.Log ("Unity XMl ERROR111: " + xmlError);
			
			
			StartCoroutine(loadBackupUrl());
			
			Analytics.gua.sendEventHit("gamexml", "s3error", null, -1);
			yield break;
			
			
			
			
		}
		
		
		
		
		// With AdmobTimer 90 this gives requestAt 75 and adshowenAt -90.
		requestAt=AdmobTimer-15;
		adshowenAt=-AdmobTimer;
		
		popUpTiming=Time.time;
		print ("Pellato(TM) Adsetup_Version_4.5, this Should Be ONE time only ***********balatm.requestAt:"+requestAt+"adshowenAt:"+adshowenAt);
		
		if (ForMobile && ImageLoader.needChartBoost )
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
		

		
		
		if (!PlayerPrefs.HasKey (NoAdsDone)) {
			PlayerPrefs.SetString (NoAdsDone, "false");
		}
		
		if (!PlayerPrefs.HasKey("rated"))
		{
			PlayerPrefs.SetString("rated","false");
		}
		
		
		
		
		// When a menu ad is wanted, this class does not load the menu level itself.
		if(!needMenuAd){
			
			Debug.Log ("balutm No need menuAd going menu");
			Application.LoadLevel (ImageLoader.mee.menuLevelName);
		}
		
		
		
		localnotif();
		
		if(gameName=="gameName")
		{
			
			
			Debug.LogError ("hellloo error gamename not mentioned...");
			
		}
		


	}
	
		/// <summary>
		/// Second step of the fallback chain, with the same parsing as Start. It differs in one
		/// way: the promo popup loads whenever promo need is "true", without checking d[3]. On
		/// failure it calls forlocalXML and then still runs the shared setup steps below.
		/// </summary>
		IEnumerator loadBackupUrl(){
		
		if (gameXML_ID == 0) {
			
			gameXML_ID = 1;
			
			Debug.LogError ("Nullll Error...again you forgot to change gameXML_ID..?");
			
		}
		
		
		WWW www = new WWW(backupLink);
		yield return www;
		
		XmlDocument xmlDoc = new XmlDocument();
		string xmlError = www.error;
		if (xmlError == null) try { xmlDoc.LoadXml (www.text); } catch (XmlException e) { xmlError = e.Message; }
		if (xmlError == null) {
			
			Debug.Log ("xml taken from bribevia server");
			
			XmlNode node = xmlDoc.SelectNodes("gameconfigs/mpad")[0];
			
			if ((node.Attributes.GetNamedItem("need").Value == "true")) {
								
				if (ImageLoader.mee.isPortraitGame)
				{
					menuAdImgPath = node.Attributes.GetNamedItem("img1").Value;
				}
				else {
					menuAdImgPath = node.Attributes.GetNamedItem("img2").Value;
				}
				
				
				needMenuAd = true;
				menuAdClickLink=node.Attributes.GetNamedItem("linkto").Value;
				
				
			MonoBehaviour.print("menu link to "+menuAdClickLink);
				
				
			}
			XmlNode node2 = xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0];
			string adSetup=(node2.Attributes.GetNamedItem ("st").Value);
			
                       string[] d= adSetup.Split(new char[]{'_'});
			

			
			if (needMenuAd && d[0]!=null){
				ImageLoader.mee.loadImageForMenuAd (d[0], menuAdImgPath);
			}

			
			if (d[1]!=null){
				checkpages(d[1],ACTION_Chart);
			}
			
			if (d[2]!=null){
				checkpages(d[2],ACTION_Admob);
			}
			
			
			
			
			
			XmlNode node3;
			
			if (ImageLoader.mee.isPortraitGame)
			{
				
				node3 = xmlDoc.SelectNodes("gameconfigs/mg1")[0];
				
			}else{
				node3 = xmlDoc.SelectNodes("gameconfigs/mg2")[0];
				
			}
			
			
			moregameLinkNormal=(node3.Attributes.GetNamedItem ("linkto").Value);
			
			moregamelinkExit=(node3.Attributes.GetNamedItem ("exitlinkto").Value);

			
			
			XmlNode node0 = xmlDoc.SelectNodes("gameconfigs/promo")[0];
			
			
			if (node0.Attributes.GetNamedItem("need").Value=="true")
			{
				
				
				StartCoroutine(LoadPopup (node0.Attributes.GetNamedItem("popupimg").Value));
				popupImgLink=node0.Attributes.GetNamedItem("linkto").Value;
				
				
				
				
			}
			//for webviewini
			WebViewTest.mee.InitWebViewWithLinksMirono();
			
			
		}else {
			
			
			Debug.Log ("Unity XMl Backup Bribevia ERROR22: " + xmlError);
			
			Analytics.gua.sendEventHit("gamexml", "timuzerror", null, -1);
			
			//Loading From Local Setup
			forlocalXML();

			
			
		}
		
		
		
		
		requestAt=AdmobTimer-15;
		adshowenAt=-AdmobTimer;
		
		popUpTiming=Time.time;
		print ("Pellato(TM) Adsetup_Version_4.5, this Should Be ONE time only ***********balatm.requestAt:"+requestAt+"adshowenAt:"+adshowenAt);
		
		
		
		
		if (ForMobile && ImageLoader.needChartBoost )
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
		
		
		if (!PlayerPrefs.HasKey (NoAdsDone)) {
			PlayerPrefs.SetString (NoAdsDone, "false");
		}
		
		if (!PlayerPrefs.HasKey("rated"))
		{
			PlayerPrefs.SetString("rated","false");
		}
		
		
		if(!needMenuAd){
			
			Debug.Log ("balutm No need menuAd going menu");
			Application.LoadLevel (ImageLoader.mee.menuLevelName);
		}
		
		
		localnotif();
		
		if(gameName=="gameName")
		{
			
			
			Debug.LogError ("hellloo error gamename not mentioned...");
			
		}
		
		

		
	}
	
	
	/// <summary>
	/// Opens a fixed store listing through the market: URI scheme.
	/// </summary>
	public static void buyPro () {
		Application.OpenURL("market://details?id=com.timuzsolutions.transporter3d");
	}
	
	/// <summary>
	/// Shows an ad when the timer has elapsed and no-ads is not set; otherwise it may show the
	/// rating prompt instead, so a rating request can only happen on a call where no ad is shown.
	/// </summary>
	void showAdMobAd () {
		
		print ("balatm showAbMobAd in showAbMobAdFinal");
		
		if ((Time.time > adshowenAt + AdmobTimer) && (PlayerPrefs.GetString (NoAdsDone) != "true")) {
			
			
			// Example: shown at t=100, the next ad is allowed after t=190, and nextRequest fires
			// at t=175 to preload it.
			adshowenAt = Time.time;
			print ("balatm unity showing admob1");
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jo.CallStatic ("SHOWADMOB");
			
			//Request for NextAd at this timing
			Invoke ("nextRequest",requestAt);
			adMobsCount++;
			print ("adMobsCount"+adMobsCount);
			
		} else {
			
			
			print ("balatm showing rating1");
			
			
			if (Time.time>(popUpTiming+ratingTimeInSec) )
			{
				
				if (PlayerPrefs.GetString("rated")=="false")
				{
					jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
					jo.CallStatic ("SHOWRATING");
					
					print ("balatm showing rating2");
					
					
					// With ratingTimeInSec 180, a prompt shown at t=200 sets popUpTiming to 560,
					// so the next prompt waits until after t=740.
					popUpTiming=Time.time+(ratingTimeInSec*2);
					
				}else{
					
					print ("mirono tm already rated..");
					
				}
				
			} else {
				
				print ("balatm no rating popup..");
			}
		}
		
		
		
	}
	
	void nextRequest () {
		jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jo.CallStatic ("LOADADMOB");
		print ("balatm requesteddd admob...");
		
	}
	
	/// <summary>
	/// Escape hides the more-games web view when it is showing, and otherwise calls myStart2.
	/// </summary>
	void forBackKeyCheck () {
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			
			Debug.Log ("unity Clicked...onEscp");
			
			if (WebViewTest.ismoreGamesShowing)
			{
				
				Debug.Log ("unity Hidinggg clicked hidWebView");
				WebViewTest.mee.hidWebView();
				
			}else{
				
				Debug.Log ("unity EEEEEEEEEEEEEscape clicked");
				WebViewTest.mee.myStart2();
				
			}
			
			
			
		}
	}
	
	void localnotif () {
		// Schedules a notification with localNotifText and a delay argument of 3600*24 = 86400.
		new PushNotificationsAndroid().scheduleLocalNotification(localNotifText,3600*24);
		
	}
	
	void Update()
	{
		
		
		
		forBackKeyCheck();
		
		
		if (Input.GetMouseButtonUp(0))
		{
			// A released mouse button or touch is passed to MovementControl as a possible popup
			// click.
			MovementControl(Input.mousePosition);
		}
		
		
		
	}
	
	
	/// <summary>
	/// Runs the page's configured ad actions, sends a GPLUS flag to the Android side and a page
	/// analytics hit, and toggles the popup. The popup is hidden on the menu and in-game pages and
	/// shown on the level-complete and level-fail pages.
	/// </summary>
	public void runActions (string actionn) {
		
		
		
		if (!ForMobile)
		{
			
			print ("runActions..You Don't Have Mobile..?" + actionn);
			return;
		} else {
			
			print ("balatm Running ADActions"+ actionn+" firsttimeAd"+firstTimeAdmob);
		}
		
		
		if  (actionn == MENU_page) {
			
			loadActions(MENUfs);
			
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jo.CallStatic ("GPLUS","false");
			
			Analytics.gua.sendEventHit("pagesn", "Menu", null, -1);
			
			// The first menu visit without no-ads preloads an AdMob ad so that a later SHOWADMOB
			// has one ready.
			if (firstTimeAdmob && PlayerPrefs.GetString(NoAdsDone)!="true")
			{
				jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
				jo.CallStatic ("LOADADMOB");
				
				print ("balatm requesteddd admob...");
				
				firstTimeAdmob=false;
			}

			
			if (popup)
			{
				
				popup.SetActive(false);
				
				
				
			}
			
			
			
			
		} else if (actionn == INGAME_page) {

			loadActions(INGAMEfs);
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jo.CallStatic ("GPLUS","f");
			
			print ("balatm Inmgame...");
			
			if (popup)
			{
				
				popup.SetActive(false);
				
				
				
			}
			
			Analytics.gua.sendEventHit("pagesn", "INGame", null, -1);
			
			
			
		} else if (actionn == LEVELCOMPLETE_page) {
			
			
			loadActions(LEVELCOMPLETEfs);
			print ("balatm in LEVELCOMPLETE_page");
			
			
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jo.CallStatic ("GPLUS","true");
			
			
			if (popup)
			{
				popup.SetActive(true);
				
			}
			
			Analytics.gua.sendEventHit("pagesn", "LComplete", null, -1);
			
			
		} else if (actionn == LEVELFAIL_page) {
			
			
			
			loadActions(LEVELFAILfs);
			print ("balatm in LEVELFAIL_page");
			
			
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jo.CallStatic ("GPLUS","true");
			
			
			if (popup)
			{
				popup.SetActive(true);
				
			}
			
			Analytics.gua.sendEventHit("pagesn", "LFail", null, -1);
			
			
			
			
		}
		
		
	}
	
	/// <summary>
	/// Runs each entry in list order; AdMob goes through showAdMobAd's timer, while Chartboost is
	/// shown on every call unless no-ads is set.
	/// </summary>
	void loadActions (List<string> allActions) {
		
		for (k=0;k<allActions.Count;k++)
		{
			actionn=allActions[k];
			Debug.Log ("unity Run Action****************"+actionn);
			if (actionn == ACTION_Admob ) {
				showAdMobAd();
				
			} else if (actionn == ACTION_Chart ) {
				
				if (PlayerPrefs.GetString(NoAdsDone)!="true")
				{
				Chartboost.showInterstitial (CBLocation.Default);
				}

				
			}
		}

		
	}
	
	public static void moreGames() {
		
		
		WebViewTest.mee.myStart();//for opening webview	
		
	}
	
	
	
	/// <summary>
	/// Each digit of the key adds the action to a page list: 1 for menu, 2 for in-game, 3 for level
	/// complete, 4 for level fail. Other characters are ignored, so "13" adds the action to the
	/// menu and level-complete lists.
	/// </summary>
	void checkpages (string keyys, string actionn) {
		
		
		for (k=0; k<keyys.Length; k++) {
			
			if (keyys[k] == '1') {
				
				print ("balutm Action Menu=" + actionn);
				MENUfs.Add(actionn);
				
				
			} else if (keyys[k] == '2') {
				
				print ("balutm Action Ingame=" + actionn);
				INGAMEfs.Add(actionn);
				
				
			} else if (keyys[k] == '3') {
				
				print ("balutm Action LevelComplete=" + actionn);
				
				LEVELCOMPLETEfs.Add(actionn);
				
				
			} else if (keyys[k] == '4') {
				
				print ("balutm Action Levelfail=" + actionn);
				
				LEVELFAILfs.Add(actionn);
				
				
			}
			
		}
	}
	
	
	/// <summary>
	/// Builds the popup as a persistent GUITexture object only when the download succeeds, and
	/// leaves it inactive until runActions shows it.
	/// </summary>
	IEnumerator LoadPopup(string popupImg) {
		
		Debug.Log ("----- IEnumerator LoadImage----:"+"imgg");
		WWW www = new WWW (popupImg);
		
		yield return www;
		
		if (www.error == null) {
			
			popup= new GameObject ();
			
			DontDestroyOnLoad (popup);
			
			popup.AddComponent ("GUITexture");
			
			// A zero scale together with pixelInset makes the on-screen size depend only on the
			// inset: a square 18% of the screen width.
			popup.transform.localScale = Vector3.zero;
			
			popup.guiTexture.pixelInset = new Rect(0,0,Screen.width *0.18f,Screen.width *0.18f );
			
			
			// GUITexture positions are in viewport units, so x 0.78 and y 0.38 place the corner
			// right of center and below the middle.
			popup.transform.position = new Vector3(0.78f,0.38f,11);
			
			
			popup.guiTexture.texture = www.texture;
			
			popup.SetActive(false);
			
			
		} else {
			
			
			
			MonoBehaviour.print ("balatm popup png NOT loaded=");
			
		}
		
	}
	
	
	/// <summary>
	/// Moves the popup when it exists; zz becomes the z value, which orders GUITexture layers.
	/// </summary>
	public void setPoupPos (float xx, float yy, int zz)
	{
		
		if (popup)
		{
		popup.transform.position = new Vector3(xx,yy,zz);
		}
		
		
	}

	
/// <summary>
/// Resizes the popup to a square whose side is allsize times the screen width, so 0.18 matches the
/// default.
/// </summary>
public void setPoupSize (float allsize)
	{
		
		if (popup)
		{
		popup.guiTexture.pixelInset = new Rect(0,0,Screen.width *allsize, Screen.width *allsize );
			}
		
		
	}

	
	public void hidePoup ()
	{
		
		
		if (popup)
		{
		popup.SetActive(false);
		}
		
		
	}

	/// <summary>
	/// Hides the popup when either of two named scenes loads, so it does not carry over into them
	/// through DontDestroyOnLoad.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		
		
		if (Application.loadedLevelName == "LoadingScene" || Application.loadedLevelName == "cartMenu")
		{
			if (popup)
			{
			popup.SetActive(false);
			}
		}
		
	}
	
	
	void MovementControl (Vector2 position) {
		
		
		// Only an active popup with a texture can be clicked; the tap must fall inside its screen
		// rectangle to open popupImgLink.
		if ( popup!=null &&  popup.guiTexture!=null && popup.activeInHierarchy ){
			
			
			if (popup.guiTexture.GetScreenRect().Contains(position)){
				
				Analytics.gua.sendEventHit("pages", "popupadclick", null, -1);
				
				Application.OpenURL(popupImgLink);
				}
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Last fallback, reading the bundled allcomman asset with the same node layout. Like
	/// loadBackupUrl, it loads the promo popup without the d[3] check. It leaves the timer and
	/// PlayerPrefs setup to its caller.
	/// </summary>
	void forlocalXML () {
		
	TextAsset textAsset = (TextAsset) Resources.Load("allcomman");
	XmlDocument xmlDoc = new XmlDocument();
	xmlDoc.LoadXml (textAsset.text);
	
	
	Debug.Log ("balatmm game xml taken from local..");
	
	
	XmlNode node = xmlDoc.SelectNodes("gameconfigs/mpad")[0];
	
	if ((node.Attributes.GetNamedItem("need").Value == "true")) {
		
		if (ImageLoader.mee.isPortraitGame)
		{
			menuAdImgPath = node.Attributes.GetNamedItem("img1").Value;
		}
		else {
			menuAdImgPath = node.Attributes.GetNamedItem("img2").Value;
		}
		
		needMenuAd = true;
		menuAdClickLink=node.Attributes.GetNamedItem("linkto").Value;
		
		
		MonoBehaviour.print("menu link to "+menuAdClickLink);
		
	}
	
	
	
	
	
	
	XmlNode node2 = xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0];
	string adSetup=(node2.Attributes.GetNamedItem ("st").Value);
	
	
	string[] d= adSetup.Split(new char[]{'_'});
	
	if (needMenuAd && d[0]!=null){
		ImageLoader.mee.loadImageForMenuAd (d[0], menuAdImgPath);
	}
	
	
	if (d[1]!=null){
		checkpages(d[1],ACTION_Chart);
	}
	
	
	
	if (d[2]!=null){
		checkpages(d[2],ACTION_Admob);
	}
	
	
	
	XmlNode node3;
	
	
	
	if (ImageLoader.mee.isPortraitGame)
	{
		
		node3 = xmlDoc.SelectNodes("gameconfigs/mg1")[0];
		
	}else{
		node3 = xmlDoc.SelectNodes("gameconfigs/mg2")[0];
		
	}
	
	
	
	
	moregameLinkNormal=(node3.Attributes.GetNamedItem ("linkto").Value);
	
	moregamelinkExit=(node3.Attributes.GetNamedItem ("exitlinkto").Value);
	
	
	
	XmlNode node0 = xmlDoc.SelectNodes("gameconfigs/promo")[0];
	
	
	if (node0.Attributes.GetNamedItem("need").Value=="true")
	{
		
		StartCoroutine(LoadPopup (node0.Attributes.GetNamedItem("popupimg").Value));
		popupImgLink=node0.Attributes.GetNamedItem("linkto").Value;
		
		
	}
	
	//for webviewini
	WebViewTest.mee.InitWebViewWithLinksMirono();
	
	
	
	
	}
	
}
