using UnityEngine;
using GoogleMobileAds.Api;

// The main menu, which shows the banner, is not part of this level.
public class MainMenuManager : MonoBehaviour {

	public static BannerView bannerView;
}
