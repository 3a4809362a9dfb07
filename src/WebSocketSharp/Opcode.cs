namespace WebSocketSharp
{
	//
	// Define the WebSocket opcode as follows:
	//
	// %x0 denotes a continuation frame
	// %x1 denotes a text
	// %x2 denotes a binary frame
	// %x3-7 are reserved for further non-control frames
	// %x8 denotes a connection close
	// %x9 denotes a ping
	// %xA denotes a pong
	// %xB-F are reserved for further control frames
	/// <summary>
	/// Contains the values of the WebSocket opcode. The opcode indicates the type of a message.
	/// </summary>
	public enum Opcode : byte
	{
		/// <summary>
		/// Equivalent to numeric value 0. Indicates continuation frame.
		/// </summary>
		Cont = 0x0,

		/// <summary>
		/// Equivalent to numeric value 1. Indicates text frame.
		/// </summary>
		Text = 0x1,

		/// <summary>
		/// Equivalent to numeric value 2. Indicates binary frame.
		/// </summary>
		Binary = 0x2,

		/// <summary>
		/// Equivalent to numeric value 8. Indicates connection close.
		/// </summary>
		Close = 0x8,

		/// <summary>
		/// Equivalent to numeric value 9. Indicates ping.
		/// </summary>
		Ping = 0x9,

		/// <summary>
		/// Equivalent to numeric value 10 (0xA). Indicates pong.
		/// </summary>
		Pong = 0xa
	}
}
