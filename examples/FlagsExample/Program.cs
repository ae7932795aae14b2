using System;
using System.Windows.Forms;
using LORDELIN.Utilities;

namespace FlagsExample
{
    [Flags]
    public enum Access { None = 0, Read = 1, Write = 2, Execute = 4, Delete = 8 }

    // Shows FlagsForm for Access starting at Read | Write, prints the value chosen, then AccurateTime.NowString.
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            FlagsForm form = new FlagsForm();
            form.EnumType = typeof(Access);
            form.Value = Access.Read | Access.Write;
            DialogResult result = form.ShowDialog();
            Console.WriteLine("{0}: {1}", result, form.Value);
            Console.WriteLine(AccurateTime.NowString);
        }
    }
}
