/*
 * Error codes for the non-generic ErrorResponse.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Responses;

public enum CommonErrorCode
{
    CustomMessage = 0,
    IncorrectSorting = 1
}
