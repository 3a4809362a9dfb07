// Stand-in for the AppsFlyer plugin (the attribution service is not rebuilt): init keeps the name of
// the object to answer; getConversionData sends it the conversion data that ConversionData holds
// (filled by the caller or a test); with none given nothing is sent.
using UnityEngine;

public static class AppsFlyer
{
    private static string s_szCallbackObject;
    public static bool isDebug { get; private set; }
    /// <summary>The JSON that getConversionData delivers; null sends nothing.</summary>
    public static string ConversionData { get; set; }

    public static void setIsDebug(bool shouldEnable) => isDebug = shouldEnable;

    public static void init(string devKey, string callbackObject) => s_szCallbackObject = callbackObject;

    public static void getConversionData()
    {
        if (ConversionData != null) GameObject.Find(s_szCallbackObject)?.SendMessage("didReceiveConversionData", ConversionData);
    }
}
