/*
 * Groups a card with a position and a logicPosition so that they can be stored and passed around
 * together.
 */
using UnityEngine;

namespace klondike {
    public class LastCard 
    {
    	public CCard oCard;
    	public Vector3 oPos;
    	public logicPosition oLogicPos;
    	
        public LastCard(CCard oCard, Vector3 oPos, logicPosition oLogicPos)
        {
        	this.oCard = oCard;
        	this.oPos = oPos;
        	this.oLogicPos = oLogicPos;
        }
    }
}
