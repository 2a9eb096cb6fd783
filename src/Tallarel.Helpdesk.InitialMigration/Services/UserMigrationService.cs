/*
 * Copies each source FaUser into a User entity, keeping its id, mapping its role code and parsing
 * its string flags. It then records the id mapping and passes the entity to the write-model
 * context.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System;

namespace Tallarel.Helpdesk.InitialMigration.Services;

public class UserMigrationService
{
    private readonly TranslationService _translationService;
    private readonly IWriteModelContext _writeModelContext;
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public UserMigrationService(IWriteModelContext writeModelContext, TranslationService translationService)
    {
        _writeModelContext = writeModelContext;
        _translationService = translationService;
    }

    /// <summary>
    /// Only the codes "0", "1" and "2" are accepted. Any other value, null included, throws
    /// ArgumentException and ends the import loop.
    /// </summary>
    public static UserRole MapRole(string role)
    {
        return role switch
        {
            "0" => UserRole.EndUser,
            "1" => UserRole.Agent,
            "2" => UserRole.Admin,
            _ => throw new ArgumentException("Unspecified FaUser role.")
        };
    }

    public UserMappings ImportUsers(System.Collections.ObjectModel.ReadOnlyCollection<FaUser> faUserList)
    {
        _logger.Info("Importing users.");
        UserMappings mapping = new();
        foreach (FaUser faUser in faUserList)
        {
            _logger.Trace($"Importing user [{faUser.Id}] \"{faUser.FullName}\".");
            User userEntity = new()
            {
                Id = faUser.Id,
                UserName = faUser.UserName,
                Email = faUser.Email,
                FullName = faUser.FullName,
                UserRole = MapRole(faUser.Role),
                Enabled = bool.Parse(faUser.IsEnabled),
                Activated = bool.Parse(faUser.IsActive),
                Deleted = bool.Parse(faUser.IsDeleted)
            };

            // The entity keeps the source id, so mapping keys and entity ids match. Users handled
            // before a failing record have already been passed to InsertUser.
            mapping.AddMapping(key: faUser.Id, userEntity);
            _writeModelContext.InsertUser(userEntity);
        }

        _logger.Trace("Imported all users.");
        return mapping;
    }
}
