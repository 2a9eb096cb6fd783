/*
 * Maps User to UserDto and gives FullName a fallback.
 */
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Mapster;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Users;

public class UserMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // A blank or whitespace FullName falls back to UserName, and a null UserName yields an
        // empty string.
        config.ForType<User, UserDto>()
            .Map(dst => dst.FullName, user => !string.IsNullOrWhiteSpace(user.FullName) ? user.FullName : user.UserName ?? "");
    }
}
