/*
 * Checks the database's AES password cipher on its own. A value encrypted with the app key
 * decrypts back to itself, an empty string stays empty, and decrypting with another 32-byte key
 * throws a CryptographicException.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using ValteTo.Constants;
using ValteTo.Services;
using Xunit;

namespace ValteTo.Tests
{
    public class PasswordEncryptionTests
    {
        // The cipher needs no database, so the instance skips the constructor that opens one.
        readonly ValteToDatabase database = (ValteToDatabase)RuntimeHelpers.GetUninitializedObject(typeof(ValteToDatabase));

        [Fact]
        public void StoredPasswordRoundTripsWithTheAppKeyOnly()
        {
            string stored = database.AesEncrypt("s3cret:pw", XMSHttpCommand.EncryptionKey);

            Assert.NotEqual("s3cret:pw", stored);
            Assert.Equal("s3cret:pw", database.AesDecrypt(stored, XMSHttpCommand.EncryptionKey));
            Assert.Equal("", database.AesEncrypt("", XMSHttpCommand.EncryptionKey));
            // The wrong key has the same length, so the failure comes from the key and not its
            // size.
            Assert.ThrowsAny<CryptographicException>(() => database.AesDecrypt(stored, "AnotherKeyOfThirtyTwoBytesLength"));
        }
    }
}
