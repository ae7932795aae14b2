using System;
using System.Security.Cryptography;
using LORDELIN.Utilities;

namespace lordelin
{
    //=========================================================================================================
    /// <summary>
    /// Opens clearing messages encrypted under TDES DUKPT (ANSI X9.24-1). A clearing message is the
    /// 10-byte key serial number (KSN) followed by the ciphertext; the BDK is a 16-byte TDES key.
    /// </summary>
    public static class lordelinDUKPT
    {
        private static readonly byte[] KEY_MASK = { 0xC0, 0xC0, 0xC0, 0xC0, 0, 0, 0, 0, 0xC0, 0xC0, 0xC0, 0xC0, 0, 0, 0, 0 };
        private static readonly byte[] DATA_VARIANT = { 0, 0, 0, 0, 0, 0xFF, 0, 0, 0, 0, 0, 0, 0, 0xFF, 0, 0 };

        /// <summary>
        /// Decrypts the ciphertext (TDES-CBC, zero IV) under the data key of the message's KSN and returns
        /// all its bytes; no padding is removed.
        /// </summary>
        public static byte[] OpenClearingMessage(byte[] clearingMessage, byte[] bdk)
        {
            byte[] ksn = new byte[10];
            Array.Copy(clearingMessage, ksn, 10);
            byte[] cipher = new byte[clearingMessage.Length - 10];
            Array.Copy(clearingMessage, 10, cipher, 0, cipher.Length);

            // ECB encrypts each half of the variant key under the variant key itself.
            byte[] key = Xor(TransactionKey(ksn, bdk), DATA_VARIANT);
            byte[] dataKey = TDes(key, key, 0, 16);

            using (TripleDES tdes = TripleDES.Create())
            {
                tdes.Mode = CipherMode.CBC;
                tdes.Padding = PaddingMode.None;
                using (ICryptoTransform t = tdes.CreateDecryptor(dataKey, new byte[8]))
                    return t.TransformFinalBlock(cipher, 0, cipher.Length);
            }
        }

        // -----------------------------------------------

        /// <summary>
        /// The initial key from the BDK and the KSN with its 21 counter bits cleared, then one non-reversible
        /// key generation for each one bit of the counter, from the left.
        /// </summary>
        private static byte[] TransactionKey(byte[] ksn, byte[] bdk)
        {
            byte[] counter = { (byte)(ksn[7] & 0x1F), ksn[8], ksn[9] };
            byte[] initial = (byte[])ksn.Clone();
            initial[7] &= 0xE0;
            initial[8] = initial[9] = 0;

            // The initial key encrypts the KSN's leftmost 8 bytes; the register is its rightmost 8.
            byte[] key = new byte[16];
            Array.Copy(TDes(bdk, initial, 0, 8), key, 8);
            Array.Copy(TDes(Xor(bdk, KEY_MASK), initial, 0, 8), 0, key, 8, 8);

            byte[] reg = new byte[8];
            Array.Copy(initial, 2, reg, 0, 8);

            for (IndexFromRight i = BitMap.LeftMostOne(counter); i != IndexFromRight.NOT_FOUND; i = BitMap.LeftMostOne(counter))
            {
                counter[2 - i.Index / 8] ^= (byte)(1 << (i.Index % 8));
                reg[7 - i.Index / 8] |= (byte)(1 << (i.Index % 8));
                key = NonReversibleKey(key, reg);
            }
            return key;
        }

        private static byte[] NonReversibleKey(byte[] key, byte[] reg)
        {
            byte[] masked = Xor(key, KEY_MASK);
            byte[] next = new byte[16];
            Array.Copy(HalfKey(masked, reg), next, 8);
            Array.Copy(HalfKey(key, reg), 0, next, 8, 8);
            return next;
        }

        /// <summary>
        /// (reg XOR right half) DES-encrypted under the left half, XOR right half.
        /// </summary>
        private static byte[] HalfKey(byte[] key, byte[] reg)
        {
            byte[] left = new byte[8], right = new byte[8];
            Array.Copy(key, left, 8);
            Array.Copy(key, 8, right, 0, 8);
            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.None;
                using (ICryptoTransform t = des.CreateEncryptor(left, null))
                    return Xor(t.TransformFinalBlock(Xor(reg, right), 0, 8), right);
            }
        }

        private static byte[] TDes(byte[] key, byte[] data, int offset, int count)
        {
            using (TripleDES tdes = TripleDES.Create())
            {
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.None;
                using (ICryptoTransform t = tdes.CreateEncryptor(key, null))
                    return t.TransformFinalBlock(data, offset, count);
            }
        }

        private static byte[] Xor(byte[] a, byte[] b)
        {
            byte[] r = new byte[a.Length];
            for (int i = 0; i < a.Length; i++)
                r[i] = (byte)(a[i] ^ b[i]);
            return r;
        }
    }   //===EOF====================================================================================================
}
