/*
 * Byte-sized two-state flag with Off as 0 and On as 1.
 */
namespace WebSocketSharp
{
	internal enum Rsv : byte
	{
		Off,
		On
	}
}
