/*
 * Exposes a COM-callable method that takes a message and a key as hex text, converts both to
 * bytes, passes them to lordelinDUKPT.OpenClearingMessage, and returns the result as spaced hex
 * text.
 */
using lordelin;
using System;
using System.Runtime.InteropServices;

namespace LorveRen
{
    /// <summary>
    /// With no class interface, COM clients reach this class only through LordelinDecryptionInterface.
    /// </summary>
    [
       ClassInterface(ClassInterfaceType.None),
       Guid("2a3ad865-6ee1-4c57-9136-2da3254a5590")
    ]
    public class LordelinDecryption : LordelinDecryptionInterface
    {
        public LordelinDecryption()
        {
           
        }

        public string OpenClearingMessage(string clearingMessage, string BDK_Value)
        {
            try
            {
                byte[] ClearingMessageByteArray = StringToByteArray(clearingMessage);
                byte[] BDKByteArray = StringToByteArray(BDK_Value);

                byte[] decryptedBytes = lordelinDUKPT.OpenClearingMessage(ClearingMessageByteArray, BDKByteArray);

                return ByteArrayToString(decryptedBytes);
                
                
            }
            catch (Exception ex)
            {
                // Any failure, including bad hex, ends here, so callers get the literal "error"
                // instead of an exception.
                Console.WriteLine(ex.Message);
                return "error";
            }
           
        }
           static byte[] StringToByteArray(String str)
        {
            try
            {
                // Spaces are stripped so ByteArrayToString output can be fed back in; an
                // odd-length string drops its last digit, e.g. "ABC" gives one byte 0xAB.
                str = str.Replace(" ", "");
                byte[] b = new byte[str.Length / 2];
                for (int i = 0; i < str.Length / 2; i++)
                {
                    b[i] = byte.Parse(str.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
                return b;
            }
            catch
            {
                // Null input or a non-hex pair such as "G1" ends here as an ArgumentException.
                throw new ArgumentException("Illegal Hex string");
            }
        }
           static string ByteArrayToString(byte[] ba)
        {
            string byteString = "";
            for (int i = 0; i < ba.Length; i++)
            {
                // Each byte becomes two uppercase digits plus a space, so {0x0A, 0xFF} yields "0A
                // FF " with a trailing space.
                byteString += String.Format("{0:X2} ", ba[i]);
            }
            return byteString;
        }
    }
    [
       Guid("2a3ad865-6ee1-4c57-9136-2da3254a5591")
    ]
    public interface LordelinDecryptionInterface
    {
     string OpenClearingMessage(string clearingMessage, string BDK_Value);
    }
}
