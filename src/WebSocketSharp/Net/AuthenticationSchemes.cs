using System;

namespace WebSocketSharp.Net
{
	/// <summary>
	/// Contains the values of the schemes for the authentication.
	/// </summary>
	[Flags]
	public enum AuthenticationSchemes
	{
		/// <summary>
		/// No authentication is allowed.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// Digest authentication is allowed.
		/// </summary>
		Digest = 0x1,

		/// <summary>
		/// Basic authentication is allowed.
		/// </summary>
		Basic = 0x8,

		/// <summary>
		/// Anonymous authentication is allowed.
		/// </summary>
		Anonymous = 0x8000
	}
}
