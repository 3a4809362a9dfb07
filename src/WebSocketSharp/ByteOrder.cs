/*
 * Byte order choice: Little puts the least significant byte first, Big the most significant.
 */
namespace WebSocketSharp
{
	public enum ByteOrder : byte
	{
		Little,
		Big
	}
}
