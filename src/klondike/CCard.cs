/*
 * Represents one playing card on the table: it holds the card's rank, suit, colour and sprite
 * index, swaps between face and back sprites, and drives its own move and flip animations through
 * iTween. A flip first squeezes the card horizontally to 0.1, swaps the sprite in the completion
 * callback, and then scales it back to 1. iTween finds these callbacks by method name on this
 * GameObject, so renaming one silently breaks the chain. Completion handlers report back to
 * CGame.s_oGame to unblock input, place aces, scale depth and reveal the previous card, and a
 * press reaches CGame.pickCard only once _bTurned is true.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System;

namespace klondike {
    public class CCard : MonoBehaviour
    {
    	
    	public delegate void ActionWithParam(params object[] aParam);
    	/// <summary>
    	/// Six callback slots indexed by settings event constants; a slot that was never set stays
    	/// null.
    	/// </summary>
    	private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];

    	private bool _bPlaced;
    	private bool _bValue;
    	/// <summary>
    	/// True once the face has been revealed or the card has come back from a move; _mouseDown
    	/// ignores presses while it is false.
    	/// </summary>
    	private bool _bTurned;
    	
    	/// <summary>
    	/// Compared against "board" in returnInPlace to choose which completion callback runs; init
    	/// starts every card as "deck".
    	/// </summary>
    	private string _szType;
    	private string _szColor;
    	/// <summary>
    	/// String form of an integer index into the card sprites loaded by CCardSpritesheet.
    	/// </summary>
    	private string _szFotogram;
    	
    	private int _iRank;
    	private int _iSuit;
    	private int _iFirstDrag;
    	
    	private int _iDepth;
    	
    	private GameObject _oParentContainer;
    	
    	private SpriteRenderer _oCardSprite;
    	private Sprite _oCardFace;
    	private Sprite _oCardBack;
    	
    	private Vector3 _oOldPos;

    	// Use this for initialization
    	void Start () 
        {
    		
        }

    	/// <summary>
    	/// Must run before any other method, because the sprite renderer and the face and back
    	/// sprites are only looked up here. The card starts face down, unturned and of type "deck".
    	/// Suits 0 and 2 give "red" and every other suit gives "black", so suit 1 gives "black".
    	/// </summary>
    	public void init(Vector3 oPos, GameObject oParentContainer, string szFotogram, int iRank, int iSuit, bool bValueToCalculate) 
    	{
    		
    		_bValue = bValueToCalculate;
    		_oParentContainer = oParentContainer;
    		transform.SetParent(oParentContainer.transform);
    		transform.name = "card_" + szFotogram;
    		_szFotogram = szFotogram;
    		_iRank = iRank;
    		_iSuit = iSuit;
    		_iFirstDrag = 0;
    		_bTurned = false;
    		_szType = "deck";
    		
    		if (_iSuit == 0 || _iSuit == 2) {
    			_szColor = "red";
    		} else {
    			_szColor = "black";
    		}
    		
    	 	// Set after SetParent so that the position is relative to the new container.
    	 	transform.localPosition = oPos;
    		
    		_oCardFace = CCardSpritesheet.getCardSprite(szFotogram);
    		_oCardBack = CCardSpritesheet.getCardBackSprite();
    		
    		_oCardSprite = transform.GetComponent<SpriteRenderer>();
    		
    		_oCardSprite.sprite = _oCardBack;
    	}

    	public void unload()
    	{
    		Destroy(gameObject);
    	}
    	
    	/*
    	 * Save card info.
    	 */
    	public CardInfo saveInfo()
    	{
    		return new CardInfo(_szFotogram, _iRank, _iSuit, _bValue);
    	}
    	
    	/// <summary>
    	/// Only the stored data changes here: _szColor and the face sprite keep the values that
    	/// init computed, while saveInfo returns the new values.
    	/// </summary>
    	public void changeInfo(string szFotogram, int iRank, int iSuit)
    	{
    		_szFotogram = szFotogram;
    		_iRank = iRank;
    		_iSuit = iSuit;
    	}
    	
    	public void instantShow()
    	{
    		// Swaps to the face with no animation or sound and without unblocking the game.
    		_oCardSprite.sprite = _oCardFace;
    	}
    	
    	/*
    	 * Set face up of the card.
    	 */
    	public void setValue() 
    	{
    		// This is the second half of a flip: when called from _onCardShownTurning the card is
    		// already squeezed, so the face is swapped in first and then scaled back to full
    		// width. It needs a "card" entry in CSoundManager.s_aSounds.
    		instantShow();
    		
    		CSoundManager.s_aSounds["card"].Play();
    		
    		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "_onCardSet"));
    	}
    	
    	private void _onCardSet()
    	{
    		// Ends the show sequence by unblocking the input that showCard blocked, then lets
    		// CGame send a freshly revealed ace (rank 1) to its home.
    		cardShown();
    		_aceInPlace();
    	}
    	
    	/*
    	 * If ace is the card calls to put it in his home.
    	 */
    	private void _aceInPlace()
    	{
    		if(_iRank == 1) {
    			CGame.s_oGame.autoMoveAce(this);
    		}
    	}
    	
    	/*
    	 * Set the type of the card: board, deck, placement.
    	 */
    	public void setType(string szType) 
    	{
    		_szType = szType;
    	}
    	
    	/*
    	 * Check the type of the card. 
    	 */
    	public string checkType()
    	{
    		return _szType;
    	}
    	
    	public void setActive(bool bVar)
    	{
    		// The BoxCollider2D is also what makes OnMouseOver fire, so this switches mouse input
    		// for the card on or off.
    		if(bVar) {
    			GetComponent<BoxCollider2D>().enabled = true;
    		} else {
    			GetComponent<BoxCollider2D>().enabled = false;
    		}
    	}
    	
    	public void setVisible(bool bVar)
    	{
    		gameObject.SetActive(bVar);
    	}
    	
    	/*
    	 * Move card.
    	 */
    	public void moveCard(float iX, float iY, float iTime, float iDelay) 
    	{
    		// Keeps the current z so that only x and y animate; setPlaced runs when the move ends,
    		// iDelay plus iTime seconds after the call.
    		iTween.MoveTo(gameObject, iTween.Hash( "position", new Vector3(iX, iY, transform.localPosition.z), "delay", iDelay, "time", iTime, "islocal", true, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "setPlaced"));
    	}
    	
    	/*
    	 * Return the card in the its new position in the board;
    	 */
    	public void returnInPlace(float iX, float iY, float iDepth)
    	{	
    		// Both branches make the same 0.15 s move to (iX, iY, iDepth); only a card of type
    		// "board" skips asking CGame to make the previous card visible.
    		if(_szType == "board") {
    			iTween.MoveTo(gameObject, iTween.Hash( "position", new Vector3(iX, iY, iDepth), "time", 0.15f, "islocal", true, "easetype", "easeOutCubic", "oncompletetarget", gameObject, "oncomplete", "_returnedFromBoard"));
    		}else {
    			iTween.MoveTo(gameObject, iTween.Hash( "position", new Vector3(iX, iY, iDepth), "time", 0.15f, "islocal", true, "easetype", "easeOutCubic", "oncompletetarget", gameObject, "oncomplete", "_returnedFromOtherPlace"));
    		}
    	}
    	
    	
    	private void _returnedFromBoard()
    	{
    		_bTurned = true;
    	}
    	
    	private void _returnedFromOtherPlace()
    	{
    		_bTurned = true;
    		
    		CGame.s_oGame.setPreviousCardVisible();
    	}
    	
    	
    	/*
    	 * Posizionamneto delle carte alle fine del run.
    	 */
    	public void stackInPlace(float iX, float iY, float iDepth)
    	{
    		
    		// Reuses _returnedFromBoard, so stacking a card marks it turned but never reveals a
    		// previous card.
    		iTween.MoveTo(gameObject, iTween.Hash( "position", new Vector3(iX, iY, iDepth), "time", 0.15f, "islocal", true, "easetype", "easeOutCubic", "oncompletetarget", gameObject, "oncomplete", "_returnedFromBoard"));	
    	}
    	
    	public void setPlaced()
    	{
    		_bPlaced = true;
    		// Runs as the completion callback of moveCard; CGame then adjusts this transform for
    		// its depth.
    		CGame.s_oGame.scaleDepth(transform);	
    	}
    	
    	public bool getPlaced() 
    	{
    		return _bPlaced;
    	}
    	
    	/*
    	 * Show card. 
    	 */
    	public void showCard()
    	{
    		// Input stays blocked for the whole flip, until cardShown runs after the scale-back in
    		// setValue finishes.
    		CGame.s_oGame.blockGame(true);
    		
    		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.1f, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "_onCardShownTurning"));
    	}
    	
    	private void _onCardShownTurning()
    	{
    		setValue();
    		// Set while the scale-back is still running, but the game stays blocked until
    		// cardShown.
    		_bTurned = true;
    					
    	}

    	/*
    	 * Hide card. 
    	 */
    	public void hideCard()
    	{
    		// Unlike showCard, hiding does not block the game.
    		iTween.ScaleTo(gameObject, iTween.Hash( "x", 0.1f, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "_onCardHideTurning"));
    	}
    	
    	private void _onCardHideTurning()
    	{
    		setBack();
    	}

    	public void setOldPos(float iX, float iY, float iDepth)
    	{
    		_oOldPos = new Vector3(iX, iY, iDepth);
    	}

    	/*
    	 * Set new card position.
    	 */
    	public void setPos(float iX, float iY, float iDepth)
    	{
    		transform.localPosition = new Vector3(iX, iY, iDepth);
    	}
    	
    	/*
    	 * Set face down of the card.
    	 */
    	public void setBack() 
    	{
    		// Cleared before the animation, so _mouseDown ignores the card while it turns face
    		// down.
    		_bTurned = false;
    		
    		_oCardSprite.sprite = _oCardBack;

    		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "cardHidden"));
    	}
    	
    	public void cardShown() 
    	{
    		CGame.s_oGame.blockGame(false);
    	}
    	
    	public void cardHidden()
    	{
    		// The ON_CARD_HIDE slot holds the callback fired after hiding; nothing else here is notified.
    		if(_aCbCompleted[settings.ON_CARD_HIDE] != null) {
    			_aCbCompleted[settings.ON_CARD_HIDE].Invoke();
    		}
    	}
    	
    	public bool getPointValue()
    	{
    		return _bValue;
    	}
    	
    	public void setPointValue(bool bValue)
    	{
    		_bValue = bValue;
    	}
    	
    	public int getRank()
    	{
    		return _iRank;
    	}
    	
    	public int getSuit()
    	{
    		return _iSuit;
    	}
    	
    	public string getColor()
    	{
    		return _szColor;
    	}
    	
    	public string getFotogram()
    	{
    		return _szFotogram;
    	}
    	
    	public Vector3 getPos()
    	{
    		return transform.localPosition;
    	}
    	
    	public Transform getSprite()
    	{
    		return transform;
    	}
    	
    	public Rect getLogicRect()
    	{
    		Vector3 pos = transform.localPosition;
    		
    		// A 0.86 by 1.34 box whose x starts half a width left of the card; for example, a
    		// position of (1, 2) gives Rect(0.57, 2.67, 0.86, 1.34).
    		return new Rect(pos.x - 0.43f, (transform.localPosition.y + 0.67f), 0.86f, 1.34f);
    	}

    	private void _mouseDown(Vector3 oPos) 
    	{
    		// Face-down cards ignore presses.
    		if (!_bTurned) {
    			return;
    		}
    		
    		// Remembers where the drag started before CGame begins moving the card.
    		_oOldPos = transform.localPosition;

    		//card selection
    		CGame.s_oGame.pickCard(this, oPos);
    	}

    	void OnMouseOver() {
    		// OnMouseOver runs every frame while the pointer is over the collider, and
    		// GetMouseButtonDown is true only on the frame of the press, so one press picks the
    		// card once.
    		if (Input.GetMouseButtonDown(0)) {
    			_mouseDown(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    		}
    	}
    }
}
