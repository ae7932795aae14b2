/*
 * Declares what a payment back end exposes to callers: configure properties, call initialize(),
 * run transactions that each return true on success, then read the reply through the getter-only
 * properties.
 */
namespace ClosedEFT
{
    public interface IClosedEFT
    {
        // Initialization functions

        bool initialize();
        void shutdown();
        
        // Variable functions

        void resetTrans();

        // Transaction functions

        bool sale();
        bool refund();
        bool inquire();
        bool batch();

        bool auth();
        bool finalizeTrans();
        bool voidTrans();
        
        // Properties

        int ProcessorType {get;set;}
        int IndustryType {get;set;}

        string DevicePort {get;set;}
        string MerchantID {get;set;}
        string TerminalID {get;set;}
        string ProcessorHost {get;set;}
        
        int TransID {get;set;}
        int InvoiceID {get;set;}

        int BaseAmount {get;set;}
        int TipAmount {get;set;}

        int ExpiryDate {get;set;}    
        string TrackData {get;set;}
        
        int AccountType {get;set;}   
        string AccountNumber {get;set;}
        
        string AuthCode {get;set;}
        string TraceNumber {get;set;}
        string AppTransID {get;set;}
        /// <summary>
        /// These five are get-only because they carry the processor's reply rather than request
        /// input.
        /// </summary>
        string ReferenceNumber {get;}
        
        int TransDate {get;}
        int TransTime {get;}
        
        string ResponseCode {get;}
        string ResponseText {get;}
    }
}
