// Stand-in for the AdColony SDK: no ad service here; each shown ad prints one line.
using System;
using System.Linq;

public static class AdColony
{
    private static string[] zones = new string[0];

    public static Action<bool> OnVideoFinished;

    public static void Configure(string appVersion, string appId, string[] zoneIds)
    {
        zones = zoneIds;
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return zones.Contains(zoneId);
    }

    public static void ShowVideoAd(string zoneId)
    {
        Console.WriteLine("ad: AdColony video");
        OnVideoFinished?.Invoke(true);
    }
}
