namespace LORDELIN.Utilities
{
	// ------------------------------------------

	/// <summary>
	/// Summary description for CommandMessagePump.
	/// </summary>
	public class CommandMessagePump : MessagePump
	{
		
		// -----------------------------------------------

	}	// class CommandMessagePump

}	// namespace LORDELIN.Utilities
