/*
 * Checks the string form of DUKPT decryption, called through its interface, against fixed
 * messages. The clearing message and BDK go in as hex, and the plaintext comes back as
 * space-separated hex bytes, or "error" when either input is not hex.
 */
using LorveRen;
using Xunit;

namespace Security.Tests
{
    public class LorveRenTests
    {
        private const string BDK = "0123456789ABCDEFFEDCBA9876543210";

        // Called as a COM client does: through the interface only.
        private static readonly LordelinDecryptionInterface decryption = new LordelinDecryption();

        [Fact]
        public void OpensTrackDataUnderCounterOne()
        {
            // The KSN is the first 20 hex digits, and its 21-bit counter here is 1. The four
            // trailing 00 bytes are expected in the output, so the fill up to a whole 8-byte block
            // is kept.
            Assert.Equal("3B 34 37 36 31 37 33 39 30 30 31 30 31 30 31 31 39 3D 31 35 31 32 32 30 31 31 31 34 33 38 35 37 35 38 39 3F 00 00 00 00 ",
                decryption.OpenClearingMessage("FFFF9876543210E0000136227AC1E5487CEFCCA75F944170814FD6077A99DB81B7855F76BD048476DB317D6997B44995A651", BDK));
        }

        [Fact]
        public void OpensUnderCounterWithSeveralBits()
        {
            // The counter here is 0x00A05, which has four one bits, so four key generations run
            // before the data key is made.
            Assert.Equal("01 02 03 04 05 06 07 08 A1 B2 C3 D4 E5 F6 07 18 ",
                decryption.OpenClearingMessage("FFFF9876543210E00A058ADEB1354CA1583B58FA228850B4CED2", BDK));
        }

        [Fact]
        public void NonHexGivesError()
        {
            Assert.Equal("error", decryption.OpenClearingMessage("FFFF9876543210E0000136227AC1E5487CEFCCA7XX", BDK));
            Assert.Equal("error", decryption.OpenClearingMessage("FFFF9876543210E00A058ADEB1354CA1583B58FA228850B4CED2", "not a key"));
        }
    }
}
