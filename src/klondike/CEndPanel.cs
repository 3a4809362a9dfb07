/*
 * Runs the end-of-game panel. Awake looks up its child objects by name and wires the restart and
 * quit buttons. show writes the score and best score, updates the stored highscore and reports to
 * the leaderboard and achievement managers. startScene and exitScene animate a darkening overlay
 * and a sliding panel. The fade calls _fadeUpdate by its string name, and exitScene finishes by
 * destroying the panel through unload.
 */
using UnityEngine;
using UnityEngine.UI;

namespace klondike {
    public partial class CEndPanel : MonoBehaviour
    {
       public delegate void ActionWithParam(params object[] aParam);

       private ActionWithParam _oCbCompleted;
    	private Transform _oGeneralPanel;
    	private GameObject _oBlackScreen;
    	private GameObject _oBlockPanel;
    	
    	private Text _oScore;	

    	private Vector3 _pGeneralPanelPos;

    	private void Awake()
    	{
    	    // Transform.Find returns null for a missing child, so renaming any of these children
    	    // makes Awake throw.
    	    _oGeneralPanel = transform.Find("general_panel");
    	    _oBlackScreen = transform.Find("blackscreen").gameObject;
    	    _oBlockPanel = transform.Find("blockpanel").gameObject;

    	    var title = _oGeneralPanel.Find("title").Find("Text").GetComponent<Text>();
    	    title.text = CLang.TEXT_HELP1_PAGE2;
    	    ctl_utils.setTextProps(title, settings.PRIMARY_FONT, settings.PRIMARY_COLOR_FONT, settings.PRIMARY_STROKE_COLOR_FONT);
				
    	    _oScore = _oGeneralPanel.Find("Score").Find("text").Find("Text").GetComponent<Text>();
    	    _oScore.text = "0";
    	    ctl_utils.setTextProps(_oScore, settings.PRIMARY_FONT, settings.PRIMARY_COLOR_FONT, settings.PRIMARY_STROKE_COLOR_FONT);

    	    Transform oButtons = transform.Find("Buttons");
    	    // The listener parameters are ignored; each button simply calls its handler when the
    	    // mouse is released on it.
    	    oButtons.Find("but_restart").GetComponent<CGfxButton>().addEventListener(settings.ON_MOUSE_UP, aParam => onRestart());
    	    oButtons.Find("but_quit").GetComponent<CGfxButton>().addEventListener(settings.ON_MOUSE_UP, aParam => onQuit());
    	}
    	
    	public void unload()
    	{
    		Destroy(gameObject);
    	}
    	
    	public void startScene()
    	{
    		// The block panel stays off while the panel is on screen; exitScene and _onExit turn
    		// it back on during the exit animation.
    		_oBlockPanel.SetActive(false);
    		
    		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
    		// _fadeUpdate receives each interpolated alpha from 0 to 0.7 over 0.5 s and writes it
    		// into the black screen's colour.
    		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));


    		// Resets to the stored start position before sliding to local y 3.84, so every call
    		// replays the same slide.
    		_oGeneralPanel.localPosition = _pGeneralPanelPos;
    		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 3.84f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart"));
    	}
    	
    	public void exitScene()
    	{
    		_oBlockPanel.SetActive(true);
    		iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
    		// The panel slides back to its start y with easeInBack, and at the end iTween calls
    		// unload on this GameObject, which destroys the panel.
    		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", gameObject));
    	}   
    	
    	private void _fadeUpdate(float iValue)
    	{
    		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, iValue);
    	}
    	
    	private void _fadeUpdate2(float iValue)
    	{
    		gameObject.GetComponent<Renderer>().material.color = new Color(1, 1, 1, iValue);
    	}
    	
    	private void _onExit(object[] aParam)
    	{
    		_oBlockPanel.SetActive(true);
    		iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
    		// Same sequence as exitScene, in a signature that takes listener parameters and
    		// ignores them.
    		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", gameObject));
    	}
    	
    	/// <summary>
    	/// Fills in the final score and best score, fades the overlay in to 0.6 over 0.5 seconds,
    	/// slides the panel in, then shows the buttons.
    	/// </summary>
    	public void show(int iScore)
    	{
    	    _oScore.text = iScore.ToString();

    	    // The stored highscore changes only when beaten: with a stored 500, a score of 700
    	    // stores 700 and shows 700 as best, while a score of 300 leaves the best at 500.
    	    if(iScore > Data.s_oData.getHighscore())
    	        Data.s_oData.setHighscore(iScore);
            int iBestScore = Data.s_oData.getHighscore();
        
            TextMesh oKeyText2 = transform.Find("KeyText2").GetComponent<TextMesh>();
            oKeyText2.text = ""+iScore;

            TextMesh oKeyText5 = transform.Find("KeyText5").GetComponent<TextMesh>();
            oKeyText5.text = ""+iBestScore;

            transform.Find("Overlay").GetComponent<CTweenTransform>().addFadingTransform(0,0.6F, 2,0.5F,OnFinishTweenFading);
    	    startScene();

    	    // settings.s_bEasyMode selects the one-card leaderboard and achievements; otherwise
    	    // the three-card ones are used.
    	    if(settings.s_bEasyMode)
    	    {
    	        CLeaderboardManager.s_oLeaderboardManager.sendScore(iScore, settings.LEADERBOARD_ID_ONECARD);
    			CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_ONE_CARD);
            }
    	    else
    	    {
    	        CLeaderboardManager.s_oLeaderboardManager.sendScore(iScore, settings.LEADERBOARD_ID_THREECARDS);
    			CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_THREECARDS);
            }
    					
    		CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_MASTER);
    		 
    		 
    		// The fast achievement is checked against CGame's elapsed time.
    		CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_FAST, CGame.s_oGame.getTimeElaps());
    	}

    	private void OnMouseOver()
    	{
    		// Releasing the mouse over this panel's collider returns to Klondike mode and destroys
    		// the panel at once, without the exit animation.
    		if(Input.GetMouseButtonUp(0)) {
    			CMain.s_oMain.gotoKlondikeMode();
    			unload();
        			
    		}
    	}
    }
}
