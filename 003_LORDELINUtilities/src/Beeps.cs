using System.Windows.Forms;

namespace LORDELIN.Utilities
{
  // ------------------------------------------------------------------------
  public enum Beeps
  {
    /// <summary>
    /// These values match the Win32 MB_ICON* constants, so they can be passed straight to the beep
    /// call. Simple (-1) selects the plain beep.
    /// </summary>
    Simple = -1, SystemAsterisk = 0x00000040, SystemExclamation = 0x00000030, SystemHand = 0x00000010, SystemQuestion = 0x00000020, SystemDefault = 0x00000000

      /* Not in the ..Beeps enumeration, however they are are semantically the same in terms of 
            their usage with the Win32 beep function. As to they quantitative value:
            MB_OK 0x00000000L, MB_ICONASTERISK 0x00000040L, MB_ICONHAND 0x00000010L, MB_ICONINFORMATION 0x00000040L,
            MB_ICONQUESTION 0x00000020L, MB_ICONWARNING 0x00000030L, MB_ICONERROR 0x00000010L,
            MB_SYSTEMDEFAULT 0xFFFFFFFF
      */
  }
}
