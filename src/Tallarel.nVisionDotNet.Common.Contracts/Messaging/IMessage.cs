namespace Tallarel.nVisionDotNet.Common.Contracts.Messaging;

/// <summary>
/// Every command and query sent through the mediator.
/// </summary>
public interface IMessage
{
}
