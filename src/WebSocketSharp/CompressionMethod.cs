namespace WebSocketSharp
{
	/// <summary>
	/// Indicates the method of compression for a WebSocket per-message compression extension.
	/// </summary>
	/// <remarks>
	/// The values of this enumeration are defined in
	/// <see href="https://tools.ietf.org/html/draft-ietf-hybi-permessage-compression-19#section-5.1">
	/// Compression Methods</see>.
	/// </remarks>
	public enum CompressionMethod : byte
	{
		/// <summary>
		/// Not compressed.
		/// </summary>
		None,
		/// <summary>
		/// Compressed by using Deflate algorithm.
		/// </summary>
		/// <remarks>
		/// This algorithm is defined in
		/// <see href="https://tools.ietf.org/html/rfc1951">
		/// RFC1951</see>.
		/// </remarks>
		Deflate
	}
}
