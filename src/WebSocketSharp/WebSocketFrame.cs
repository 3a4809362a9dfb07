namespace WebSocketSharp
{
	/// <summary>
	/// Indicates whether the payload data is used the extension.
	/// </summary>
	internal enum Rsv : byte
	{
		/// <summary>
		/// Not used the extension.
		/// </summary>
		Off = 0x00,

		/// <summary>
		/// Used the extension.
		/// </summary>
		On = 0x01
	}

	/// <summary>
	/// Indicates whether a WebSocket message is Final or a Message Fragment.
	/// </summary>
	internal enum Fin : byte
	{
		/// <summary>
		/// Message Fragment.
		/// </summary>
		More = 0x00,

		/// <summary>
		/// Final Message Fragment.
		/// </summary>
		Final = 0x01
	}

	/// <summary>
	/// Indicates whether a masking key is present.
	/// </summary>
	internal enum Mask : byte
	{
		/// <summary>
		/// Masking key is not present.
		/// </summary>
		Unmask = 0x00,

		/// <summary>
		/// Masking key is present.
		/// </summary>
		Mask = 0x01
	}
}
