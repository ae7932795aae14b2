namespace LORDELIN.Utilities
{
	// ------------------------------------------

	/// <summary>
	/// Summary description for CommandMessagePump.
	/// </summary>
	public class CommandMessagePump : MessagePump
	{
		
		// -----------------------------------------------

		protected override void HandleMessage(object oMessage)
		{
			System.Console.WriteLine(oMessage);
		}

	}	// class CommandMessagePump

}	// namespace LORDELIN.Utilities
