/*
 * Tracks line-end detection: nothing yet, CR seen, or LF seen.
 */
namespace WebSocketSharp.Net
{
	internal enum LineState
	{
		None,
		CR,
		LF
	}
}
