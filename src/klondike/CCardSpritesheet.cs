/*
 * Loads every sprite under sprites/Klondike/cards once, on first use of the class, and serves
 * faces by index and the back from index 52.
 */
using UnityEngine;

namespace klondike {
    public static class CCardSpritesheet{
    	
    	static Sprite[] aCardSprite = Resources.LoadAll<Sprite>("sprites/Klondike/cards");
    	
    	public static Sprite getCardSprite(string szFotogram)
        {
    		// A non-numeric fotogram throws FormatException, and an index outside the array throws
    		// IndexOutOfRangeException.
    		return aCardSprite[int.Parse(szFotogram)];
    	}
    	
    	public static Sprite getCardBackSprite()
        {
    		return aCardSprite[52];
    	}
    }
}
