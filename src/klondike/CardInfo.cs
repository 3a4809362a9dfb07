/*
 * Plain data holder for a card's sprite index string, rank, suit and point flag, in the form
 * produced by CCard.saveInfo.
 */
namespace klondike {
    public class CardInfo 
    {
    	public bool bValue;
    	
    	public string szFotogram; 
    	public int iRank;
    	public int iSuit;
    	
        public CardInfo(string szFotogram,int iRank,int iSuit, bool bValue)
        {
        	this.bValue = bValue;
        	
        	this.szFotogram = szFotogram;
        	this.iRank = iRank;
        	this.iSuit = iSuit;
        	
        }
    }
}
