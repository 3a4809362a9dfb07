/*
 * Internal stages for chunked input: None, Body, BodyFinished and Trailer.
 */
namespace WebSocketSharp.Net
{
	internal enum InputChunkState
	{
		None,
		Body,
		BodyFinished,
		Trailer
	}
}
