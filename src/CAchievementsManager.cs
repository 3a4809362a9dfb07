/*
 * Reports achievements to the active Social platform. checkAchievements maps an ID to a check that
 * reports 100% progress for that achievement. When their own report returns, the one-card and
 * three-card checks run the master check. The master check loads the player's achievements and
 * reports master only when both of those are completed. The fast check reads a time from the
 * params. Start publishes the component through the static field, so callers must wait until Start
 * has run.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CAchievementsManager : MonoBehaviour {
	
	public static CAchievementsManager s_oAchievementsManager;

	void Start () {
		s_oAchievementsManager = GetComponent<CAchievementsManager>();
	}
	
	private void _debugAchievements(){
		Social.LoadAchievements(achievements => {
			if (achievements.Length > 0) {
				Debug.Log("Got " + achievements.Length + " achievement instances");
				string myAchievements = "My achievements:\n";
				foreach (IAchievement achievement in achievements)
					myAchievements += "\t" + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";
				Debug.Log(myAchievements);
			}
			else
				Debug.Log("No achievements returned");
		});
	}
	
	/// <summary>
	/// IDs outside the five cases fall through and report nothing; aParam is read only for the fast
	/// achievement.
	/// </summary>
	public void checkAchievements(string szID, params object[] aParam){
		switch(szID){
			case settings.ACHIEVEMENTS_ID_WELCOME:
				_checkWelcomeAchievement();
				break;
			case settings.ACHIEVEMENTS_ID_ONE_CARD:
				_checkOneCardAchievement();
				break;
			case settings.ACHIEVEMENTS_ID_THREECARDS:
				_checkThreeCardsAchievement();
				break;
			case settings.ACHIEVEMENTS_ID_MASTER:
				_checkMasterAchievement();
				break;
			case settings.ACHIEVEMENTS_ID_FAST:
				_checkFastAchievement(aParam);
				break;
		}
	}
	
	public void showAchievements(){
		Social.ShowAchievementsUI();
	}
	
	private void _checkWelcomeAchievement(){
		Social.ReportProgress(settings.ACHIEVEMENTS_ID_WELCOME, 100.0, (bool success) => {
		});
	}
	
	private void _checkOneCardAchievement(){
		Social.ReportProgress(settings.ACHIEVEMENTS_ID_ONE_CARD, 100.0, (bool success) => {
			// Runs whether or not the report succeeded, so master is checked against whatever the
			// platform holds afterwards.
			_checkMasterAchievement();
		});
	}
	private void _checkThreeCardsAchievement(){
		Social.ReportProgress(settings.ACHIEVEMENTS_ID_THREECARDS, 100.0, (bool success) => {
			_checkMasterAchievement();
		});
	}
	
	private void _checkMasterAchievement(){
		// Both stay false unless the loaded list holds a completed entry, so an empty list reports
		// nothing.
		bool bOneCard = false;
		bool bThreeCards = false;
		Social.LoadAchievements(achievements => {
			if (achievements.Length > 0) {
				foreach (IAchievement achievement in achievements){
					switch (achievement.id){
						case settings.ACHIEVEMENTS_ID_ONE_CARD:
							bOneCard = achievement.completed;
						break;
						
						case settings.ACHIEVEMENTS_ID_THREECARDS:
							bThreeCards = achievement.completed;
						break;
					}
				}
			}
			
			if(bOneCard){
				if(bThreeCards){
					Social.ReportProgress(settings.ACHIEVEMENTS_ID_MASTER, 100.0, (bool success) => {
					});
				}
			}
		});
	}
	
	private void _checkFastAchievement(params object[] aParam){
		// aParam[0] must be a boxed float for this unboxing cast. Example: 599.5 reports the
		// achievement, 600 does not.
		float fTime = (float)aParam[0];
		if(fTime < 600){
			Social.ReportProgress(settings.ACHIEVEMENTS_ID_FAST, 100.0, (bool success) => {
			});
		}
	}
}
