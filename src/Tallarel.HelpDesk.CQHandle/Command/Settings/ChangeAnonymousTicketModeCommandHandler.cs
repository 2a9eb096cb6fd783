/*
 * Applies a change to the anonymous-ticket mode and the whistleblower-identity setting, and when
 * anonymous tickets are first switched on it makes sure a category accepts them. HandleCommand
 * reads both stored values from the local settings service and writes both back when either
 * differs. Only after that does it decide whether to seed. SeedConfForAnonymousTicket uses the
 * translation service to find or create that category in the category repository.
 */
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Settings;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Model.Settings;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.CQHandle.Command.Settings
{
    public class ChangeAnonymousTicketModeCommandHandler : Core.App.ICommandHandler<ChangeAnonymousTicketModeCommand>
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ILocalSettingsService _localSettingsService;
        private readonly ITranslationServiceProvider _translationServiceProvider;

        public ChangeAnonymousTicketModeCommandHandler(ICategoryRepository categoryRepository, ITranslationServiceProvider translationServiceProvider, ILocalSettingsService localSettingsService)
        {
            _categoryRepository = categoryRepository;
            _localSettingsService = localSettingsService;
            _translationServiceProvider = translationServiceProvider;
        }

        public async Task<bool> HandleCommand(ChangeAnonymousTicketModeCommand cmd)
        {
            var anonymousTicketModeNew = cmd.State;
            var whistleblowerIdentityNew = cmd.WhistleblowerIdentity;
            // Both current values are read before any write, so the Off-to-On check below sees the
            // state from before this command.
            var anonymousTicketModeOld = await _localSettingsService.GetAnonymousTicketState();
            var whistleblowerIdentityOld = await _localSettingsService.GetWhistleblowerIdentity();

            // When neither value differs, nothing is written and false is returned; when either
            // differs, both keys are rewritten, even the one that did not change.
            if (anonymousTicketModeNew != anonymousTicketModeOld ||
                whistleblowerIdentityNew != whistleblowerIdentityOld)
            {
                await _localSettingsService.Update(LocalSettingsKey.AnonymousTicketMode,
                    anonymousTicketModeNew);

                await _localSettingsService.Update(LocalSettingsKey.WhistleblowerIdentity,
                    whistleblowerIdentityNew);

                // Seeding runs only on an Off-to-On transition; for example, On to On with a new
                // identity value updates the settings but seeds nothing.
                if (anonymousTicketModeNew == AnonymousTicketStateEnum.On &&
                    anonymousTicketModeOld == AnonymousTicketStateEnum.Off)
                {
                    await SeedConfForAnonymousTicket();
                }

                return true;
            }

            return false;
        }

        private async Task SeedConfForAnonymousTicket()
        {
            var translationService = _translationServiceProvider.GetTranslationService();
            var catName = await translationService.GetTranslation("InitialMigration.Violations");
            // Categories are matched by their translated name and deleted ones are skipped, so a
            // deleted category with the same name leads to a new one being added.
            var category = _categoryRepository.GetAll().FirstOrDefault(c => !c.Deleted && c.Name == catName);

            if (category != null)
            {
                category.AvailableForAnonymousTicket = true;
            }
            else
            {
                // The new category goes after the current highest order: a maximum of 7 gives
                // Order 8.
                var order = _categoryRepository.GetMaxOrder(null);

                _categoryRepository.Add(new Category(await translationService.GetTranslation("InitialMigration.Violations"))
                {
                    Description = await translationService.GetTranslation("InitialMigration.Anonymous_abuse_reports"),
                    AvailableForAnonymousTicket = true,
                    Order = order + 1
                });
            }
        }
    }
}
