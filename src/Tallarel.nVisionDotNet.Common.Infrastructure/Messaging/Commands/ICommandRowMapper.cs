namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

/// <summary>
/// Turns an envelope into the row stored in the outbox.
/// </summary>
public interface ICommandRowMapper
{
    /// <summary>
    /// Extracts data from the command envelope and maps it to a command row to be stored in the Outbox table
    /// </summary>
    /// <param name="commandEnvelope">Envelope storing command data.</param>
    /// <returns>Command row containing data extracted from the envelope, to be stored in the Outbox table.</returns>
    CommandRow MapToCommandRow(CommandEnvelope commandEnvelope);
}
