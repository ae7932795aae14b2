// Stand-in for the card terminal's .NET API (namespace Nst): the error codes that this stand-in answers with.
using System;

namespace Nst
{
    public class TerminalException : Exception
    {
        public enum ErrorCodes { NoError, TerminalClosed, KeyExchangeFailed, NoCardData }

        public static string GetErrorMessage(ErrorCodes code)
        {
            switch (code)
            {
                case ErrorCodes.NoError: return "No error";
                case ErrorCodes.TerminalClosed: return "Terminal is not open";
                case ErrorCodes.KeyExchangeFailed: return "Key exchange failed: store id or API token missing";
                default: return "No card data: neither PAN nor track data given";
            }
        }
    }
}
