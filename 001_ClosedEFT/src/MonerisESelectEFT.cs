/*
 * Drives a Moneris terminal through the Nst library's Terminal class and maps its receipts onto
 * the fields of EFTBase. Each transaction waits for the terminal-ready flag, clears it, and issues
 * one terminal command with a receipt callback. It then blocks in getResponse() on an
 * AutoResetEvent until that callback stores its verdict in responseResult and sets the event. The
 * callbacks write the result fields directly, so callers read them only after the method returns.
 * initialize() must succeed before any transaction, and shutdown() drops the terminal so the next
 * initialize() builds a new one.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using Nst;

namespace ClosedEFT
{
    /// <summary>
    /// Outgoing values are converted here: cents become "12.34" strings, empty strings become null,
    /// the expiry becomes two zero-padded pairs, and order IDs get a month and day prefix.
    /// </summary>
    public class MonerisESelectEFT : EFTBase
    {
        #region Moneris Constants

        /// <summary>
        /// parseAccountType() compares receipt.AccountType against these codes; any other code maps
        /// to credit.
        /// </summary>
        public string MON_ACCOUNTTYPE_DEBITCHEQUING = "1";
        public string MON_ACCOUNTTYPE_DEBITSAVINGS = "2";
        public string MON_ACCOUNTTYPE_CREDIT = "4";

        /// <summary>
        /// getRequestECom() sends "27" as the ecommerce indicator for MOTO and eCommerce industry
        /// types, and "00" for all others.
        /// </summary>
        public string MON_ECOM_PRESENT = "00";
        public string MON_ECOM_NOTPRESENT = "27";

        #endregion
        #region Moneris Variables

        private Terminal terminal = null;
        /// <summary>
        /// Every receipt callback signals this event and getResponse() waits on it. responseResult
        /// carries the callback's verdict across to the waiting method.
        /// </summary>
        private AutoResetEvent reponseEvent = new AutoResetEvent(false);
        private bool responseResult;

        #endregion
        #region Initialization Code

        public override bool initialize()
        {
            try
            {
                // While a terminal already exists, a second call builds nothing and returns the
                // current initialized flag.
                if (terminal == null)
                {
                    terminal = new Terminal(Language.English, new TerminalReadyHandler(terminal_Ready));

                    // merchantID goes in as the store ID and terminalID as the API token. These
                    // and the host must be set before this call.
                    terminal.SpedCommPort = DevicePort;
                    
                    terminal.Host = processorHost;
                    terminal.StoreId = merchantID;
                    terminal.ApiToken = terminalID;

                    // CommandTimeout also sizes the waits here. getResponse() waits
                    // CommandTimeout*2 seconds (60), and checkTerminalReady() polls for about
                    // CommandTimeout seconds.
                    terminal.CommandTimeout = 30;
                    terminal.PromptTimeout = 3;

                    // Tip prompting is on only for the restaurant type, which includes the default
                    // because the IndustryType setter remaps 0.
                    terminal.Tip = (IndustryType == INDUSTRYTYPE_RESTAURANT);
                    terminal.TipType = TipType.Always;

                    terminal.Initialize();

                    // Wait for Terminal to setup
                    Thread.Sleep(1000);

                    // receipt_Ready_Initialization reports the key exchange result by setting
                    // responseResult and signalling the event that getResponse() waits on.
                    terminal.KeyExchange(new ReceiptReadyHandler(receipt_Ready_Initialization));

                    initialized = getResponse();

                    // Make sure the Terminal is Ready for transactions.
                    if (initialized)
                    {
                        // initialized stays true even when the ready flag does not arrive in time;
                        // only responseText records the difference.
                        if (checkTerminalReady())
                        {
                            responseText += " & Ready";
                        }
                        else
                        {
                            responseText += " BUT NOT Ready";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                responseText = "initialize:" + e.Message;
            }
            // This runs both for a failed key exchange and after an exception.
            if (!initialized)
            {
                // Close the port so that the next call starts over.
                shutdown();
            }
            return initialized;
        }

        public override void shutdown()
        {
            try
            {
                if (terminal != null)
                {
                    terminal.Close();
                }
                terminal = null;
            }
            catch (Exception e)
            {
                responseText = "shutdown:" + e.Message;
            }
        }

        #endregion
        #region Private Routines

        private bool getResponse()
        {
            bool result = false;
            try
            {
                // With CommandTimeout 30 the wait is 60 seconds. On a timeout, result stays false
                // and responseText says so.
                if (reponseEvent.WaitOne(new System.TimeSpan(0, 0, terminal.CommandTimeout*2), false))
                {
                    result = responseResult;
                }
                else
                {
                    responseText = "Timed Out";
                }
                // An AutoResetEvent already clears itself after a successful wait, so this Reset
                // only matters after a timeout.
                reponseEvent.Reset();
            }
            catch (Exception e)
            {
                responseText = "getResponse:" + e.Message;
            }
            return result;
        }

        private int parseAmount(string number)
        {
            int amount = 0;
            try
            {
                // Parses the text in invariant culture and rounds half up to cents. "12.345" gives
                // 1234.5 + 0.5 = 1235, and "10.00" gives 1000. Text that fails to parse yields 0
                // because the exception is swallowed.
                amount = (int)(Convert.ToDouble(number, System.Globalization.CultureInfo.InvariantCulture) * 100.0 + 0.5);
            }
            catch (Exception)
            {
            }
            return amount;
        }
        
        private string formatAmount(int number)
        {
            // This is the inverse of parseAmount for sending: 1235 becomes "12.35", always with
            // two decimals and a dot whatever the culture.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F2}",(Convert.ToDouble(number)/100.0));
        }

        private string formatNumber2(int number)
        {
            // Pads to at least two digits, so 5 becomes "05"; values of 100 or more keep all their
            // digits.
            return String.Format("{0:00}", number);
        }

        private string getRequestECom()
        {
            if ((industryType == INDUSTRYTYPE_MOTO) || (industryType == INDUSTRYTYPE_ECOMMERCE))
                return MON_ECOM_NOTPRESENT;
            else
                return MON_ECOM_PRESENT;
        }

        private string getRequestString(string str)
        {
            // Returns null for empty input, so the terminal call gets null instead of an empty
            // string.
            if ((str != null) && (!str.Equals("")))
                return str;
            else
                return null;
        }

        private string getRequestAccountNumber()
        {
            return getRequestString(accountNumber);
        }

        private string getRequestExpiryDate()
        {
            if (expiryDate != 0)
                return formatNumber2(expiryDate/100) + formatNumber2(expiryDate%100);
            else
                return null;
        }

        private string getRequestTrackData()
        {
            return getRequestString(trackData);
        }

        private bool checkTerminalReady()
        {
            bool result = false;
            int n=0;
            try
            {
                // Polls every 500 ms, pumping Windows Forms messages between sleeps, until
                // terminal_Ready sets the flag. The 61st pass breaks out, so with CommandTimeout
                // 30 the wait is about 30.5 seconds.
                while (!isTerminalReady)
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                    if (++n > (terminal.CommandTimeout * 2))
                    {
                        break;
                    }
                }
                result = isTerminalReady;
                // A reply that came after its transaction timed out must not answer the next one.
                reponseEvent.Reset();
            }
            catch (Exception e)
            {
                responseText = "checkTerminalReady:" + e.Message;
            }
            return result;
        }

        #endregion
        #region Transaction Code

        public override bool auth()
        {
            bool result = false;
            try
            {
                // Every transaction follows this pattern: wait for ready, clear the flag so the
                // next call waits for a fresh ready signal, send the command, then block on the
                // receipt.
                if (checkTerminalReady())
                {
                    isTerminalReady = false;
                    // orderId, amount, PAN, expiryDate, trackData, invoiceNumber, ecommerceInd, customerId, receiptHandler
                    terminal.CreditPreauth(
                        formatOrderID(transID),
                        formatAmount(baseAmount),
                        getRequestAccountNumber(),
                        getRequestExpiryDate(),
                        getRequestTrackData(),
                        Convert.ToString(invoiceID),
                        getRequestECom(),
                        null,
                        new ReceiptReadyHandler(receipt_Ready_Transaction)
                    );
                    result = getResponse();
                }
            }
            catch (Exception e)
            {
                responseText = "auth:" + e.Message;
            }
            return result;
        }

        public override bool finalizeTrans()
        {
            bool result = false;
            try
            {
                if (checkTerminalReady())
                {
                    // The completion points back to the preauth through appTransID and
                    // traceNumber. receipt_Ready_Transaction stored these from the approved
                    // receipt's OrderId and TransactionNo.
                    isTerminalReady = false;
                    // origAppTransId, origTransNumber, amount, PAN, expiryDate, trackData, ecommerceInd, customerId, receiptHandler
                    terminal.CreditPreauthCompletion( 
                        appTransID,
                        traceNumber,
                        formatAmount(baseAmount),
                        getRequestAccountNumber(),
                        getRequestExpiryDate(),
                        getRequestTrackData(),
                        getRequestECom(),
                        null,
                        new ReceiptReadyHandler(receipt_Ready_Transaction)
                   );
                    result = getResponse();
                }
            }
            catch (Exception e)
            {
                responseText = "finalizeTrans:" + e.Message;
            }
            return result;
        }

        public override bool voidTrans()
        {
            bool result = false;
            try
            {
                if (checkTerminalReady())
                {
                    // A correction sends baseAmount + tipAmount, while the other transactions send
                    // baseAmount alone.
                    isTerminalReady = false;
                    // origAppTransId, origTransNumber, amount, PAN, expiryDate, trackData, ecommerceInd, customerId, receiptHandler
                    terminal.PurchaseCorrection(
                        appTransID,
                        traceNumber,
                        formatAmount(baseAmount+tipAmount),
                        getRequestAccountNumber(),
                        getRequestExpiryDate(),
                        getRequestTrackData(),
                        getRequestECom(),
                        null,
                        new ReceiptReadyHandler(receipt_Ready_Transaction)
                    );
                    result = getResponse();
                }
            }
            catch (Exception e)
            {
                responseText = "voidTrans:" + e.Message;
            }
            return result;
        }
        
        public override bool sale()
        {
            bool result = false;
            try
            {
                if (checkTerminalReady())
                {
                    isTerminalReady = false;
                    // formatOrderID builds the order ID, and the invoice number goes out as the
                    // decimal text of invoiceID (0 when unset).
                    terminal.Purchase(
                        formatOrderID(transID),
                        formatAmount(baseAmount),
                        getRequestAccountNumber(),
                        getRequestExpiryDate(),
                        getRequestTrackData(),
                        Convert.ToString(invoiceID),
                        getRequestECom(),
                        null,
                        new ReceiptReadyHandler(receipt_Ready_Transaction)
                    );
                    result = getResponse();
                }
            }
            catch (Exception e)
            {
                responseText = "sale:" + e.Message;
            }
            return result;
        }

        public override bool inquire()
        {
            // Always reports failure and issues no terminal command.
            return false;
        }

        public override bool refund()
        {
            bool result = false;
            try
            {
                if (checkTerminalReady())
                {
                    isTerminalReady = false;
                    // The refund is sent with the same argument list as sale().
                    terminal.IndRefund(
                        formatOrderID(transID),
                        formatAmount(baseAmount),
                        getRequestAccountNumber(),
                        getRequestExpiryDate(),
                        getRequestTrackData(),
                        Convert.ToString(invoiceID),
                        getRequestECom(),
                        null,
                        new ReceiptReadyHandler(receipt_Ready_Transaction)
                    );
                    result = getResponse();
                }
            }
            catch (Exception e)
            {
                responseText = "refund:" + e.Message;
            }
            return result;
        }

        public override bool batch()
        {
            bool result = false;
            try
            {
                if (checkTerminalReady())
                {
                    // Unlike the other commands, batch does not clear isTerminalReady before
                    // sending.
                    terminal.BatchClose(new ReceiptReadyHandler(receipt_Ready_BatchClose));
                    result = getResponse();
                }
            }
            catch (Exception e)
            {
                responseText = "batch:" + e.Message;
            }
            return result;
        }

        #endregion
        #region Terminal Event Code

        private void terminal_Ready()
        {
            // The terminal raises this when it can accept a command; each transaction method
            // clears the flag again before it sends.
            isTerminalReady = true;
        }

        private void receipt_Ready_Initialization(TerminalReceipt receipt)
        {
            // Success here means only that the receipt carries no error code.
            responseResult = (receipt.ErrorCode == TerminalException.ErrorCodes.NoError);
            if (!responseResult)
            {
                responseCode = Convert.ToString(receipt.ErrorCode);
                responseText = TerminalException.GetErrorMessage(receipt.ErrorCode);
            }
            else
            {
                responseText = "Initialized!";
            }
            // Let waiting thread know we're done
            reponseEvent.Set();
        }

        private void receipt_Ready_BatchClose(TerminalReceipt receipt)
        {
            // A batch succeeds only when the receipt has no error code and its batch-close status
            // is "true".
            responseResult = (receipt.ErrorCode == TerminalException.ErrorCodes.NoError);
            if (!responseResult)
            {
                responseCode = Convert.ToString(receipt.ErrorCode);
                responseText = TerminalException.GetErrorMessage(receipt.ErrorCode);
            }
            else
            {
                // Main Process Code line sets Batch Close success based on status message.
                responseResult = (receipt.GetBatchCloseStatus() == "true");
                responseCode = receipt.ResponseCode;
                responseText = receipt.Message;

                if (!responseResult)
                {
                    responseText = "Gateway had a problem closing batch.";
                }
                else
                {
                    // otherwise iterate through and display transaction totals by card 
                    // type (VISA, MASTERCARD, etc)
                    String[] cardTypes = receipt.GetCardTypes();
                    // Create buffer
                    System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
                    // Append default text for first part of message
                    sBuilder.Append("Batch closed successfully.");

                    // iterate through the card types
                    foreach (String cardType in cardTypes)
                    {
                        // create heading
                        sBuilder.Append(cardType + ": \r\n");
                        // add card type purchase count
                        sBuilder.Append("Purchase Count:\t".PadLeft(22) + receipt.GetPurchaseCount(cardType) + "\r\n");
                        // add card type purchase amount
                        sBuilder.Append("Purchase Amount:\t".PadLeft(22) + receipt.GetPurchaseAmount(cardType) + "\r\n\r\n");
                        //add card type refund count
                        sBuilder.Append("Refund Count:\t".PadLeft(22) + receipt.GetRefundCount(cardType) + "\r\n");
                        //add card type refund amount
                        sBuilder.Append("Refund Amount:\t".PadLeft(22) + receipt.GetRefundAmount(cardType) + "\r\n\r\n");
                        //add card type correction count
                        sBuilder.Append("Correction Count:\t".PadLeft(22) + receipt.GetCorrectionCount(cardType) + "\r\n");
                        //add card type correction amount
                        sBuilder.Append("Correction Amount:\t".PadLeft(22) + receipt.GetCorrectionAmount(cardType) + "\r\n");

                    }
                    // Lists counts and amounts of purchases, refunds and corrections for each card
                    // type, after the opening sentence.
                    responseText = sBuilder.ToString();
                }
            }
            // Let waiting thread know we're done
            reponseEvent.Set();
        }

        private void receipt_Ready_Transaction(TerminalReceipt receipt)
        {
            // An error code means the command did not complete.
            responseResult = (receipt.ErrorCode == TerminalException.ErrorCodes.NoError);
            if (!responseResult)
            {
                responseCode = Convert.ToString(receipt.ErrorCode);
                responseText = TerminalException.GetErrorMessage(receipt.ErrorCode);

                accountNumber = "0000000000000000";
                accountType = parseAccountType(MON_ACCOUNTTYPE_DEBITCHEQUING);
                authCode = "";
                tipAmount = parseAmount(receipt.TipAmount);
                baseAmount = parseAmount(receipt.Amount)-tipAmount;
                traceNumber = receipt.TransactionNo;
                appTransID = receipt.OrderId;
                referenceNumber = receipt.RefNum;

                DateTime t = DateTime.Now;
                // Packs the local clock as YYYYMMDD and HHMMSS, the same integer layout parsed
                // from completed receipts.
                transDate = t.Year * 10000 + t.Month * 100 + t.Day;
                transTime = t.Hour * 10000 + t.Minute * 100 + t.Second;

                string lang = "English";
                string declinedMsg = " TRANSACTION NOT COMPLETED ";
                responseText = receipt.IsoCode + declinedMsg + receipt.ResponseCode + " " + lang;
            }
            else
            {
                string s = 
                "Account Type:\t".PadLeft(20) + receipt.AccountType + "\r\n" + 
                "Amount:\t".PadLeft(20) + receipt.Amount + "\r\n" + 
                "Auth Code:\t".PadLeft(20) + receipt.AuthCode + "\r\n" + 
                "Card Type:\t".PadLeft(20) + receipt.CardType + "\r\n" + 
                "Completed:\t".PadLeft(20) + receipt.Completed + "\r\n" + 
                "Ecom Ind:\t".PadLeft(20) + receipt.Ecom + "\r\n" + 
                "Error Code:\t".PadLeft(20) + (int)receipt.ErrorCode + "\r\n" + 
                "Error Msg:\t".PadLeft(20) + receipt.ErrorMessage + "\r\n" + 
                "Iso Code:\t".PadLeft(20) + receipt.IsoCode + "\r\n" + 
                "Language:\t".PadLeft(20) + receipt.Lang + "\r\n" + 
                "Order Id:\t".PadLeft(20) + receipt.OrderId + "\r\n" + 
                "Pan:\t".PadLeft(20) + receipt.Pan + "\r\n" + 
                "Receipt Id:\t".PadLeft(20) + receipt.ReceiptId + "\r\n" + 
                "Ref Num:\t".PadLeft(20) + receipt.RefNum + "\r\n" + 
                "Response Code:\t".PadLeft(20) + receipt.ResponseCode + "\r\n" + 
                "Store Id:\t".PadLeft(20) + receipt.StoreId + "\r\n" + 
                "Terminal Id:\t".PadLeft(20) + receipt.TerminalId + "\r\n" + 
                "Transaction No:\t".PadLeft(20) + receipt.TransactionNo + "\r\n" + 
                "Transaction Date:\t".PadLeft(20) + receipt.TransDate + "\r\n" + 
                "Transaction Time:\t".PadLeft(20) + receipt.TransTime + "\r\n" + 
                "Transaction Type:\t".PadLeft(20) + receipt.TransType + "\r\n";


                using (StreamWriter sw = File.CreateText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "test.txt")))
                {
                    sw.Write(s);
                }

                // A receipt without an error code can still be a decline: a response code below 50
                // approves, and 50 or above declines.
                responseResult = (Convert.ToInt32(receipt.ResponseCode) < 50);
                responseCode = receipt.ResponseCode;

                accountType = parseAccountType(receipt.AccountType);
                accountNumber = receipt.Pan;
                // PANs shorter than 16 characters are padded to 16 with X characters.
                if (accountNumber.Length < 16)
                {
                    if (accountType == ACCTYPE_CREDIT)
                    {
                        // account is number is missing spaces from hyphen, 
                        // but pattern type is credit, apply tokenization pattern for credit
                        int count = ((accountNumber.Length < 4) ? (accountNumber.Length/2) : 4);
                        // For credit, the Xs go before the last four characters. A 12-character
                        // "123456781234" has lastFourStart 8 and maskCount 4, giving "12345678" +
                        // "XXXX" + "1234".
                        int lastFourStart=accountNumber.Length-4;
                        int maskCount = 16-accountNumber.Length;
                        accountNumber = accountNumber.Substring(0,lastFourStart)+"".PadRight(maskCount,'X')+accountNumber.Substring(lastFourStart,count);
                    }
                    else
                    {
                        // Debit PANs get Xs appended until they reach 16 characters.
                        accountNumber = accountNumber.PadRight(16,'X');
                    }
                }

// Moneris sends dates in YYYY-MM-DD format, but we need YYYYMMDD
// Moneris sends times in HH:mm:ss format, but we need HHmmss

                transDate = System.Convert.ToInt32(receipt.TransDate.Substring(0,4))*10000 + 
                            System.Convert.ToInt32(receipt.TransDate.Substring(5,2))*100 + 
                            System.Convert.ToInt32(receipt.TransDate.Substring(8,2));
                // The time is read at fixed offsets: "14:05:09" yields 14, 05 and 09, giving
                // 140509. The date is read the same way from offsets 0, 5 and 8.
                transTime = System.Convert.ToInt32(receipt.TransTime.Substring(0,2))*10000 +
                            System.Convert.ToInt32(receipt.TransTime.Substring(3,2))*100 +
                            System.Convert.ToInt32(receipt.TransTime.Substring(6,2));

                string lang = receipt.Lang;
                string decMsg = null;

                if (!responseResult)
                {
                    authCode = "";
                    // Only English and French have messages. Any other language leaves decMsg
                    // null, which string concatenation treats as empty.
                    if (lang.Equals("English")) { decMsg = " TRANSACTION NOT APPROVED "; }
                    if (lang.Equals("French")) { decMsg = " OPERATION REFUSEE "; }
                    responseText = receipt.IsoCode + decMsg + receipt.ResponseCode + " " + lang;
                }
                else
                {
                    authCode = receipt.AuthCode;
                    tipAmount = parseAmount(receipt.TipAmount);
                    // Base is total minus tip: Amount "25.00" with TipAmount "5.00" gives 2500 -
                    // 500 = 2000.
                    baseAmount = parseAmount(receipt.Amount)-tipAmount;
                    // finalizeTrans() and voidTrans() send these references back for this
                    // transaction.
                    traceNumber = receipt.TransactionNo;
                    appTransID = receipt.OrderId;
                    referenceNumber = receipt.RefNum;

                    if (lang.Equals("English")) { decMsg = " APPROVED - THANK YOU "; }
                    if (receipt.Lang.Equals("French")) { decMsg = " APPROUVEE - MERCI "; }
                    responseText = receipt.IsoCode + decMsg + receipt.ResponseCode + " " + lang;
                }
            }
            // Let waiting thread know we're done
            reponseEvent.Set();
        }
 
        #endregion
        #region More Routines

        /// <summary>
        /// Maps "1", "2" and "4" to ACCTYPE_DEBITCHECKING, ACCTYPE_DEBITSAVINGS and ACCTYPE_CREDIT;
        /// null or any other code gives ACCTYPE_CREDIT.
        /// </summary>
        public int parseAccountType(string accountType)
        {
            int acctType = ACCTYPE_CREDIT;
            if (accountType != null)
            {
                if (accountType.Equals(MON_ACCOUNTTYPE_DEBITCHEQUING))
                {
                    acctType = ACCTYPE_DEBITCHECKING;
                }
                else if (accountType.Equals(MON_ACCOUNTTYPE_DEBITSAVINGS))
                {
                    acctType = ACCTYPE_DEBITSAVINGS;
                }
                else if (accountType.Equals(MON_ACCOUNTTYPE_CREDIT))
                {
                    acctType = ACCTYPE_CREDIT;
                }
            }
            return acctType;
        }

        private string formatOrderID(int transId)
        {
            string tId = Convert.ToString(transId);
            DateTime dt = DateTime.Now;
            // Before 04:00 the previous day is used. transId 57 at 02:30 on day 15 of month 6
            // gives "0614.57", and at 10:00 it would give "0615.57".
            if (dt.Hour < 4)
                dt = dt.AddDays(-1);
            string tMM = formatNumber2(dt.Month);
            string tDD = formatNumber2(dt.Day);
            tId = tMM + tDD + "." + tId;
            return tId;
        }   

        #endregion
    }
}
