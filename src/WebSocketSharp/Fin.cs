/*
 * Byte-sized two-state flag: More is 0 and Final is 1, by declaration order.
 */
namespace WebSocketSharp
{
	internal enum Fin : byte
	{
		More,
		Final
	}
}
