using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The menu scene: Play, sound on or off and the choice of controls; after a game over it shows one banner ad.
/// </summary>
public class menu : MonoBehaviour
{
	// Set by setupscene at game over.
	public static bool showAd;

	private IBannerClient banner;

	void Start ()
	{
		if (showAd)
		{
			banner = new BannerClient();
			banner.CreateBannerView("ca-app-pub-0000000000000000/0000000000", new AdSize(320, 50), AdPosition.Bottom);
			banner.LoadAd(new AdRequest());
			banner.ShowBannerView();
			// Cleared so that one game over shows one ad.
			showAd = false;
		}
	}

	void OnGUI ()
	{
		float w = Screen.width / 3;
		float h = Screen.height / 8;
		string controlsName = "";

		if (GUI.Button(new Rect(w, h * 2, w, h), "Play"))
			Application.LoadLevel("game");

		if (GUI.Button(new Rect(w, h * 4, w, h), settings.soundOn ? "Sound on" : "Sound off"))
			settings.soundOn = !settings.soundOn;

		switch (settings.controls)
		{
		case 0:
			controlsName = "joystick";
			break;
		case 1:
			controlsName = "tilt";
			break;
		case 2:
			controlsName = "none";
			break;
		}
		if (GUI.Button(new Rect(w, h * 6, w, h), "Controls: " + controlsName))
			settings.controls = (settings.controls + 1) % 3;
	}
}
