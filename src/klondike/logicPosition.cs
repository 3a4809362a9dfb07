namespace klondike {
    /// <summary>
    /// A cell of the tableau grid, by row and column.
    /// </summary>
    public class logicPosition 
    {
    	public int row;
    	public int col;
    	
        public logicPosition(int row, int col)
        {
        	this.row = row;
        	this.col = col;
        }
    }
}
