// Stand-in for the AppsFlyer plugin (the attribution service is not rebuilt): init keeps the name of
// the object to answer; getConversionData sends it the conversion data that ConversionData holds
// (filled by the caller or a test); with none given nothing is sent.
using UnityEngine;

public static class AppsFlyer
{
    private static string s_szCallbackObject;
    private static bool s_bDebug;
    /// <summary>The JSON that getConversionData delivers; null sends nothing.</summary>
    public static string ConversionData { get; set; }

    /// <summary>In debug the data sent is logged.</summary>
    public static void setIsDebug(bool shouldEnable) => s_bDebug = shouldEnable;

    public static void init(string devKey, string callbackObject) => s_szCallbackObject = callbackObject;

    public static void getConversionData()
    {
        if (ConversionData == null) return;
        if (s_bDebug) Debug.Log("[AppsFlyer] conversion data: " + ConversionData);
        GameObject.Find(s_szCallbackObject)?.SendMessage("didReceiveConversionData", ConversionData);
    }
}
