// Stand-in for the AdMob ads plug-in: it keeps the calls made to it and shows nothing.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public enum AdSize { BANNER, SMART_BANNER }

	public string ad_unit_id;
	public int ads_requested;
	public int banners_shown;

	public void CreateBanner(string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice)
	{
		ad_unit_id = adUnitId;
	}

	public void RequestAd() { ads_requested++; }
	public void ShowBanner() { banners_shown++; }
}
