/*
 * Adds a score to the local player's running total on a Social leaderboard. sendScore stores the
 * score and chart ID. _sendToChart then loads the chart and reports the previous total plus the
 * new score, with an empty callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CLeaderboardManager : MonoBehaviour{
	
	public delegate void ActionWithParam();
	
	public ActionWithParam _oCbCompleted;
	public static CLeaderboardManager s_oLeaderboardManager;
	
	private long _iScore;
	private string _szLeaderboardType;
	
	void Start(){
		s_oLeaderboardManager = GetComponent<CLeaderboardManager>() ;
	}
    
    public void sendScore(long iScore,string szLeaderboard){
		_iScore = iScore;
		_szLeaderboardType = szLeaderboard;

		_sendToSpecific();
    }
	
	void _sendToSpecific() {
		print ("SPECIFIC:" + _szLeaderboardType);
		_sendToChart(_iScore,_szLeaderboardType,nullFunc);
	}
	
	private void _sendToChart(long iScore,string szChartName,ActionWithParam oCallback){
		Debug.Log("DEBUG SCORE TO POPULATE");
		
		// The local ID is read when the call is made, before the scores load.
		string[] aPlayerId = new string[]{Social.localUser.id};
		
		ILeaderboard leaderboard = Social.CreateLeaderboard();
		leaderboard.id = szChartName;
		leaderboard.userScope = UserScope.Global;

		Debug.Log("CREATE LEADERBOARD:" + leaderboard.id);
		// The load result is only logged; the branch below depends on localUserScore alone.
		leaderboard.LoadScores(result =>
		{
			Debug.Log("LEADERRESULT:" + result);
			// A player with no score on the chart yet starts from 0. A loaded score of another user
			// sends nothing, and the callback never runs.
			if (leaderboard.localUserScore == null || leaderboard.localUserScore.userID == aPlayerId[0]) {
				long iPrevScore = leaderboard.localUserScore == null ? 0 : leaderboard.localUserScore.value;
				// Example: a stored 1200 and a sent 300 report 1500.
				long iScoreToUpdate = iScore + iPrevScore;

				Debug.Log("iPrevScore:" + iPrevScore);
				Debug.Log("_iScore:" + iScore);
				Debug.Log("iScoreToUpdate:" + iScoreToUpdate);
				Social.ReportScore(iScoreToUpdate, szChartName, success => {
					Debug.Log("_iScoreSUCCESS:" + success);
					// Runs after the report whether it succeeded or not.
					oCallback();
				});
			}
		});
	}
	
	void nullFunc(){}
	
}
