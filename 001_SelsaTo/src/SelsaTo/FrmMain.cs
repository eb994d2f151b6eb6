using System;

namespace SelsaTo
{
	#region Local SP Delegate
	/// <summary>
	/// The flag tells whether the disconnect came from an exception.
	/// </summary>
	public delegate void DIsConnectClientEventHandler(bool bException);
	public delegate void RecvClientEventHandler(byte[] byPacket);
	#endregion
}
