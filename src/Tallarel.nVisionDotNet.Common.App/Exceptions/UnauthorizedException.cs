/*
 * Unauthorized exception with no error code or data, never transient.
 */
namespace Tallarel.nVisionDotNet.Common.App.Exceptions;

public class UnauthorizedException : BaseException
{
    public override bool IsTransient => false;

    public UnauthorizedException()
    { }
}
