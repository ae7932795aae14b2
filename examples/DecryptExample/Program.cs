using System;
using LorveRen;

namespace DecryptExample
{
    // Opens a DUKPT clearing message given in hex with the BDK given in hex. There is no COM host here,
    // so this program does the COM client's part: it creates the class and calls it through its interface.
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: DecryptExample.exe CLEARINGMESSAGE_HEX BDK_HEX");
                return 2;
            }
            LordelinDecryptionInterface decryption = new LordelinDecryption();
            Console.WriteLine(decryption.OpenClearingMessage(args[0], args[1]));
            return 0;
        }
    }
}
