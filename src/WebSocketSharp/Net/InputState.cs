/*
 * Tracks whether HTTP input parsing is on the request line or the headers.
 */
namespace WebSocketSharp.Net
{
	internal enum InputState
	{
		RequestLine,
		Headers
	}
}
