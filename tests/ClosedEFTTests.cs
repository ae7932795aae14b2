/*
 * xUnit tests that drive MonerisESelectEFT only through its public members and check what it
 * reports after each call: initialize and shutdown, sale, refund, auth then finalizeTrans,
 * voidTrans, batch totals and account-type parsing. Each test builds its own object through
 * Initialized. Sale resets the transaction before filling it, so one object can carry several
 * sales in a row. The batch test depends on the voids and refunds that come before it in that same
 * test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using ClosedEFT;
using Xunit;

namespace Security.Tests
{
    public class ClosedEFTTests
    {
        /// <summary>
        /// The result of initialize is dropped here, so a test that needs it calls initialize
        /// again, as InitializeWithoutMerchantFails does.
        /// </summary>
        private static MonerisESelectEFT Initialized(string merchantID = "store5")
        {
            MonerisESelectEFT eft = new MonerisESelectEFT
            {
                DevicePort = "COM1",
                ProcessorHost = "localhost",
                MerchantID = merchantID,
                TerminalID = "yesguy",
                IndustryType = EFTBase.INDUSTRYTYPE_RETAIL
            };
            eft.initialize();
            return eft;
        }

        private static bool Sale(IClosedEFT eft, string card, int expiry, int cents)
        {
            // resetTrans clears what the previous transaction left in the object. TransID 7 is why
            // AppTransID is later expected to end in ".7".
            eft.resetTrans();
            eft.TransID = 7;
            eft.AccountNumber = card;
            eft.ExpiryDate = expiry;
            eft.BaseAmount = cents;
            return eft.sale();
        }

        [Fact]
        public void InitializeThenShutdown()
        {
            MonerisESelectEFT eft = Initialized();
            Assert.Equal("Initialized! & Ready", eft.ResponseText);
            eft.shutdown();
            // After shutdown, a sale is expected to fail even with the card and expiry that an
            // initialized object approves.
            Assert.False(Sale(eft, "4242424242424242", 9912, 100));
        }

        [Fact]
        public void InitializeWithoutMerchantFails()
        {
            MonerisESelectEFT eft = Initialized(null);
            Assert.False(eft.initialize());
            // The expected text is taken from TerminalException instead of being written out, so
            // it follows that class's message for a failed key exchange.
            Assert.Equal(Nst.TerminalException.GetErrorMessage(Nst.TerminalException.ErrorCodes.KeyExchangeFailed), eft.ResponseText);
        }

        [Fact]
        public void SaleApprovedFillsTheTransaction()
        {
            MonerisESelectEFT eft = Initialized();
            // The sale is expected to write its receipt to test.txt in the local application data
            // folder. The file is deleted first so that a file from an earlier run cannot pass the
            // check, and SpecialFolderOption.Create makes the folder if it is missing.
            string receiptFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "test.txt");
            File.Delete(receiptFile);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under fr-FR the decimal separator is a comma, yet the receipt must still read 12.34.
            // The culture is restored in finally so that later tests run under the usual one.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try { Assert.True(Sale(eft, "4242424242424242", 9912, 1234)); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            // The receipt lands in the user's own folder, with the amount as the terminal got it.
            Assert.Contains("Amount:\t12.34\r\n", File.ReadAllText(receiptFile));
            Assert.StartsWith("01 APPROVED - THANK YOU 027", eft.ResponseText);
            // The card number comes back masked, with the first four and last four digits kept.
            Assert.Equal("4242XXXXXXXX4242", eft.AccountNumber);
            Assert.Equal(EFTBase.ACCTYPE_CREDIT, eft.AccountType);
            Assert.Equal(6, eft.AuthCode.Length);
            Assert.Equal(1234, eft.BaseAmount);
            Assert.NotEmpty(eft.TraceNumber);
            Assert.EndsWith(".7", eft.AppTransID);
            // TransDate is an int in yyyyMMdd form, so integer division by 10000 drops the month
            // and day digits and leaves the year.
            Assert.Equal(DateTime.Now.Year, eft.TransDate / 10000);

            // resetTrans is expected to clear AuthCode to empty and TransDate to 0.
            eft.resetTrans();
            Assert.Equal("", eft.AuthCode);
            Assert.Equal(0, eft.TransDate);
        }

        [Fact]
        public void SaleWithExpiredCardIsDeclined()
        {
            MonerisESelectEFT eft = Initialized();
            // Expiry 1001 (YYMM) is long past, so the sale is declined instead of left not
            // completed. The codes 05 and 050 in the expected text are the ones the Nst Terminal
            // stub puts on a declined receipt.
            Assert.False(Sale(eft, "4242424242424242", 1001, 500));
            Assert.Equal("05 TRANSACTION NOT APPROVED 050 English", eft.ResponseText);
            Assert.Equal("", eft.AuthCode);
        }

        [Fact]
        public void SaleWithoutCardDataIsNotCompleted()
        {
            MonerisESelectEFT eft = Initialized();
            // An empty card number gives no card data. That is expected to end as "not completed",
            // unlike a decline, and to leave the account number as sixteen zeros.
            Assert.False(Sale(eft, "", 0, 500));
            Assert.Contains("TRANSACTION NOT COMPLETED", eft.ResponseText);
            Assert.Equal("0000000000000000", eft.AccountNumber);
        }

        [Fact]
        public void RefundOfDebitCardFromTrackData()
        {
            MonerisESelectEFT eft = Initialized();
            // No AccountNumber is set, so the card comes from the digits before '=':
            // 6011000990139424. The masked form puts the first four and last four digits together
            // at the front, and the leading 6 is expected to read as debit checking.
            eft.TrackData = ";6011000990139424=99121010000000000?";
            eft.BaseAmount = 250;
            Assert.True(eft.refund());
            Assert.Equal("60119424XXXXXXXX", eft.AccountNumber);
            Assert.Equal(EFTBase.ACCTYPE_DEBITCHECKING, eft.AccountType);
        }

        [Fact]
        public void AuthThenFinalize()
        {
            MonerisESelectEFT eft = Initialized();
            eft.AccountNumber = "5454545454545454";
            eft.ExpiryDate = 9912;
            eft.BaseAmount = 4000;
            Assert.True(eft.auth());
            string trace = eft.TraceNumber;

            Assert.True(eft.finalizeTrans());
            Assert.NotEqual(trace, eft.TraceNumber);

            // A trace number that matches no earlier authorization is expected to make
            // finalizeTrans fail.
            eft.TraceNumber = "999";
            Assert.False(eft.finalizeTrans());
        }

        [Fact]
        public void VoidOfSale()
        {
            MonerisESelectEFT eft = Initialized();
            Assert.True(Sale(eft, "4242424242424242", 9912, 800));
            Assert.True(eft.voidTrans());
            Assert.Contains("APPROVED", eft.ResponseText);
        }

        [Fact]
        public void BatchTotalsPerCardType()
        {
            MonerisESelectEFT eft = Initialized();
            // On Visa there are sales of 10.00 and 2.50, then the 2.50 is voided, then a 3.00
            // refund; on Mastercard there is one 5.00 sale. The voided sale still counts as a
            // purchase (2 for 12.50) and its void counts as a 2.50 correction.
            Sale(eft, "4242424242424242", 9912, 1000);
            Sale(eft, "4242424242424242", 9912, 250);
            Assert.True(eft.voidTrans());
            Sale(eft, "5454545454545454", 9912, 500);
            eft.AccountNumber = "4242424242424242";
            eft.BaseAmount = 300;
            Assert.True(eft.refund());

            Assert.True(eft.batch());
            string text = eft.ResponseText;
            // The Visa section runs from "VISA: " to "MASTERCARD: ", so this relies on Visa being
            // listed first in the text.
            string visa = text.Substring(text.IndexOf("VISA: "), text.IndexOf("MASTERCARD: ") - text.IndexOf("VISA: "));
            foreach (string total in new[] { "Purchase Count:\t2", "Purchase Amount:\t12.50", "Refund Count:\t1", "Refund Amount:\t3.00", "Correction Count:\t1", "Correction Amount:\t2.50" })
                Assert.Contains(total + "\r\n", visa);
            Assert.Contains("Purchase Amount:\t5.00", text.Substring(text.IndexOf("MASTERCARD: ")));

            // A second batch right after finds nothing open and is expected to report only that
            // the batch closed.
            Assert.True(eft.batch());
            Assert.Equal("Batch closed successfully.", eft.ResponseText);
        }

        [Fact]
        public void ParseAccountTypeMapsProcessorCodes()
        {
            MonerisESelectEFT eft = new MonerisESelectEFT();
            // Processor codes 1, 2 and 4 map to debit checking, debit savings and credit, and null
            // is expected to fall back to credit.
            Assert.Equal(EFTBase.ACCTYPE_DEBITCHECKING, eft.parseAccountType("1"));
            Assert.Equal(EFTBase.ACCTYPE_DEBITSAVINGS, eft.parseAccountType("2"));
            Assert.Equal(EFTBase.ACCTYPE_CREDIT, eft.parseAccountType("4"));
            Assert.Equal(EFTBase.ACCTYPE_CREDIT, eft.parseAccountType(null));
        }
    }
}
