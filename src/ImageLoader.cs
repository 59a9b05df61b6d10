/*
 * Downloads an image, shows it full screen for the given seconds, then loads the menu level; a
 * failed download goes straight to the menu. loadImageForMenuAd parses the seconds and starts that
 * coroutine. While the image is active, Update turns a mouse release inside it into an analytics
 * event and opens the click link.
 */
using UnityEngine;
using System.Collections;

public class ImageLoader : MonoBehaviour
{
	public static ImageLoader mee;
	public bool isPortraitGame;
	public string menuLevelName;
	public static bool needChartBoost = true;

	private GameObject menuAdImg;

	void Awake () {

		mee = this;

	}

	public void loadImageForMenuAd (string showSeconds, string imgPath) {

		int seconds;
		// A non-numeric value leaves seconds at 0, so the image is hidden again a frame later.
		int.TryParse (showSeconds, out seconds);
		StartCoroutine (LoadMenuAd (seconds, imgPath));

	}

	IEnumerator LoadMenuAd (int seconds, string imgPath) {

		print ("balatm menu ad loading " + imgPath);
		WWW www = new WWW (imgPath);

		yield return www;

		if (www.error == null) {

			menuAdImg = new GameObject ();
			DontDestroyOnLoad (menuAdImg);
			menuAdImg.AddComponent ("GUITexture");
			menuAdImg.transform.localScale = Vector3.zero;
			menuAdImg.guiTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
			menuAdImg.guiTexture.texture = www.texture;
			menuAdImg.SetActive (true);

			yield return new WaitForSeconds (seconds);

			menuAdImg.SetActive (false);

		} else {

			print ("balatm menu ad NOT loaded=" + www.error);

		}

		Application.LoadLevel (menuLevelName);

	}

	void Update () {

		if (menuAdImg && menuAdImg.activeInHierarchy && Input.GetMouseButtonUp (0) && menuAdImg.guiTexture.GetScreenRect ().Contains (Input.mousePosition)) {

			Analytics.gua.sendEventHit ("pages", "menuadclick", null, -1);
			Application.OpenURL (gameConfigs.menuAdClickLink);

		}

	}
}
