/*
 * Byte-sized two-state flag: Unmask is 0 and Mask is 1, by declaration order.
 */
namespace WebSocketSharp
{
	internal enum Mask : byte
	{
		Unmask,
		Mask
	}
}
