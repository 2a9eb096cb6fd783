/*
 * Identifies the user behind an origin by id and role, both fixed once initialized.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;

public class OriginUser
{
    public int Id { get; init; }
    public UserRoleHd UserRoleHd { get; init; }
}
