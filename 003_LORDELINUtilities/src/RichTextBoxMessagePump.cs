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

		public RichTextBoxMessagePump(RichTextBox rb)
		{
			this.rb = rb;
		}

		// Appends the message as a line, on the box's own thread.
		protected override void HandleMessage(object oMessage)
		{
			rb.BeginInvoke(new MethodInvoker(delegate { rb.AppendText(oMessage + System.Environment.NewLine); }));
		}

	}	// class RichTextBoxMessagePump

}	// namespace LORDELIN.Utilities
