/*
 * Runs one card sale from the command line: it configures a MonerisESelectEFT, initializes it,
 * fills in the transaction from the three arguments, sells, prints every result field, then closes
 * the batch and shuts down. The exit code is 2 for wrong usage, 1 for a failed initialize or a
 * sale that returned false, and 0 for a successful sale.
 */
using System;
using System.Globalization;
using ClosedEFT;

namespace EFTExample
{
    // Initializes the terminal, runs one sale from the command line, closes the batch and shuts down.
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("usage: EFTExample.exe CARDNUMBER EXPIRY(YYMM) AMOUNT");
                return 2;
            }

            IClosedEFT eft = new MonerisESelectEFT
            {
                DevicePort = "COM1",
                ProcessorHost = "localhost",
                MerchantID = "store1",
                TerminalID = "token1",
                IndustryType = EFTBase.INDUSTRYTYPE_RETAIL
            };
            bool ok = eft.initialize();
            Console.WriteLine("initialize: " + eft.ResponseText);
            if (!ok)
                return 1;

            eft.TransID = 1;
            eft.AccountNumber = args[0];
            // The YYMM text is read as a number, so "0912" becomes 912; any non-digit makes
            // int.Parse throw and ends the program.
            eft.ExpiryDate = int.Parse(args[1], CultureInfo.InvariantCulture);
            // The amount is read in currency units with '.' as the separator on any machine, and
            // BaseAmount holds hundredths: "12.34" gives 1234, and "12.345" gives 1234.5, which
            // Math.Round on a decimal rounds to even, 1234.
            eft.BaseAmount = (int)Math.Round(decimal.Parse(args[2], CultureInfo.InvariantCulture) * 100);
            ok = eft.sale();
            Console.WriteLine("sale: " + eft.ResponseText);
            Console.WriteLine("  AuthCode {0}, AccountNumber {1}, AccountType {2}, Amount {3}, TraceNumber {4}, AppTransID {5}, ReferenceNumber {6}, Date {7}, Time {8}, ResponseCode {9}",
                eft.AuthCode, eft.AccountNumber, eft.AccountType, eft.BaseAmount, eft.TraceNumber, eft.AppTransID, eft.ReferenceNumber, eft.TransDate, eft.TransTime, eft.ResponseCode);

            // The batch is closed even after a failed sale, and its result does not change the
            // exit code.
            eft.batch();
            Console.WriteLine("batch: " + eft.ResponseText);
            eft.shutdown();
            return ok ? 0 : 1;
        }
    }
}
