/*
 * Four states numbered 0 to 3 in declaration order, None first.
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
