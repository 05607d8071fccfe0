using System;

namespace BestHTTP.Logger
{
	/// <summary>
	/// Enum to control the log level.
	/// </summary>
	public enum Loglevels : byte
	{
		/// <summary>
		/// Underlying byte values follow declaration order: All is 0 and None is 5.
		/// </summary>
		All,
		Information,
		Warning,
		Error,
		Exception,
		None,
	}
}
