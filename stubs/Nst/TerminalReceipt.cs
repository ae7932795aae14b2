// Stand-in for the card terminal's .NET API (namespace Nst): the receipt a call answers with,
// and for a batch close the totals per card type of the transactions it closed.
using System.Collections.Generic;
using System.Globalization;

namespace Nst
{
    public class TerminalReceipt
    {
        public TerminalException.ErrorCodes ErrorCode { get; internal set; }
        public string ErrorMessage { get { return TerminalException.GetErrorMessage(ErrorCode); } }

        public string AccountType { get; internal set; }
        public string Amount { get; internal set; }
        public string AuthCode { get; internal set; }
        public string CardType { get; internal set; }
        public string Completed { get; internal set; }
        public string Ecom { get; internal set; }
        public string IsoCode { get; internal set; }
        public string Lang { get; internal set; }
        public string Message { get; internal set; }
        public string OrderId { get; internal set; }
        public string Pan { get; internal set; }
        public string ReceiptId { get; internal set; }
        public string RefNum { get; internal set; }
        public string ResponseCode { get; internal set; }
        public string StoreId { get; internal set; }
        public string TerminalId { get; internal set; }
        public string TipAmount { get; internal set; }
        public string TransactionNo { get; internal set; }
        public string TransDate { get; internal set; }
        public string TransTime { get; internal set; }
        public string TransType { get; internal set; }

        // The whole card number, kept for the completion or correction that follows this transaction.
        internal string Card;
        internal bool Voided;
        // The transactions a batch close closed; null on other receipts.
        internal List<TerminalReceipt> Batch;

        public string GetBatchCloseStatus() { return Batch != null ? "true" : "false"; }

        public string[] GetCardTypes()
        {
            List<string> types = new List<string>();
            foreach (TerminalReceipt r in Batch)
                if (!types.Contains(r.CardType))
                    types.Add(r.CardType);
            return types.ToArray();
        }

        public string GetPurchaseCount(string cardType) { return Total(cardType, false, "Purchase", "Completion"); }
        public string GetPurchaseAmount(string cardType) { return Total(cardType, true, "Purchase", "Completion"); }
        public string GetRefundCount(string cardType) { return Total(cardType, false, "Refund"); }
        public string GetRefundAmount(string cardType) { return Total(cardType, true, "Refund"); }
        public string GetCorrectionCount(string cardType) { return Total(cardType, false, "Correction"); }
        public string GetCorrectionAmount(string cardType) { return Total(cardType, true, "Correction"); }

        private string Total(string cardType, bool amount, params string[] transTypes)
        {
            int count = 0;
            decimal sum = 0;
            foreach (TerminalReceipt r in Batch)
                if (r.CardType == cardType && System.Array.IndexOf(transTypes, r.TransType) >= 0)
                {
                    count++;
                    sum += decimal.Parse(r.Amount, CultureInfo.InvariantCulture);
                }
            return amount ? sum.ToString("0.00", CultureInfo.InvariantCulture) : count.ToString(CultureInfo.InvariantCulture);
        }
    }
}
