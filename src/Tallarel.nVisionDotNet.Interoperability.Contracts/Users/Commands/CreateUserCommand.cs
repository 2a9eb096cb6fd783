/*
 * Record carrying the email, full name and password for a new user; the command's result is typed
 * as int.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;

public record CreateUserCommand(string Email, string FullName, string Password) : ICommand<int>;
