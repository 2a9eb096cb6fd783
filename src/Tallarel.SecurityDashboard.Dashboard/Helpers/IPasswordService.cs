namespace Tallarel.SecurityDashboard.Dashboard.Helpers
{
    /// <summary>
    /// Hash output is the input to Verify, so both must use the same layout and parameters.
    /// </summary>
    public interface IPasswordService
    {
        /// <returns>hash and salt string encoded in base64</returns>
        string Hash(string password);

        /// <param name="hashedPassword">hash and salt string encoded in base64</param>
        /// <returns>true if password matches with hash</returns>
        bool Verify(string password, string hashedPassword);
    }
}
