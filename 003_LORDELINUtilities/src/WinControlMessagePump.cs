using System.Windows.Forms;

namespace LORDELIN.Utilities
{
	// ------------------------------------------

	/// <summary>
	/// Summary description for WinControlMessagePump.
	/// </summary>
	public class WinControlMessagePump : CommandMessagePump
	{

		// -----------------------------------------------

	}	// class WinControlMessagePump

}	// namespace LORDELIN.Utilities
