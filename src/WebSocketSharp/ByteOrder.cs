namespace WebSocketSharp
{
	/// <summary>
	/// Indicates byte order.
	/// </summary>
	public enum ByteOrder : byte
	{
		/// <summary>
		/// Identifies the little-endian byte order.
		/// </summary>
		Little,
		/// <summary>
		/// Identifies the big-endian byte order.
		/// </summary>
		Big
	}
}
