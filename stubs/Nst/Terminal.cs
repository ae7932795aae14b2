// Stand-in for the card terminal's .NET API (namespace Nst). No PIN pad or payment gateway is
// here: this class answers each call from what it is sent, on a worker thread as a device does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Nst
{
    public enum Language { English, French }

    public enum TipType { Always }

    public delegate void TerminalReadyHandler();

    public delegate void ReceiptReadyHandler(TerminalReceipt receipt);

    public class Terminal
    {
        private readonly Language language;
        private readonly TerminalReadyHandler readyHandler;
        // Approved transactions; those from batchStart on are in the open batch.
        private readonly List<TerminalReceipt> journal = new List<TerminalReceipt>();
        private int batchStart;
        private int lastTransactionNo;
        private bool open;

        public Terminal(Language language, TerminalReadyHandler readyHandler)
        {
            this.language = language;
            this.readyHandler = readyHandler;
        }

        public string SpedCommPort { get; set; }
        public string Host { get; set; }
        public string StoreId { get; set; }
        public string ApiToken { get; set; }
        public int CommandTimeout { get; set; }
        public int PromptTimeout { get; set; }
        public bool Tip { get; set; }
        public TipType TipType { get; set; }

        public void Initialize() { open = true; }

        public void Close() { open = false; }

        public void KeyExchange(ReceiptReadyHandler receiptHandler)
        {
            Answer(receiptHandler, delegate
            {
                bool keys = !string.IsNullOrEmpty(StoreId) && !string.IsNullOrEmpty(ApiToken);
                return new TerminalReceipt { ErrorCode = keys ? TerminalException.ErrorCodes.NoError : TerminalException.ErrorCodes.KeyExchangeFailed };
            });
        }

        public void Purchase(string orderId, string amount, string pan, string expiryDate, string trackData, string invoiceNumber, string ecommerceInd, string customerId, ReceiptReadyHandler receiptHandler)
        {
            Answer(receiptHandler, delegate { return Transact("Purchase", orderId, amount, CardNumber(pan, trackData), expiryDate, ecommerceInd, true); });
        }

        public void CreditPreauth(string orderId, string amount, string pan, string expiryDate, string trackData, string invoiceNumber, string ecommerceInd, string customerId, ReceiptReadyHandler receiptHandler)
        {
            Answer(receiptHandler, delegate { return Transact("PreAuth", orderId, amount, CardNumber(pan, trackData), expiryDate, ecommerceInd, true); });
        }

        public void IndRefund(string orderId, string amount, string pan, string expiryDate, string trackData, string invoiceNumber, string ecommerceInd, string customerId, ReceiptReadyHandler receiptHandler)
        {
            Answer(receiptHandler, delegate { return Transact("Refund", orderId, amount, CardNumber(pan, trackData), expiryDate, ecommerceInd, true); });
        }

        public void CreditPreauthCompletion(string origAppTransId, string origTransNumber, string amount, string pan, string expiryDate, string trackData, string ecommerceInd, string customerId, ReceiptReadyHandler receiptHandler)
        {
            Answer(receiptHandler, delegate { return FollowUp("Completion", origAppTransId, origTransNumber, amount, pan, trackData, ecommerceInd); });
        }

        public void PurchaseCorrection(string origAppTransId, string origTransNumber, string amount, string pan, string expiryDate, string trackData, string ecommerceInd, string customerId, ReceiptReadyHandler receiptHandler)
        {
            Answer(receiptHandler, delegate { return FollowUp("Correction", origAppTransId, origTransNumber, amount, pan, trackData, ecommerceInd); });
        }

        public void BatchClose(ReceiptReadyHandler receiptHandler)
        {
            Answer(receiptHandler, delegate
            {
                TerminalReceipt receipt = new TerminalReceipt { Batch = journal.GetRange(batchStart, journal.Count - batchStart) };
                batchStart = journal.Count;
                return receipt;
            });
        }

        // Answers on a worker thread through the receipt handler, then signals ready.
        private void Answer(ReceiptReadyHandler receiptHandler, Func<TerminalReceipt> work)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                TerminalReceipt receipt;
                lock (journal)
                    receipt = open ? work() : new TerminalReceipt { ErrorCode = TerminalException.ErrorCodes.TerminalClosed };
                receiptHandler(receipt);
                readyHandler();
            });
        }

        // The card number from the PAN, else the digits before '=' in the track data.
        private static string CardNumber(string pan, string trackData)
        {
            if (pan != null)
                return pan;
            if (trackData == null)
                return null;
            string digits = "";
            foreach (char c in trackData.Split('=')[0])
                if (char.IsDigit(c))
                    digits += c;
            return digits;
        }

        // A completion or correction: the original must be an open transaction with that order id and number.
        private TerminalReceipt FollowUp(string transType, string origOrderId, string origTransNo, string amount, string pan, string trackData, string ecommerceInd)
        {
            TerminalReceipt original = journal.Find(r => r.OrderId == origOrderId && r.TransactionNo == origTransNo && !r.Voided);
            string card = original != null ? original.Card : CardNumber(pan, trackData);
            TerminalReceipt receipt = Transact(transType, origOrderId, amount, card, null, ecommerceInd, original != null);
            if (original != null && transType == "Correction")
                original.Voided = true;
            return receipt;
        }

        private TerminalReceipt Transact(string transType, string orderId, string amount, string card, string expiryDate, string ecommerceInd, bool found)
        {
            if (string.IsNullOrEmpty(card))
                return new TerminalReceipt { ErrorCode = TerminalException.ErrorCodes.NoCardData };

            DateTime now = DateTime.Now;
            bool approved = found && (expiryDate == null || string.CompareOrdinal(expiryDate, now.ToString("yyMM", CultureInfo.InvariantCulture)) >= 0);
            string cardType = card[0] == '4' ? "VISA" : card[0] == '5' ? "MASTERCARD" : card[0] == '3' ? "AMEX" : "DEBIT";
            TerminalReceipt receipt = new TerminalReceipt
            {
                Card = card,
                Pan = card.Length > 8 ? card.Substring(0, 4) + card.Substring(card.Length - 4) : card,
                CardType = cardType,
                AccountType = cardType == "DEBIT" ? "1" : "4",
                TransType = transType,
                OrderId = orderId,
                Amount = amount,
                TipAmount = "0.00",
                Ecom = ecommerceInd,
                StoreId = StoreId,
                Lang = language == Language.French ? "French" : "English",
                TransDate = now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                TransTime = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                Completed = approved ? "true" : "false",
                ResponseCode = approved ? "027" : "050",
                IsoCode = approved ? "01" : "05"
            };
            if (approved)
            {
                int n = ++lastTransactionNo;
                receipt.TransactionNo = n.ToString(CultureInfo.InvariantCulture);
                receipt.RefNum = n.ToString("D12", CultureInfo.InvariantCulture);
                receipt.ReceiptId = orderId + "-" + receipt.TransactionNo;
                receipt.AuthCode = ((uint)(card + orderId + amount + n).GetHashCode() % 1000000).ToString("D6", CultureInfo.InvariantCulture);
                journal.Add(receipt);
            }
            return receipt;
        }
    }
}
