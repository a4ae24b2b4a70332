// Stand-ins for the ad SDK wrappers (Chartboost, RevMob, banners): they record what was shown, no network.
public static class chartBoostManager
{
	public static int shown;
	public static void showChartboostFullscreen() { shown++; UnityEngine.Debug.Log("[advert] chartboost full screen"); }
}

public static class revmobStatic
{
	public static int shown;
	public static void showFullScreen() { shown++; UnityEngine.Debug.Log("[advert] revmob full screen"); }
}

public static class bannerAdManager
{
	public static bool allowBanners;
}
