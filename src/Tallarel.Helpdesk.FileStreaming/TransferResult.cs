namespace Tallarel.Helpdesk.FileStreaming
{
    /// <summary>
    /// How the sender's side of a transfer ended.
    /// </summary>
    public enum TransferResult
    {
        Transferred,
        TransferTimeout,
        NoTransferPerformed
    }
}
