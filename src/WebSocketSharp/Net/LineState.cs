/*
 * Three states by declaration order: None is 0, CR is 1 and LF is 2.
 */
namespace WebSocketSharp.Net {
	internal enum LineState
  {
		None,
		CR,
		LF
	}
}
