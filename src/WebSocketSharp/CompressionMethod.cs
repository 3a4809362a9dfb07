namespace WebSocketSharp
{
	/// <summary>
	/// Contains the values of the compression methods for an extension.
	/// </summary>
	public enum CompressionMethod : byte
	{
		/// <summary>
		/// No compression option.
		/// </summary>
		None,

		/// <summary>
		/// DEFLATE.
		/// </summary>
		Deflate
	}
}
