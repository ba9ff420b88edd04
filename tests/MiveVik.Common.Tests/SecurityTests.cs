/*
 * Tests of the security Utilities: text and object encryption round trips, null and damaged input,
 * salted hashes with a length check, and reading a token from a bearer authorization header.
 */
using System;
using MiveVik.Common.Security;
using MiveVik.Data.Entities.Input.System;
using Xunit;

namespace MiveVik.Common.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void EncryptedTextAndObjectsDecryptBack()
        {
            string encrypted;
            // The loop keeps encrypting until the ciphertext holds a '+', so the test can check a
            // '+' that has been turned into a space.
            do
            {
                encrypted = Utilities.Encrypt("zoins: 50");
            }
            while (!encrypted.Contains("+"));
            // Two encryptions of the same text differ, yet each decrypts back.
            Assert.NotEqual(Utilities.Encrypt("zoins: 50"), encrypted);
            Assert.Equal("zoins: 50", Utilities.Decrypt(encrypted));
            // A ciphertext whose '+' became a space, as in URL form decoding, still decrypts.
            Assert.Equal("zoins: 50", Utilities.Decrypt(encrypted.Replace('+', ' ')));

            Guid key = Guid.NewGuid();
            AuthenticationToken token = Utilities.Decrypt<AuthenticationToken>(Utilities.Encrypt(new AuthenticationToken { AccountID = 42, PrivateKey = key }));
            Assert.Equal(42, token.AccountID);
            Assert.Equal(key, token.PrivateKey);
        }

        [Fact]
        public void ADamagedOrMissingTextDecryptsToNull()
        {
            string encrypted = Utilities.Encrypt("zoins: 50");
            // Without its '|' separator, or with a first part that cannot be read, the text
            // decrypts to null rather than throwing.
            Assert.Null(Utilities.Decrypt(encrypted.Replace("|", "")));
            Assert.Null(Utilities.Decrypt("%%%|" + encrypted.Split('|')[1]));
            Assert.Null(Utilities.Decrypt(null));
            Assert.Null(Utilities.Encrypt(null));
        }

        [Fact]
        public void AHashMatchesItsInputAndNoOther()
        {
            string hash = Utilities.Hash("secret");
            // Two hashes of one input differ, so a match must go through MatchHash rather than
            // comparing strings.
            Assert.NotEqual(Utilities.Hash("secret"), hash);
            Assert.True(Utilities.MatchHash("secret", hash));
            Assert.False(Utilities.MatchHash("Secret", hash));
        }

        [Fact]
        public void AHashTextOfTheWrongLengthIsRefused()
        {
            string hash = Utilities.Hash("secret");
            // A hash cut to 100 characters, or padded with 50 more, throws a plain Exception whose
            // message names the fault.
            Assert.Contains("not long enough", Assert.Throws<Exception>(() => Utilities.MatchHash("secret", hash.Substring(0, 100))).Message);
            Assert.Contains("too long", Assert.Throws<Exception>(() => Utilities.MatchHash("secret", hash + new string('A', 50))).Message);
        }

        [Fact]
        public void TheAuthorizationHeaderGivesBackItsToken()
        {
            string header = "Bearer " + Utilities.Encrypt(new AuthenticationToken { AccountID = 7 });
            Assert.Equal(7, Utilities.ExtractAuthenticationToken(header).AccountID);
        }

        [Fact]
        public void AHeaderThatIsNullOrNotOfTwoPartsIsRefused()
        {
            // Null, or "Bearer" with no second part, throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Utilities.ExtractAuthenticationToken(null));
            Assert.Throws<InvalidOperationException>(() => Utilities.ExtractAuthenticationToken("Bearer"));
        }
    }
}
