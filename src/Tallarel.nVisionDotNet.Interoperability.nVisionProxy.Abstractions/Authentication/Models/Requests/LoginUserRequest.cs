/*
 * Login input whose properties are all required and init-only, so they are fixed once an object
 * initializer sets them.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Requests;

public class LoginUserRequest
{
   public required string EmailOrUsername { get; init; }
   public required string Password { get; init; }
   
   public required string Domain { get; init; }
   
   /// <summary>
   /// Required even though it is a bool, so callers must state false explicitly.
   /// </summary>
   public required bool RememberMe { get; init; }
}
