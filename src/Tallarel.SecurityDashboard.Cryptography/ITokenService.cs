/*
 * Declares token encryption and decryption that pass the IV alongside the ciphertext.
 */
namespace Tallarel.SecurityDashboard.Cryptography
{
    public interface ITokenService
    {
        string Decrypt(string vectorIV, string encryptedToken);
        string Encrypt(out string vectorIV, string token);
    }
}
