/*
 * Two-state enum with RequestLine as 0 and Headers as 1, by declaration order.
 */
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace WebSocketSharp.Net {
	internal enum InputState
  {
		RequestLine,
		Headers
	}
}
