/*
 * Keeps one web view, created hidden by InitWebViewWithLinksMirono, which must run first; myStart
 * and myStart2 show it with the normal or exit link, hidWebView hides it, and ismoreGamesShowing
 * follows its visibility.
 */
using UnityEngine;

public class WebViewTest : MonoBehaviour
{
	public static WebViewTest mee;
	public static bool ismoreGamesShowing = false;

	private WebView webView;

	void Awake () {

		mee = this;

	}

	public void InitWebViewWithLinksMirono () {

		webView = new WebView ();
		webView.SetVisibility (false);

	}

	public void myStart () {

		webView.LoadURL (gameConfigs.moregameLinkNormal);
		webView.SetVisibility (true);
		ismoreGamesShowing = true;

	}

	public void myStart2 () {

		webView.LoadURL (gameConfigs.moregamelinkExit);
		webView.SetVisibility (true);
		ismoreGamesShowing = true;

	}

	public void hidWebView () {

		webView.SetVisibility (false);
		ismoreGamesShowing = false;

	}
}
