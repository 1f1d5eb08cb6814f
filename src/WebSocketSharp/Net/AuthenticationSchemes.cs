namespace WebSocketSharp.Net
{
	/// <summary>
	/// Contains the values of the schemes for HTTP authentication.
	/// </summary>
	/// <remarks>
	/// The <see cref="AuthenticationSchemes"/> enumeration has
	/// a <see cref="FlagsAttribute"/> attribute that allows
	/// a bitwise combination of its member values.
	/// </remarks>
	[System.FlagsAttribute]
	public enum AuthenticationSchemes
	{
		/// <summary>
		/// Indicates no authentication is allowed.
		/// </summary>
		None,
		/// <summary>
		/// Indicates digest authentication is allowed.
		/// </summary>
		Digest,
		/// <summary>
		/// Indicates basic authentication is allowed.
		/// </summary>
		Basic = 8,
		/// <summary>
		/// Indicates anonymous authentication is allowed.
		/// </summary>
		Anonymous = 32768
	}
}
