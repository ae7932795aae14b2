using System.Windows.Forms;

namespace LORDELIN.Utilities
{
	// ------------------------------------------

	/// <summary>
	/// Summary description for RichTextBoxMessagePump.
	/// </summary>
	public class RichTextBoxMessagePump : CommandMessagePump
	{
		// -----------------------------------------------

		private System.Windows.Forms.RichTextBox rb;

	}	// class RichTextBoxMessagePump

}	// namespace LORDELIN.Utilities
