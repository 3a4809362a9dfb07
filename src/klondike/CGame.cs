/*
 * Runs one Klondike solitaire game. It deals 52 shuffled card objects, keeps the tableau in a 19
 * by 7 grid of cells, the stock and waste in _aDeckCard, and the next foundation rank for each
 * suit in _aCurRank. Input comes in three steps: pickCard from a touched card, dragCard every
 * frame, and releaseCard on mouse-up. A pick hides or unloads the touched cards and drags clones
 * in _aStackCard, and a release tries a foundation, then an empty column for a king, then the
 * exposed card of a column. Placements update grid status, remove stock cards, reveal hidden cards
 * through _checkBoard and score through _calculateScore, while Update paces the opening reveal,
 * the clock and the time penalty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;


namespace klondike
{
    public class CGame : MonoBehaviour
    {

        //GENERAL
        public static CGame s_oGame = null;
        /// <summary>
        /// Running score; updateScore never lets it drop below zero, and the on-screen value lags
        /// until a popup's tween ends.
        /// </summary>
        private int _iScore;
        /// <summary>
        /// Seconds since the last time penalty; Update sets it back to 0 once it passes 30.
        /// </summary>
        private float _iTimer;
        /// <summary>
        /// Play time in seconds shown on screen, capped at 5999.
        /// </summary>
        private float _iTimeElaps;
        private int _iCardPoints;
        private bool _bStartGame;


        //RUNTIME SETTING
        private Vector3 _iCurPos;
        /// <summary>
        /// Pointer position minus the picked card's position at pick time, so the grab point stays
        /// under the pointer while dragging.
        /// </summary>
        private Vector2 _iMouseOffset;
        /// <summary>
        /// While set, picks and stock turns are ignored; pickCard and both turn handlers set it,
        /// and releaseCard, autoMoveAce, the end of dealing and blockGame clear it.
        /// </summary>
        private bool _bBlock=true;
        private bool _bTouchActive;
        /// <summary>
        /// Set when a foundation or king placement succeeds during one releaseCard, so column
        /// matching is skipped; releaseCard clears it at the end.
        /// </summary>
        private bool _bBoardSnapped;
        private bool _bSecondStage;//Seconda fase pulizia mazzo destro
        /// <summary>
        /// Z value handed out by scaleDepth; the single-card turn resets it to 0 at the start of
        /// each pass.
        /// </summary>
        private float _iDepth;
        private float _iStackCard;//distanza per pila di carte
        /// <summary>
        /// Frame counter that paces the reveal of the dealt columns in Update.
        /// </summary>
        private int _iCont;
        private bool _bInitGame=true;
        /// <summary>
        /// Index in _aDeckCard of the waste card that may be played; starting at -1 makes the first
        /// single-card turn wrap to the top of the stock.
        /// </summary>
        private int _iTurnCardCont;
        /// <summary>
        /// Reset to 2 on every three-card turn and lowered by _setActiveCard, so the next turn
        /// knows how many cards of the previous group are still showing.
        /// </summary>
        private int _iCurActiveCard;//Carte sopra la carta attiva (effetto game too easy)
        /// <summary>
        /// Index into _aCardDeck3Index of the next group to turn; -1 makes the next click rebuild
        /// the groups from the current stock.
        /// </summary>
        private int _iDeck3Cont;//conta in base ai 3 turn
        private int[] _aBackCard;//0=backred,1=gold,2=greydark,3=lightgrey,4=orange,5=purple,6=yellow

        //BOARD SETTING
        private Rect[] _aSnapKing;
        /// <summary>
        /// Next rank each foundation accepts, indexed by suit; 1 is the ace, and 14 on all four
        /// piles ends the game.
        /// </summary>
        private int[] _aCurRank;
        /// <summary>
        /// Next rank per suit that still pays foundation points; it only ever rises.
        /// </summary>
        private int[] _aScoreSuit;
        private Vector2[]  _aCardStartPos;
        private Vector2[] _aSuitPos;
        /// <summary>
        /// Index 0 is the stock pile; 1 to 3 are the waste slots that turned cards fan into.
        /// </summary>
        private Vector2[] _aDeckPos;
        private Rect[] _aSuitRect;
        /// <summary>
        /// Tableau cells by [row, column], with status 0 empty, 1 face-down and 2 face-up; 19 rows
        /// fit six hidden cards under a full run of 13.
        /// </summary>
        private CGridMatrixCell[,] _aGridMatrix;
        /// <summary>
        /// Grid cell where the last board pick or auto-moved card started; releases and _checkBoard
        /// use its column to clear cells and reveal.
        /// </summary>
        private logicPosition _oStartLogicCardPos;

        //OBJECTS
        private GameObject _oCardContainer;
        private CClickArea _oDeckArea;
        /// <summary>
        /// All 52 cards in shuffled order; 24 to 51 are dealt to the tableau and 0 to 23 form the
        /// stock.
        /// </summary>
        private CCard[] _aCard;
        /// <summary>
        /// Hidden original of a dragged stock or foundation card, shown again by
        /// setPreviousCardVisible.
        /// </summary>
        private CCard _oTempCard;
        private List<CCard> _aDeckCard;
        /// <summary>
        /// Clones that follow the pointer; index 0 is the picked card, and the rest are the cards
        /// below it in its column.
        /// </summary>
        private List<CCard> _aStackCard;
        /// <summary>
        /// For each group of three, the highest _aDeckCard index it starts from, in ascending
        /// order.
        /// </summary>
        private List<int> _aCardDeck3Index;




        void Start()
        {
            s_oGame = this;
            _bInitGame = true;
            _bBlock = true;
       
            _bBoardSnapped = false;
            _bStartGame = false;
            _bSecondStage = false;

            CSoundManager.s_aSounds["card_dealing"].Play();
        
            //CARD SETTINGS
            _aCard = new CCard[52];
            _aDeckCard = new List<CCard>();
            _aStackCard = new List<CCard>();

            _aScoreSuit = new int[4];
            for(int i=0;i<4;i++)
            {
                _aScoreSuit[i] =  1;
            }
            
            _aCurRank = new int[4];
            for(int i=0;i<4;i++)
            {
                  _aCurRank[i]= 1;
            }

            
            // A zero-size Rect has no overlap area, so a king can only land on a column whose zone
            // _checkBoard or _snapOnBoardKing has opened.
            _aSnapKing = new Rect[7] ;
            for(int i=0;i<7;i++)
            {
                _aSnapKing[i] = new Rect();
            }

            _aBackCard = new int[7] ;
            for(int i=0;i<7;i++)
            {
               _aBackCard[i] = i;
            }
                
           
            _iScore=0;
            _iTimer =0;
            _iTimeElaps=0;
            _iCardPoints = 10;
            _iDepth = 0;
            // Vertical gap between cards in a fanned column and between dragged cards.
            _iStackCard = 0.26f;
            _iCont = 0;
            // The -1 values make the first single-card turn wrap to the top of the stock and the
            // first three-card turn build its groups.
            _iTurnCardCont =-1;
            _iDeck3Cont =-1;
            // Two more cards of a fresh three-card group sit above the playable one.
            _iCurActiveCard =2;



            //LAYOUT SETTINGS
            //cards layout
            float fYDepth = 0.11f;
            int iIndex = 0;

            // Slot for row r, column c (c at least r) is x = 6.24 + 1.11c, y = 5.38 - 0.11r. Slots
            // are filled row by row, so 0 to 6 are the tops of columns 0 to 6, which the king snap
            // relies on, and slot 7 is row 1, column 1.
            _aCardStartPos = new Vector2[28];
            for(int row=0;row<7;row++)
            {
                for(int col=row;col<7 ;col++)
                {
                    _aCardStartPos[iIndex] = new Vector2(6.24f+col*111/100f,5.38f-(row*fYDepth));
                    iIndex++;
                }
            }


        
            float fDeckSuitY=3.15f;

            // Pile i accepts suit i only, because _snapOnSuit requires the pile index to equal the
            // suit.
            _aSuitPos = new Vector2[4];
            _aSuitPos[0] = new Vector2(3.12f,fDeckSuitY);
            _aSuitPos[1] = new Vector2(4.23f,fDeckSuitY);
            _aSuitPos[2] = new Vector2(3.12f,1.58f);
            _aSuitPos[3] = new Vector2(4.23f,1.58f);




            _aSuitRect = new Rect[_aSuitPos.Length];
            for (int i = 0; i < _aSuitPos.Length; i++)
            {
                // Hit box is 0.86 wide by 1.34 tall, with the stored y 0.67 above the pile centre.
                _aSuitRect[i] = new Rect(_aSuitPos[i].x - 0.43f, _aSuitPos[i].y + 0.67f, 0.86f, 1.34f);
            }



            float fSettingX = 3.12f;
            float fSettingY = 5.37f;

            _aDeckPos = new Vector2[4];
            _aDeckPos[0] = new Vector2(fSettingX,fSettingY);
            _aDeckPos[1] = new Vector2(4.23f,fSettingY);
            _aDeckPos[2] = new Vector2(4.43f,5.27f);
            _aDeckPos[3] = new Vector2(4.63f,5.17f);

            

            //Matrix setting
            _aGridMatrix = new CGridMatrixCell[19,7];
            for(int i=0;i<19;i++)
            {
                for(int j=0;j<7;j++)
                {
                    _aGridMatrix[i,j] = new CGridMatrixCell(0,null);
                }
            }
            

            _bTouchActive = false;
    
            _oCardContainer = transform.Find("Board").Find("CardContainer").gameObject;
            _oDeckArea = transform.Find("Board").Find("DeckClickArea").GetComponent<CClickArea>();
               
                //Card setting
            if(settings.s_bEasyMode)
                _oDeckArea.addEventListener(CClickArea.ON_TOUCH_DOWN, _turnCard);               
            else
                _oDeckArea.addEventListener(CClickArea.ON_TOUCH_DOWN, _turn3Card);
            
            // _shuffleCard creates the card objects that _setBoard deals, so it must run first.
            _shuffleCard();
            _setBoard();
            


        }
        

        

        /// <summary>
        /// Adds the points at once and spawns a popup that flies from the card to the score
        /// display; the display itself refreshes only when the popup finishes.
        /// </summary>
        void _calculateScore(CCard oCard,int iPoint)
        {
            updateScore(iPoint);
            GameObject oBonusScore;	

            oBonusScore = Instantiate(Resources.Load("prefab/bonus_score", typeof(GameObject))as GameObject);
            oBonusScore.GetComponent<CBonusScore>().add(iPoint,oCard.transform.localPosition,CInterface.s_oInterface.getScorePos());
        
          



        }
        void _calculateScoreOnDeck(CCard oCard,int iPoint)
        {
            // Pays only when this card is the next paying rank for its suit, which then advances.
            // Once the 2 of suit 0 has paid, _aScoreSuit[0] is 3, so that 2 earns nothing if it
            // goes back to the board and returns.
            if(_aScoreSuit[oCard.getSuit()]==oCard.getRank())
            {
                _calculateScore(oCard,iPoint);
                _aScoreSuit[oCard.getSuit()] ++;
                
            }
        }
        public void updateScore(int iPoint)
        {
            _iScore += iPoint;
            if(_iScore<0)
                _iScore=0;

        }

        public void updateVisualScore()
        {
            
            
            CInterface.s_oInterface.refreshScore(_iScore);



        }
        void _shuffleCard()
        {
            // Card i gets rank (i+1) mod 13, with 0 read as 13, and the suit steps up at every
            // ace: i = 0 is the ace of suit 0, i = 12 the king of suit 0, i = 13 the ace of suit
            // 1. Each card also starts with its point value set.
            int iSuit=-1;
            CardInfo[] tempCardPosition = new CardInfo[52];
            for(int i=0;i<52;i++)
            {
                int iRank = (i+1)%13;
                if(iRank==1)
                    iSuit++;
                else if (iRank==0)
                    iRank = 13;

                tempCardPosition[i] = new CardInfo(i.ToString(),iRank,iSuit,true);
            }

            List<CardInfo> tempList = new List<CardInfo>();
            for(int i=0;i<tempCardPosition.Length;i++)
            {
                tempList.Add(tempCardPosition[i]);
            }

            List<CardInfo> tempShuffleList = new List<CardInfo>();
            while(tempList.Count > 0)
            {
                
                // Each pass takes one card from a random position in the remaining list, until the
                // list is empty.
                float fIndex = UnityEngine.Random.Range(0f,1.0f) * (tempList.Count - 1);
                int  iIndex = (int)Math.Round(fIndex);
                tempShuffleList.Add(tempList[iIndex]);
                tempList.RemoveAt(iIndex);
            }
            


            for(int i=0;i<tempShuffleList.Count;i++)
            {

                GameObject temp = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject))as GameObject);
                _aCard[i] = temp.GetComponent<CCard>();
                // i/8 is integer division, so the stock offset grows by 0.01 every eight cards;
                // card 17 sits 0.02 left of and above the pile position.
                _aCard[i].init(new Vector3(_aDeckPos[0].x - i/8/100f,_aDeckPos[0].y + i/8/100f,-settings.CARD_DEPTH_OFFSET*i),_oCardContainer,tempShuffleList[i].szFotogram,tempShuffleList[i].iRank,tempShuffleList[i].iSuit,tempShuffleList[i].bValue);      //Gameobject,fotogram,rank,suit,? 
                           
            }



           
        }

        public void blockGame(bool bBlock)
        {
            _bBlock = bBlock;
        }

        void _setBoard()
        {
            float fDepth = 0.0F;
            float fTempSpeed = 0.2f;
            float fDepthStep = 0.1f;

            
            int iIndex = _aCard.Length-1;
            
            // _aCard[51 - i] goes to slot i, so cards 51 down to 24 fill the tableau in row order.
            for(int i=0;i<28;i++)
            {
                _aCard[51-i].moveCard(_aCardStartPos[i].x,_aCardStartPos[i].y,fTempSpeed,fDepth);
                _aCard[51-i].setType("board");
                fDepth += fDepthStep;
      


            }
            // The same row-by-row walk gives each grid cell the card sent to the matching slot;
            // every dealt card starts face-down (status 1).
            for(int i=0;i<7;i++)
            {
                for(int j=i;j<7;j++)
                {

                    _aGridMatrix[i,j].oCard = _aCard[iIndex];
                    _aGridMatrix[i,j].status=1;
                    iIndex--;
                 
                }
            }
            int count = 28;
            
            // The list is padded to 24 entries and then filled, so _aDeckCard[k] is _aCard[k] for
            // k from 0 to 23.
            for(int i=0;i<52-count;i++)
            {
                _aDeckCard.Add(null);
            }
            
            for(int i=count;i<52;i++)
            {
                _aDeckCard[51-i] = _aCard[51-i];
            }
            
            
        }


        public void pickCard(CCard oCard, Vector3 oWorldPos)
        {
            // Ignored while blocked; otherwise further picks stay blocked until releaseCard.
            if(_bBlock)
                return;

            _bBlock =true;
            _iCurPos = new Vector3(oCard.getPos().x, oCard.getPos().y, oCard.getPos().z);
            _iMouseOffset = new Vector2(oWorldPos.x - _iCurPos.x, oWorldPos.y - _iCurPos.y);

            // A clone drawn at z = -1 is dragged while the original stays hidden in _aDeckCard, so
            // a failed drop only has to show it again.
            if(oCard.checkType()=="deck")
            {

               CardInfo tempInfo =  oCard.saveInfo();

               GameObject temp = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject))as GameObject);
               CCard oStackCard = temp.GetComponent<CCard>();
               oStackCard.init(new Vector3(_iCurPos.x,_iCurPos.y,-1),_oCardContainer,tempInfo.szFotogram,tempInfo.iRank,tempInfo.iSuit,tempInfo.bValue);
               _aStackCard.Add(oStackCard);
               oStackCard.setPointValue(oCard.saveInfo().bValue);
               oStackCard.instantShow();





                _oTempCard =  oCard;
                oCard.setVisible(false);
                
            }

            else if(oCard.checkType()=="board")
            {
                // Searches the whole grid for the cell holding the picked card.
                for(int i=0 ;i<7;i++)
                {
                    for(int j = _aGridMatrix.GetLength(0)-1;j >= 0  ;j--)
                    {

                        
                        if(_aGridMatrix[j,i].oCard == oCard)
                        {
                            _oStartLogicCardPos = new logicPosition(j,i);
                        }
                        

                    } 
                }
              
                // Counts the face-up cells from the picked row down, so picking row 2 of a column
                // with rows 2 to 4 face-up drags three cards.
                int iDeep = 0;
                for(int i=_oStartLogicCardPos.row ;i<_aGridMatrix.GetLength(0);i++)
                {
                    if(_aGridMatrix[i,_oStartLogicCardPos.col].status == 2)
                    {
                        iDeep++;
                    
                    
                    }

                }

                
               CardInfo[] tempInfo = new CardInfo[iDeep];

                for(int i=0;i<iDeep;i++)
                {
                    tempInfo[i] =  _aGridMatrix[_oStartLogicCardPos.row+i,_oStartLogicCardPos.col].oCard.saveInfo();
                    print(oCard.getPointValue());
                    print(tempInfo[i].bValue);

                    GameObject temp = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject))as GameObject);
                    CCard oStackCard = temp.GetComponent<CCard>();
                    oStackCard.init(new Vector3(_iCurPos.x,_iCurPos.y-i*_iStackCard,-1),_oCardContainer,tempInfo[i].szFotogram,tempInfo[i].iRank,tempInfo[i].iSuit,tempInfo[i].bValue);
                    _aStackCard.Add(oStackCard);
                    
                    oStackCard.setPointValue(tempInfo[i].bValue);
                    // The originals are unloaded, but their cells keep status 2 until the release
                    // moves or restores them.
                    _aGridMatrix[_oStartLogicCardPos.row+i,_oStartLogicCardPos.col].oCard.unload();

                    oStackCard.setType("board");
                    oStackCard.instantShow();
                }
                
            }
            else
            {
               // Any other type is a foundation card; its clone is typed suit, so _snapOnSuit will
               // not place it on a pile again.
               CardInfo tempInfo =  oCard.saveInfo();

               GameObject temp = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject))as GameObject);
               CCard oStackCard = temp.GetComponent<CCard>();
               oStackCard.init(new Vector3(_iCurPos.x,_iCurPos.y,-1),_oCardContainer,tempInfo.szFotogram,tempInfo.iRank,tempInfo.iSuit,tempInfo.bValue);
               _aStackCard.Add(oStackCard);
               oStackCard.setPointValue(oCard.saveInfo().bValue);
               oStackCard.setType("suit");
               oStackCard.instantShow();
               _oTempCard =  oCard;
               oCard.setVisible(false);
            }
        }

        /// <summary>
        /// Runs every frame from Update. Each clone is laid below the pointer at the grab offset,
        /// one gap lower and one depth step nearer the front than the card before.
        /// </summary>
        public void dragCard()
        {
            if(_bInitGame)
                return;


            if(_aStackCard.Count > 0)
            {
                for(int i=0;i<_aStackCard.Count;i++)
                {
                    Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    _aStackCard[i].setPos(mousePos.x - _iMouseOffset.x,mousePos.y - _iMouseOffset.y - i*_iStackCard,-1-i*settings.CARD_DEPTH_OFFSET);
                }



            }

            






        }

        /// <summary>
        /// Cancels a single-card drag by unloading the first clone and showing the hidden original
        /// again; does nothing when nothing is dragged.
        /// </summary>
        public void setPreviousCardVisible()
        {
            if(_aStackCard.Count==0)
                return ;


            _aStackCard[0].unload();
            _aStackCard = new List<CCard>();
            _oTempCard.setVisible(true);
        }
        public void releaseCard()
        {

            if(_bInitGame)
                return;
            
            // Unblocks input as soon as a drag is released, before the drop is resolved.
            if(_aStackCard.Count > 0)
                _bBlock = false;
            else
                return;


            

            // Targets are tried in a fixed order: a foundation (single cards only), then an empty
            // column for a king, then the exposed card of a column if no earlier step placed the
            // card.
            if(_aStackCard.Count == 1)
            {
    
                _snapOnSuit(_aStackCard);    
            }


           


            if(_aStackCard[0].getRank()== 13)
            {
                _snapOnBoardKing(_aStackCard);
                
            }
                
           
            
            if(!_bBoardSnapped)
            {
                _checkCardCollision(_aStackCard);
            }
             

            // A stock card that found no place keeps type deck, so its clone list is kept; any
            // other outcome starts an empty list for the next pick.
            if(_aStackCard[0].checkType()!="deck")
            {

                _aStackCard = new List<CCard>();
            }

            

          
            _bBoardSnapped = false;
            

            
         
           
          
        }


        void _destroyInactiveCards()
        {
            foreach (Transform child in _oCardContainer.transform)
            {
                if(!child.gameObject.activeSelf)
                {
                    Destroy(child.gameObject);
                }
       
            }

        }

        void _snapOnSuit(List<CCard> oCard)
        {
            // Chooses the foundation rect with the largest overlap area and skips zero-width
            // overlaps.
            float fMaxOverlap = 0;
            int iMaxIndex = -1;

            Rect temp = oCard[0].getLogicRect();
            for(int i=0;i<_aSuitRect.Length;i++)
            {
                Rect oOverlap = ctl_utils.Intersect(temp,_aSuitRect[i]);

                if(oOverlap.width != 0 && fMaxOverlap< oOverlap.width*oOverlap.height)
                {
                    fMaxOverlap = oOverlap.width*oOverlap.height;
                    iMaxIndex = i;     
                }

            }

            // Nothing touched: returns without placing and without the game-over check.
            if(iMaxIndex < 0)
                return;


            // Accepted only for the next rank of the card's suit, dropped on that suit's own pile,
            // and not already from a foundation. With _aCurRank[2] = 5, only the 5 of suit 2 fits,
            // and only on pile 2.
            if(oCard[0].getRank() == _aCurRank[oCard[0].getSuit()] && iMaxIndex == oCard[0].getSuit() && oCard[0].checkType()!="suit")
            {   
                 // Z steps with rank, so each higher card lies over the one below it.
                 oCard[0].stackInPlace(_aSuitPos[iMaxIndex].x,_aSuitPos[iMaxIndex].y,-_aCurRank[oCard[0].getSuit()]*settings.CARD_DEPTH_OFFSET);
                    _bBoardSnapped = true;
                 _aCurRank[oCard[0].getSuit()]=oCard[0].getRank()+1; 

                 if(oCard[0].checkType()=="deck")
                 {
                          // The stock original is unloaded and removed at the playable index; in
                          // three-card mode, _setActiveCard then activates the card that shifts
                          // into that slot.
                          _aDeckCard[_iTurnCardCont].unload();
                         _aDeckCard.RemoveAt(_iTurnCardCont);
                        
                        
                         oCard[0].setType("suit");
                         if(!settings.s_bEasyMode)
                         {
                             _setActiveCard();
                             // A foundation card pays 30 in three-card mode or 15 in easy mode,
                             // subject to the once-per-rank rule in _calculateScoreOnDeck.
                             _calculateScoreOnDeck(oCard[0],30);
                         }
                         else
                            _calculateScoreOnDeck(oCard[0],15);

                         oCard[0].setPointValue(false);
                            


                 }
                 else if(oCard[0].checkType()=="board")
                 {
                    _aGridMatrix[_oStartLogicCardPos.row,_oStartLogicCardPos.col ].status = 0;
                    oCard[0].setType("suit");
                    _checkBoard(oCard);
                    if(settings.s_bEasyMode)
                        _calculateScoreOnDeck(oCard[0],15);
                    else
                        _calculateScoreOnDeck(oCard[0],30);
                    oCard[0].setPointValue(false);
                 }

                 

            }
                   
               
            // All four piles are complete when each next rank is 14, meaning each king is down.
            if(_aCurRank[0] == 14 && _aCurRank[1] == 14 && _aCurRank[2] == 14 && _aCurRank[3] == 14)
                gameOver();
           
       
             
        }

        void _snapOnBoardKing(List<CCard> oCard)
        {
            
            // Only empty columns have non-zero rects, so iMaxIndex stays -1 unless the king
            // overlaps one of them.
            float fMaxOverlap = 0;
            int iMaxIndex = -1;

            Rect temp = oCard[0].getLogicRect();
            for(int i=0;i<_aSnapKing.Length ;i++)
            {
                        
                Rect oOverlap = ctl_utils.Intersect(temp,_aSnapKing[i]);

                if(fMaxOverlap< oOverlap.width*oOverlap.height)
                {
                    fMaxOverlap = oOverlap.width*oOverlap.height;
                    iMaxIndex = i;     
                }

            }

            
    

            if(iMaxIndex < 0 )
                return;


               if(oCard[0].checkType()=="deck")
               {
                     // Indices 0 to 6 of _aCardStartPos are row 0 of each column, so the king
                     // lands at the top of the column.
                     oCard[0].stackInPlace(_aCardStartPos[iMaxIndex].x,_aCardStartPos[iMaxIndex].y,0);
                     _aGridMatrix[0,iMaxIndex].status = 2;
                     _aGridMatrix[0,iMaxIndex].oCard = oCard[0];

                     _aGridMatrix[0,iMaxIndex].oCard.setType("board");
                     _aDeckCard[_iTurnCardCont].unload();
                     _aDeckCard.RemoveAt(_iTurnCardCont);
                     
                    if(!settings.s_bEasyMode)
                    {
                        _setActiveCard();
                        _calculateScore(oCard[0],10);
                    }
                    else
                        _calculateScore(oCard[0],5);

                    _bBoardSnapped = true;
               }
               
               else if(oCard[0].checkType()=="board")
               {
                   // Moves the dragged run into rows 0 and down of the target column and clears
                   // the source cells. Each card still carrying its point value adds 10, or 5 in
                   // easy mode, so a king with two such cards below earns 30.
                   int iTotalScore = 0;
                    for(int i=0 ;i<oCard.Count;i++)
                    {
                       
                        oCard[i].stackInPlace(_aCardStartPos[iMaxIndex].x,_aCardStartPos[iMaxIndex].y - i*_iStackCard,-i*settings.CARD_DEPTH_OFFSET);
                        _aGridMatrix[i,iMaxIndex].status = 2;
                        _aGridMatrix[i,iMaxIndex].oCard = oCard[i];
                        _aGridMatrix[i,iMaxIndex].oCard.setType("board");
                        _aGridMatrix[_oStartLogicCardPos.row+i,_oStartLogicCardPos.col ].status = 0;
                        
                        _bBoardSnapped = true;
                        
                       if(oCard[i].getPointValue())
                       {
                           oCard[i].setPointValue(false);
                           if(!settings.s_bEasyMode)
                                iTotalScore +=10;
                            else
                                iTotalScore += 5;
                       }

                        
                 
                        
                        
                    }
                    if(iTotalScore>0)
                        _calculateScore(oCard[0],iTotalScore);
               }
               else
               {
                    // From a foundation: the pile gives this rank back, so _aCurRank for its suit
                    // drops by one.
                    oCard[0].stackInPlace(_aCardStartPos[iMaxIndex].x,_aCardStartPos[iMaxIndex].y,0);
                     _aGridMatrix[0,iMaxIndex].status = 2;
                     _aGridMatrix[0,iMaxIndex].oCard = oCard[0];

                     _aGridMatrix[0,iMaxIndex].oCard.setType("board");
                     _aCurRank[oCard[0].getSuit()]--;   
               }


                //REL BOARD LOGIC MATRIX
                if(_aGridMatrix[0,_oStartLogicCardPos.col].status == 0)
                    _aSnapKing[_oStartLogicCardPos.col] = new Rect(_aCardStartPos[_oStartLogicCardPos.col].x - 0.43f, _aCardStartPos[_oStartLogicCardPos.col].y + 0.67f, 0.86f, 1.34f);

                // _checkBoard reveals the next card of the source column; after that, the target
                // column's king zone is cleared, so a second king cannot land there.
                _checkBoard(oCard);
               
               _aSnapKing[iMaxIndex] = new Rect();       

             
        }

        void _checkCardCollision(List<CCard> oCard)
        {


            // For each column, walks up from the bottom and keeps the first face-up cell that
            // holds a card, with its rect, position and grid cell; empty columns add nothing.
            int iIndex = 0;
            List <Rect> oList = new List<Rect>();
            List <LastCard> oLCard = new List<LastCard>();
                        
            for(int i=0;i<7;i++)
            {
                
                for(int j = _aGridMatrix.GetLength(0)-1;j >= 0  ;j--)
                {
                    
                  
                   if( _aGridMatrix[j,i].oCard && _aGridMatrix[j,i].status == 2 )
                   {
                           
                        oList.Add( _aGridMatrix[j,i].oCard.getLogicRect());
                        oLCard.Add(new LastCard(_aGridMatrix[j,i].oCard,_aGridMatrix[j,i].oCard.getPos(),new logicPosition(j,i)));
                         iIndex++;
                           
                        break;

                     

                   }




                } 
            }


           
            float fMaxOverlap = 0;
            int iMaxIndex = -1;

            // The target is the exposed card with the largest overlap area.
            Rect temp = oCard[0].getLogicRect();
            for(int i=0;i<oList.Count ;i++)
            {
                
           
                Rect oOverlap = ctl_utils.Intersect(temp,oList[i]);

                if(fMaxOverlap< oOverlap.width*oOverlap.height)
                {
                    fMaxOverlap = oOverlap.width*oOverlap.height;
                    iMaxIndex = i;     
                }

            }
           

            // No overlap: every source type goes back. A board run is restacked at the pick
            // position and its cells point to the clones, because pickCard unloaded the originals.
            if(iMaxIndex <0)
            {
                if(oCard[0].checkType()=="deck")
                {
                    oCard[0].returnInPlace(_iCurPos.x,_iCurPos.y,_iCurPos.z);
                }
                else if(oCard[0].checkType()=="board")
                {

                    for(int i= 0 ;i<oCard.Count;i++)
                    {
                        oCard[i].stackInPlace(_iCurPos.x,_iCurPos.y - i*_iStackCard,_iCurPos.z-i*settings.CARD_DEPTH_OFFSET);
                        
                        _aGridMatrix[_oStartLogicCardPos.row+i,_oStartLogicCardPos.col].oCard = oCard[i];
                    }  

                    



                }
                else
                {
               
                    oCard[0].returnInPlace(_iCurPos.x,_iCurPos.y,_iCurPos.z);
                    return;
                }

                 
                  
          
            }

            else if(oLCard[iMaxIndex].oCard.getRank() - oCard[0].getRank() == 1 && oLCard[iMaxIndex].oCard.getColor() != oCard[0].getColor()  )
            {


                // Valid target: one rank higher and of the other colour per getColor, such as rank
                // 7 on rank 8. The card goes into the cell below the target.
                if(oCard[0].checkType()=="deck")
                {
                    oCard[0].stackInPlace(oLCard[iMaxIndex].oPos.x,oLCard[iMaxIndex].oPos.y - _iStackCard,oLCard[iMaxIndex].oPos.z - settings.CARD_DEPTH_OFFSET);
                
                    _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1,oLCard[iMaxIndex].oLogicPos.col].status = 2 ;
                    _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1,oLCard[iMaxIndex].oLogicPos.col].oCard = oCard[0];
                    _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1,oLCard[iMaxIndex].oLogicPos.col].oCard.setType("board");
                    // The card leaves the stock list, and in three-card mode the next waste card
                    // becomes playable; it pays 10, or 5 in easy mode.
                    _aDeckCard[_iTurnCardCont].unload();
                    _aDeckCard.RemoveAt(_iTurnCardCont);
                    
                    if(!settings.s_bEasyMode)
                    {
                         _setActiveCard();
                            _calculateScore(oCard[0],10);

                    }
                    else
                        _calculateScore(oCard[0],5);

                    oCard[0].setPointValue(false);
                    return;
                }
                   
                else if(oCard[0].checkType()=="board")
                {
                    // Points are summed over the cards that still carry their point value, which
                    // is then cleared so they never pay again.
                    int iCardScored = 0;
                     for(int i= 0 ;i<oCard.Count;i++)
                     {
                         oCard[i].stackInPlace(oLCard[iMaxIndex].oPos.x,oLCard[iMaxIndex].oPos.y - _iStackCard - i*_iStackCard,oLCard[iMaxIndex].oPos.z - settings.CARD_DEPTH_OFFSET - i*settings.CARD_DEPTH_OFFSET);
                        
                         // Source cells are emptied and target cells below the exposed card are
                         // filled in step with each card.
                         _aGridMatrix[_oStartLogicCardPos.row+i,_oStartLogicCardPos.col].status = 0  ;
                         _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1+i,oLCard[iMaxIndex].oLogicPos.col].status = 2;
                         _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1+i,oLCard[iMaxIndex].oLogicPos.col].oCard = oCard[i];
                        Debug.Log("CARD NEED TO BE VALUATE?? "+oCard[i].getPointValue());
                         if(oCard[i].getPointValue())
                         {
                             oCard[i].setPointValue(false);
                             if(!settings.s_bEasyMode)
                                iCardScored += 10;
                            else
                                iCardScored += 5;
                         }

                         
                     }  
                    if(iCardScored>0)
                            _calculateScore(oCard[0],iCardScored);
                }
                

                else
                {
                    // A foundation card put on a column gives its rank back to the pile.
                    oCard[0].stackInPlace(oLCard[iMaxIndex].oPos.x,oLCard[iMaxIndex].oPos.y - _iStackCard,oLCard[iMaxIndex].oPos.z - settings.CARD_DEPTH_OFFSET);
                    _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1,oLCard[iMaxIndex].oLogicPos.col].status = 2;
                    _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1,oLCard[iMaxIndex].oLogicPos.col].oCard=oCard[0];
                    _aGridMatrix[oLCard[iMaxIndex].oLogicPos.row+1,oLCard[iMaxIndex].oLogicPos.col].oCard.setType("board");
                    _aCurRank[oCard[0].getSuit()]--;
                    
                    return;
                    


                }


               
            }

            
            else
            {

                // Invalid target: a single card returns and the method ends; a board run is
                // restacked where it was picked.
                if(oCard[0].checkType()!="board")
                {
                    oCard[0].returnInPlace(_iCurPos.x,_iCurPos.y,_iCurPos.z);
                    return;
                        
                }
                //RETURN TO INITIAL CONDITION
                else
                {
                    for(int i= 0 ;i<oCard.Count;i++)
                    {
                        
                        oCard[i].stackInPlace(_iCurPos.x,_iCurPos.y - i*_iStackCard,_iCurPos.z-i*settings.CARD_DEPTH_OFFSET);
                        _aGridMatrix[_oStartLogicCardPos.row+i,_oStartLogicCardPos.col].oCard = oCard[i];
                    }  
                }
            
            
            }

            // Reached by board moves and by stock cards that went back; _checkBoard ignores deck
            // cards.
            _checkBoard(oCard);
            
            



        }


        void _checkBoard(List<CCard> oCard)
        {

            // Works on the column the last pick came from. Walking up from the bottom, the first
            // occupied cell decides: a face-down card there is flipped and marked face-up, and a
            // face-up one stops the walk.
            if(oCard[0].checkType()!="deck")
            {
                int iTempCol =_oStartLogicCardPos.col;

                for(int i=_aGridMatrix.GetLength(0)-1 ;i>=0;i--)
                {
                    if(_aGridMatrix[i,iTempCol].status == 2)
                        break;
                    else if(_aGridMatrix[i,iTempCol].status == 1)
                    {
                        _aGridMatrix[i,iTempCol].oCard.showCard();
                        _aGridMatrix[i,iTempCol].status = 2;
                        break;
                    
                    } 
                }

                // An emptied column opens its king zone, the same 0.86 by 1.34 box used for the
                // foundations.
                if(_aGridMatrix[0,iTempCol].status == 0)
                {
                    _aSnapKing[iTempCol] = new Rect(   _aCardStartPos[iTempCol].x - 0.43f, _aCardStartPos[iTempCol].y + 0.67f, 0.86f, 1.34f);
                }
                
            }

            
           
            
        }


        /// <summary>
        /// Sends a card straight to its suit's foundation when it is the next rank there. A board
        /// card is found in the grid, cleared, and its column checked; a stock card must also be
        /// the playable card and an ace. Input is unblocked in every case.
        /// </summary>
        public void autoMoveAce(CCard oCard)
        {

             List<CCard> oCardList = new List<CCard>();
             oCardList.Add(oCard);


             if(oCardList[0].getRank() == _aCurRank[oCard.getSuit()] && oCardList[0].checkType()=="board")
             {
                oCardList[0].stackInPlace(_aSuitPos[oCardList[0].getSuit()].x,_aSuitPos[oCardList[0].getSuit()].y,0);

                for(int i=0 ;i<7;i++)
                {
                    for(int j = _aGridMatrix.GetLength(0)-1;j >= 0  ;j--)
                    {
                        if(_aGridMatrix[j,i].oCard == oCard)
                        {
                            _oStartLogicCardPos = new logicPosition(j,i);
                        }
                        

                    } 
                }
                _aGridMatrix[_oStartLogicCardPos.row,_oStartLogicCardPos.col].status = 0;

                oCardList[0].setType("suit");
                _checkBoard(oCardList);
                // The pile now expects the next rank; scoring still goes through the once-per-rank
                // gate.
                _aCurRank[oCard.getSuit()]++;
                
                    
                
                if(!settings.s_bEasyMode)
                    _calculateScoreOnDeck(oCard,30);
                else
                    _calculateScoreOnDeck(oCard,15);
                
                oCard.setPointValue(false);
            

             }
            else if(oCard.getRank() == _aCurRank[oCard.getSuit()] && oCard.checkType()=="deck" && _aDeckCard[_iTurnCardCont].getRank()==1)
            {
                oCardList[0].stackInPlace(_aSuitPos[oCard.getSuit()].x,_aSuitPos[oCard.getSuit()].y,0);
                oCardList[0].setType("suit");
                // The card object itself moves to the foundation, so it is removed from the list
                // without being unloaded; _setActiveCard can then chain into another ace.
                _aDeckCard.RemoveAt(_iTurnCardCont);   
                
                _aCurRank[oCard.getSuit()]++;
                if(!settings.s_bEasyMode) 
                {
                        _setActiveCard();
                        _calculateScoreOnDeck(oCard,30);
                }
                else
                    _calculateScoreOnDeck(oCard,15);
                
                oCard.setPointValue(false);
                
            }



            _bBlock = false; 
                
        }
               

        void _turn3Card(object aParam)
        {

            // Ignored when the stock is empty or a move is still locking input.
            if(_aDeckCard.Count == 0 || _bBlock)
                return;

            // Start of a pass: every stock card is turned face-down, shown and stacked on the
            // pile, and the groups are rebuilt from the current count.
            if(_iDeck3Cont<0)
            {
                _iDepth = 0;
                for(int i=0;i<_aDeckCard.Count;i++)
                {
                    _aDeckCard[i].setBack(); 
                    _aDeckCard[i].setVisible(true);
                    _aDeckCard[i].setPos(_aDeckPos[0].x - i/8/100f,_aDeckPos[0].y - i/8/100f,-i*settings.CARD_DEPTH_OFFSET);

                }

               

                _aCardDeck3Index = new List<int>();
                // With Count 10 the group starts are 9, 6, 3 and 0, sorted to 0, 3, 6, 9, with the
                // counter at 3. The group at 9 (cards 9, 8, 7) turns first, and the last group
                // holds only card 0.
                for(int i =0;i< _aDeckCard.Count/3f;i++)
                {
                   _aCardDeck3Index.Add(_aDeckCard.Count-1-(i*3));
                }
               

                 
                _iDeck3Cont = _aCardDeck3Index.Count-1;
                _aCardDeck3Index.Sort();
               
                
                
            }

            // Stops when one group is left, fewer than three cards remain, and that group's stored
            // index is past the end of the shrunken pile.
            if(_aDeckCard.Count < 3 && _aCardDeck3Index.Count-1 == 0 && _aCardDeck3Index[0] >= _aDeckCard.Count)
                return;


             // The playable card is the third of the group, the lowest index. With fewer than
             // three cards left, it is index 0 too, the card laid last.
             _iTurnCardCont = _aCardDeck3Index[_iDeck3Cont]-2;
            if( _aDeckCard.Count<3)
                _iTurnCardCont = 0;

            
          

            // Blocks input until something clears _bBlock, so one turn completes before the next.
            _bBlock = true;
            


            // First group of a pass: nothing earlier needs hiding.
            if(_iDeck3Cont == _aCardDeck3Index.Count-1)
            {

                // Three or fewer cards form one group. All of them are laid out, and the method
                // returns before the counter moves, so a later click takes this same path.
                if(_aDeckCard.Count<4)
                {
                    for(int i =0; i<_aDeckCard.Count; i ++)
                    {
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition = new Vector3(_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.x,_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.y,-1);
            
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].moveCard(_aDeckPos[i+1].x,_aDeckPos[i+1].y,0.15f,0); 
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].showCard();
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].setActive(false);
                    }
                    _aDeckCard[_iTurnCardCont].setActive(true);

                    return;



                }
                for(int i =0; i<3; i ++)
                {
                     // Each card is raised to z = -1 before it moves, then fanned into waste slots
                     // 1 to 3 face-up and inactive; only the playable card is made active
                     // afterwards.
                     _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition = new Vector3(_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.x,_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.y,-1);
            
                     _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].moveCard(_aDeckPos[i+1].x,_aDeckPos[i+1].y,0.15f,0); 
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].showCard();
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].setActive(false);
                }
            


               
            }
            else
            {
                
                // Hides the cards of the previous group that are still showing, just above this
                // group's index. With group 20 after 23 and nothing played, 21 to 23 are hidden;
                // after one card of 23's group was played and removed, the count is 1 and the two
                // left, now at 21 and 22, are hidden.
                for(int i=_iCurActiveCard+1,j=0; j<i; j++) //Setting all cards invisible before the current
                   _aDeckCard[_aCardDeck3Index[_iDeck3Cont]+1+j].setVisible(false); 
                
                //Manage the last three carts
                int iTempLastCount;
                
                if(_iDeck3Cont == 0 )//Check if is the last group
                {
                    // The last group may hold one or two cards (start index 0 or 1), and its
                    // playable card is always index 0.
                    iTempLastCount = _aCardDeck3Index[_iDeck3Cont]+1;
                    _iTurnCardCont = 0;
                }
                    
                else
                    iTempLastCount = 3;

                for(int i =0;i<iTempLastCount;i++)
                {
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition = new Vector3(_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.x,_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.y,-1);
            
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].moveCard(_aDeckPos[i+1].x,_aDeckPos[i+1].y,0.15f,0);   
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].showCard();
                    _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].setActive(false);
                
                }
            }
            
           
            
            
            // A fresh group again has two cards above the playable one.
            _iCurActiveCard=2;
            _aDeckCard[_iTurnCardCont].setActive(true);
            // At -1, the next click starts a new pass over the remaining stock.
            _iDeck3Cont--;
             
               
            
            

        }
        //Work only on 3 turn Card
        void _setActiveCard()
        {
            
             // Called after a waste card is removed: one fewer card of the group is showing. If
             // the removed card was the last in the list, there is nothing to activate; otherwise
             // the card that moved into the playable index is activated.
             _iCurActiveCard--;
            

            
            
            //IF _TURN CARD >= _DECK CARD -> pulizia fine mazzo utile al 3 turn
            if(_aDeckCard.Count == _iTurnCardCont)
                return ;

            //MAKE CURRENT CARD ACTIVE

            _aDeckCard[_iTurnCardCont].setActive(true);
            
                 
                 
                // An ace that becomes playable goes to its foundation at once; autoMoveAce calls
                // back here, so consecutive aces chain.
                if(_aDeckCard[_iTurnCardCont].getRank()==1)
                {
                    autoMoveAce(_aDeckCard[_iTurnCardCont]);
                }
                 
                 
           



        }

        void _turnCard(object aParam)
        {
           
            if(_aDeckCard.Count == 0 || _bBlock)
                return;

            // Turns run down the list. The first click takes -1 to -2 and wraps to Count - 1,
            // which is 23 on a full stock; later clicks take 22, 21 and so on.
            _iTurnCardCont--;

            
              
            if(_iTurnCardCont < 0)
            {
                // Wrapping restacks the whole stock face-down on the pile for a new pass.
                _iTurnCardCont = _aDeckCard.Count-1;
                for (int i = 0; i < _aDeckCard.Count; i++)
                 {
                     _aDeckCard[i].setBack();           
                     _aDeckCard[i].setPos(_aDeckPos[0].x - i/8/100f,_aDeckPos[0].y + i/8/100f,-i*settings.CARD_DEPTH_OFFSET);

                 }
                
                
                
                
            }

            

            // _iDepth restarts at 0 whenever the top of the stock is turned.
            if(_iTurnCardCont == _aDeckCard.Count-1)
            {
                
              
                
                _iDepth =0.0F;
                
            }
            
            _bBlock = true;

                // The turned card goes to the first waste slot at z = -1, face-up, over the
                // earlier ones.
                _aDeckCard[_iTurnCardCont].moveCard(_aDeckPos[1].x,_aDeckPos[1].y,0.15f,0);
                _aDeckCard[_iTurnCardCont].transform.localPosition = new Vector3(_aDeckCard[_iTurnCardCont].transform.localPosition.x,_aDeckCard[_iTurnCardCont].transform.localPosition.y,-1);
                _aDeckCard[_iTurnCardCont].showCard();

           
           

        }

        /// <summary>
        /// Gives the transform the current depth, then lowers it by one offset, so each later call
        /// gets a more negative z, the direction this class also uses to lift dragged cards.
        /// </summary>
        public void scaleDepth(Transform oCard)
        {
            oCard.localPosition = new Vector3(oCard.localPosition.x,oCard.localPosition.y,_iDepth);
            _iDepth -=settings.CARD_DEPTH_OFFSET;

        }

       
        public float getTimeElaps()
        {
            return _iTimeElaps;
        }

        
        public void restartGame()
        {
            // Starts the game over by reloading it through CMain.
            CMain.s_oMain.gotoKlondikeGame();
        }

        void gameOver()
        {
            CSoundManager.s_aSounds["game_over"].Play();
            GameObject oEndPanel;	

            oEndPanel = Instantiate(Resources.Load("prefab/Klondike/EndPanel", typeof(GameObject))as GameObject);
            // The panel is parented here because its restart handler looks for CGame on its
            // parent.
            oEndPanel.transform.SetParent(transform);
            oEndPanel.GetComponent<CEndPanel>().show(_iScore);

            // Stops the clock and the time penalty in Update.
            _bStartGame = false;
        }

        void Update()
        {

            // Waits until card 24, the one sent to the last slot, is placed. Then the bottom card
            // of each column is flipped one every 10 frames: card 51 is slot 0 (row 0, column 0),
            // 44 is slot 7 (row 1, column 1), and so on down the diagonal.
            if(_bInitGame && _aCard[24].getPlaced())
            {

            

                CSoundManager.s_aSounds["card_dealing"].Stop();
                
                _iCont++;
                int tempSpeed=10;
                if(_iCont == 1)
                {
                    _aCard[51].showCard();
                    _aGridMatrix[0,0].status = 2;
                    

               }
               else if(_iCont == tempSpeed)
               {
                    _aCard[44].showCard(); //2 cart set visible
                    _aGridMatrix[1,1].status = 2;

               }
               else if(_iCont ==2*tempSpeed)
               {
                    _aCard[38].showCard(); //3 cart set visible
                    _aGridMatrix[2,2].status = 2;

                }
               else if(_iCont == 3*tempSpeed) 
                {
                    _aCard[33].showCard();   //4 cart set visible
                    _aGridMatrix[3,3].status = 2;

                }
               else if(_iCont == 4*tempSpeed)
               {
                    _aCard[29].showCard(); //5 cart set visible
                    _aGridMatrix[4,4].status = 2;

                } 
               else if(_iCont == 5*tempSpeed)
               {
                    _aCard[26].showCard(); //6 cart set visible
                    _aGridMatrix[5,5].status = 2;
                }
                else if(_iCont == 6*tempSpeed)
               {
                    _aCard[24].showCard(); //7 cart set visible
                    _aGridMatrix[6,6].status = 2;
                   


                   // After the seventh flip, at frame 60, the game accepts input and the clock
                   // starts.
                   _bInitGame = false;
                    _bBlock = false;

                    

                    _bStartGame = true;
               }
               
                
            }
            
            //process per disegnare la carta carta al nostro mouse
            dragCard();





            //upadate per rilasciare la carta
            if( Input.GetMouseButtonUp(0) )
            {
                // Any mouse-up resolves the current drag; releaseCard does nothing when no clones
                // are dragged.
                releaseCard();
            }
            
            
            

            if(_bStartGame)
            {

                _iTimeElaps  +=Time.deltaTime;
                // Keeps the time at most 5999 seconds.
                if(_iTimeElaps > 5999)
                    _iTimeElaps = 5999;

                CInterface.s_oInterface.refreshTime(ctl_utils.formatTime3(_iTimeElaps));

                //Score per tempo
                _iTimer += Time.deltaTime;
                // Every 30 seconds of play, a popup takes 8 points; updateScore stops the score at
                // 0.
                if(_iTimer > 30)
                {
                    _iTimer = 0;
                    GameObject oBonusScore;	
                    oBonusScore = Instantiate(Resources.Load("prefab/bonus_score", typeof(GameObject))as GameObject);
                    oBonusScore.GetComponent<CBonusScore>().removeScore(-8);

                }
            }
            


            
        }
        
    }
    
}
