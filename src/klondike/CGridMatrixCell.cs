namespace klondike {
    /// <summary>
    /// One cell of the tableau grid: status 0 empty, 1 face down, 2 face up, and the card there.
    /// </summary>
    public class CGridMatrixCell 
    {
    	public int status;
    	public CCard oCard;
    	
        public CGridMatrixCell(int status, CCard oCard)
        {
        	this.status = status;
        	this.oCard = oCard;
        }
    }
}
