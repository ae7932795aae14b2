/*
 * Holds the shared state and contract for a card-payment back end. Configuration fields are set
 * before initialize(), transaction input fields before each call, and result fields are filled by
 * a subclass from the processor's reply. Callers set properties, call one of the abstract
 * transaction methods, then read the result properties. resetTrans() clears transaction and result
 * state between transactions and leaves configuration untouched.
 */
namespace ClosedEFT
{
    /// <summary>
    /// Subclasses supply every processor-specific operation; each bool-returning operation reports
    /// success, with details left in ResponseCode and ResponseText.
    /// </summary>
    abstract public class EFTBase : IClosedEFT
    {
        #region Constants

        // Account Types

        public const int ACCTYPE_CREDIT = 0;
        /// <summary>
        /// The account type codes skip 1. ACCTYPE_CREDIT (0) is also what accountType holds after
        /// resetTrans().
        /// </summary>
        public const int ACCTYPE_DEBITCHECKING = 2;
        public const int ACCTYPE_DEBITSAVINGS = 3;

        // Industry Types

        public const int INDUSTRYTYPE_DEFAULT = 0;
        /// <summary>
        /// The IndustryType setter never keeps INDUSTRYTYPE_DEFAULT and stores
        /// INDUSTRYTYPE_RESTAURANT instead. The industryType field itself starts at 0 until the
        /// property is assigned.
        /// </summary>
        public const int INDUSTRYTYPE_RESTAURANT = 1;
        public const int INDUSTRYTYPE_RETAIL = 2;
        public const int INDUSTRYTYPE_HOTEL = 3;
        public const int INDUSTRYTYPE_MOTO = 4;
        public const int INDUSTRYTYPE_ECOMMERCE = 5;

        #endregion
        #region Abstract Routines

        // Initialization functions

        public abstract bool initialize();
        public abstract void shutdown();

        // Transaction functions

        public abstract bool sale();
        public abstract bool refund();
        public abstract bool inquire();
        public abstract bool batch();

        public abstract bool auth();
        public abstract bool finalizeTrans();
        public abstract bool voidTrans();

        #endregion
        #region Initialization Variables

        /// <summary>
        /// Subclasses set initialized in initialize() and flip isTerminalReady from device
        /// callbacks.
        /// </summary>
        protected bool initialized = false;

        protected bool isTerminalReady = false;

        protected int processorType = 0;
        protected int industryType = 0;

        protected string merchantID;
        protected string terminalID;
        protected string processorHost;
        protected string devicePort;

        #endregion
        #region Transaction Variables

        protected int transID;
        protected int invoiceID = 0;

        /// <summary>
        /// Amounts are in cents, so 1250 means 12.50. The Moneris subclass divides by 100 when
        /// sending and multiplies by 100 when reading replies.
        /// </summary>
        protected int baseAmount = 0;
        protected int tipAmount = 0;

        /// <summary>
        /// The expiry is packed as an integer that the Moneris subclass splits into expiryDate/100
        /// and expiryDate%100. A value of 0 means none is sent.
        /// </summary>
        protected int expiryDate = 0;    
        protected string trackData;

        protected int accountType = 0;
        protected string accountNumber;

        protected string authCode;
        protected string appTransID;

        protected string traceNumber;
        protected string referenceNumber;

        /// <summary>
        /// The subclass packs these as YYYYMMDD and HHMMSS integers; for example, 14:05:09 becomes
        /// 140509.
        /// </summary>
        protected int transDate = 0;
        protected int transTime = 0;

        protected string responseCode;
        protected string responseText;
 
        #endregion
        #region Public Properties
            
        public int ProcessorType
        {
            get { return processorType; }
            set { processorType = value; }
        }

        public int IndustryType
        {
            get { return industryType; }
            set { 
                industryType = value;
                // Storing 0 is remapped to restaurant, which in the Moneris subclass also turns on
                // tip prompting.
                if (industryType == INDUSTRYTYPE_DEFAULT)
                    industryType = INDUSTRYTYPE_RESTAURANT;
            }
        }

        public string MerchantID
        {
            get { return merchantID; }
            set { merchantID = value; }
        }

        public string TerminalID
        {
            get { return terminalID; }
            set { terminalID = value; }
        }

        public string ProcessorHost
        {
            get { return processorHost; }
            set { processorHost = value; }
        }

        public string DevicePort
        {
            get { return devicePort; }
            set { devicePort = value; }
        }

        public int TransID
        {
            get { return transID; }
            set { transID = value; }
        }

        public int InvoiceID
        {
            get { return invoiceID; }
            set { invoiceID = value; }
        }

        public int BaseAmount
        {
            get { return baseAmount; }
            set { baseAmount = value; }
        }

        public int TipAmount
        {
            get { return tipAmount; }
            set { tipAmount = value; }
        }

        public int AccountType
        {
            get { return accountType; }
            set { accountType = value; }
        }

        public string AccountNumber
        {
            get { return accountNumber; }
            set { accountNumber = value; }
        }

        public int ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }

        public string TrackData
        {
            get { return trackData; }
            set { trackData = value; }
        }


        public string AuthCode
        {
            get { return authCode; }
            set { authCode = value; }
        }

        public string TraceNumber
        {
            get { return traceNumber; }
            set { traceNumber = value; }
        }
        
        /// <summary>
        /// ReferenceNumber, TransDate, TransTime, ResponseCode and ResponseText have no setter.
        /// Only subclass code writes them, from the processor's reply.
        /// </summary>
        public string ReferenceNumber
        {
            get { return referenceNumber; }
        }

        public int TransDate
        {
            get { return transDate; }
        }

        public int TransTime
        {
            get { return transTime; }
        }

        public string ResponseCode
        {
            get { return responseCode; }
        }

        public string ResponseText
        {
            get { return responseText; }
        }

        public string AppTransID
        {
            get { return appTransID; }
            set { appTransID = value; }
        }
        
        #endregion
        #region Public Methods

        /// <summary>
        /// Clears every transaction and result field to 0 or an empty string, so values from the
        /// last reply are not sent with the next request. Configuration fields, initialized and
        /// isTerminalReady keep their values.
        /// </summary>
        public void resetTrans()
        {
            transID = 0;
            invoiceID = 0;
            baseAmount = 0;
            tipAmount = 0;
            expiryDate = 0;
            trackData = "";
            accountType = 0;
            accountNumber = "";
            authCode = "";
            traceNumber = "";
            appTransID = "";
            referenceNumber = "";
            transDate = 0;
            transTime = 0;
            responseCode = "";
            responseText = "";
        }
        
        #endregion
    }
}
