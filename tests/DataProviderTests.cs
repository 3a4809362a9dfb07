/*
 * Exercises the DataProvider that scene 0 creates on a fresh host start. It covers coin changes
 * and their event, saving through PlayerPrefs, paid game unlocks, the daily bonus countdown, and
 * the user string, media and campaign built from AppsFlyer conversion data. Restart swaps in a new
 * provider, so saved values can be checked from a clean instance.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Coins, unlocks, the daily bonus and attribution through the DataProvider of scene 0.</summary>
public class DataProviderTests
{
    static DataProvider Start()
    {
        EngineHost.Start(typeof(CMain).Assembly);
        return DataProvider.Instance;
    }

    /// <summary>Destroys the provider (it saves) and loads scene 0 again, whose new provider reads what was saved.</summary>
    static DataProvider Restart()
    {
        // Instance is read only after a frame has run the reload.
        UnityEngine.Object.Destroy(DataProvider.Instance.gameObject);
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        return DataProvider.Instance;
    }

    [Fact]
    public void CoinsChangeWithTheirEventAndAreSavedAndReadBack()
    {
        DataProvider oData = Start();
        // A new install starts with 100 coins.
        Assert.Equal(100, oData.CurrencyAmount);
        float fSeen = -1;
        oData.OnChangeCurrency += f => fSeen = f;
        // A zero change does not raise OnChangeCurrency, so fSeen keeps its -1 marker; a real
        // change reports the new total.
        oData.ChangeCurrency(0);
        Assert.Equal(-1, fSeen);
        oData.ChangeCurrency(25);
        Assert.Equal(125, fSeen);
        // A negative amount is ignored, and the total stays at 125.
        oData.SetCurrency(-5);
        Assert.Equal(125, oData.CurrencyAmount);
        oData.SetCurrency(40);
        Assert.Equal(40, fSeen);

        // The pause message alone writes the total to PlayerPrefs.
        oData.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Equal(40, PlayerPrefs.GetFloat(SavedPram.CURRENCY_AMOUNT));
        // Changes made after that save still reach the next provider, because destroying the
        // provider saves too: 40 + 2 = 42.
        oData.ChangeCurrency(2);
        Assert.Equal(42, Restart().CurrencyAmount);
    }

    [Fact]
    public void UnlockIsRefusedWhenCoinsAreShortAndKeptWhenPaid()
    {
        DataProvider oData = Start();
        // Game 0 is free, while game 1 costs more than the starting 100.
        GameConfig oFree = oData.GamesConfigs[0], oSpider = oData.GamesConfigs[1];
        Assert.True(oData.IsGameUnlocked(oFree));
        Assert.False(oData.TryUnlock(oSpider));
        Assert.Equal(100, oData.CurrencyAmount);
        Assert.False(oData.IsGameUnlocked(oSpider));

        // 160 coins cover the unlock and leave 10, so game 1 costs 150. The unlock survives a
        // restart, while game 2 stays locked.
        oData.ChangeCurrency(60);
        Assert.True(oData.TryUnlock(oSpider));
        Assert.Equal(10, oData.CurrencyAmount);
        Assert.True(oData.IsGameUnlocked(oSpider));
        oData = Restart();
        Assert.True(oData.IsGameUnlocked(oData.GamesConfigs[1]));
        Assert.False(oData.IsGameUnlocked(oData.GamesConfigs[2]));
    }

    [Fact]
    public void DailyBonusIsReadyUntilCollectedThenWaitsAPeriodNeverMore()
    {
        DataProvider oData = Start();
        // An estimate of 0 means the bonus is ready now.
        Assert.Equal(0, oData.DailyBonusEstimate);
        // Collecting adds 50 (100 to 150) and starts a wait of one day, 86400 s, less the moments
        // that have passed since.
        oData.CollectDailyBonus();
        Assert.Equal(150, oData.CurrencyAmount);
        Assert.InRange(oData.DailyBonusEstimate, 86398, 86400);

        // The saved collect time is in whole seconds counted from DateTime tick zero. This one
        // lies 100000 s ahead, which would mean more than a day's wait.
        long lFuture = (long)new TimeSpan(DateTime.UtcNow.Ticks).TotalSeconds + 100000;
        UnityEngine.Object.Destroy(oData.gameObject);
        // The frame lets the destroyed provider save before the collect time is overwritten, so
        // that save cannot replace it.
        EngineHost.Frame();
        PlayerPrefs.SetString(SavedPram.DAILY_BONUS_LAST_COLLECT_TIME, lFuture.ToString());
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        // The wait is capped at one period, 86400 s.
        Assert.Equal(86400, DataProvider.Instance.DailyBonusEstimate);
    }

    /// <summary>
    /// With media_source, the parts are media, af_sub1, campaign, af_adset and af_ad, and absent
    /// ones are "0". Without it, ucnt becomes a pipe-joined part holding adset and af_channel, lid
    /// takes af_siteid and aid takes adgroup. Media and campaign then keep their "none".
    /// </summary>
    [Theory]
    [InlineData("{\"media_source\":\"fb\",\"campaign\":\"summer\",\"af_sub1\":\"s1\",\"af_adset\":\"set\",\"adset\":\"A1\",\"af_ad\":\"ad7\"}",
        "uts_fb_utm_s1_ucmp_summer_ucnt_set_lid_0_ofid_0_key_0_aid_ad7", "fb", "summer")]
    [InlineData("{\"adset\":\"A1\",\"af_channel\":\"ch\",\"af_siteid\":\"77\",\"adgroup\":\"g\",\"af_ad\":\"ad7\"}",
        "uts_0_utm_0_ucmp_0_ucnt_aid|A1|source|ch|0_lid_77_ofid_0_key_0_aid_g", "none", "none")]
    public void ConversionDataGivesTheUserStringMediaAndCampaign(string szData, string szUser, string szMedia, string szCampaign)
    {
        DataProvider oData = Start();
        // These statics outlive a host restart, so they are reset to "none" before each case.
        DataProvider.camp = DataProvider.medias = "none";
        string[] aGot = null;
        // The data is set only around the Initial call, so later tests see none.
        AppsFlyer.ConversionData = szData;
        oData.Initial((u, m, c) => aGot = new[] { u, m, c });
        AppsFlyer.ConversionData = null;
        Assert.True(oData.init);
        Assert.Equal(new[] { szUser, szMedia, szCampaign }, aGot);
    }

    [Fact]
    public void NoConversionDataSendsNothing()
    {
        DataProvider oData = Start();
        bool bCalled = false;
        // Without conversion data, Initial neither calls back nor sets init.
        oData.Initial((u, m, c) => bCalled = true);
        Assert.False(bCalled);
        Assert.False(oData.init);
    }
}
