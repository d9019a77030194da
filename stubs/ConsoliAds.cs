// Stand-in for the ConsoliAds ad SDK: it shows no ad and prints what was asked of it.
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public string rateUsURL;

    public void LogScreen(string screen)
    {
        Debug.Log("ad LogScreen " + screen);
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }
}

public static class ConsoliGSSUtills
{
    public static void showBanner()
    {
        Debug.Log("ad showBanner");
    }

    public static void hideBanner()
    {
        Debug.Log("ad hideBanner");
    }

    public static void showAd(int placeholder)
    {
        Debug.Log("ad showAd " + placeholder);
    }
}
