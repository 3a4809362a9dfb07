/*
 * Each test resets through Play.Menu, drives a scene manager, then reads the outcome back through
 * the Social API or Play.Log; Completed gathers the ids of finished achievements.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>Leaderboard and achievements through the managers of scene 1, on the Play Games stand-in.</summary>
public class PlayGamesTests
{
    static string[] Completed()
    {
        IAchievement[] aAll = null;
        // The array is read right after this call, so the result depends on the callback having
        // run before LoadAchievements returns.
        Social.LoadAchievements(a => aAll = a);
        return aAll.Where(a => a.completed).Select(a => a.id).ToArray();
    }

    [Fact]
    public void LeaderboardAddsTheNewScoreToThePlayersPreviousOne()
    {
        Play.Menu();
        CLeaderboardManager.s_oLeaderboardManager.sendScore(300, settings.LEADERBOARD_ID_THREECARDS);
        CLeaderboardManager.s_oLeaderboardManager.sendScore(1200, settings.LEADERBOARD_ID_THREECARDS);
        ILeaderboard oBoard = Social.CreateLeaderboard();
        oBoard.id = settings.LEADERBOARD_ID_THREECARDS;
        // The empty callback works only because localUserScore is read afterwards; the expected
        // value is the sum, 300 + 1200 = 1500.
        oBoard.LoadScores(b => { });
        Assert.Equal(1500, oBoard.localUserScore.value);
        Assert.Equal(Social.localUser.id, oBoard.localUserScore.userID);
    }

    [Fact]
    public void OneCardAndThreeCardsGiveMasterAndShowAchievementsListsThem()
    {
        Play.Menu();
        CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_ONE_CARD);
        CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_MASTER);
        // With only the one-card achievement done, checking master must leave it incomplete.
        Assert.DoesNotContain(settings.ACHIEVEMENTS_ID_MASTER, Completed());
        CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_THREECARDS);
        Assert.Contains(settings.ACHIEVEMENTS_ID_MASTER, Completed());

        CAchievementsManager.s_oAchievementsManager.showAchievements();
        Assert.Contains("[achievement] " + settings.ACHIEVEMENTS_ID_MASTER + " 100%", Play.Log);
    }

    [Theory]
    [InlineData(599.9f, true)]
    [InlineData(600f, false)]
    public void FastIsGivenUnder600Seconds(float fTime, bool bGiven)
    {
        Play.Menu();
        // 599.9 earns the achievement and 600 does not, so exactly 600 seconds is too slow.
        CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_FAST, fTime);
        Assert.Equal(bGiven, Completed().Contains(settings.ACHIEVEMENTS_ID_FAST));
    }
}
