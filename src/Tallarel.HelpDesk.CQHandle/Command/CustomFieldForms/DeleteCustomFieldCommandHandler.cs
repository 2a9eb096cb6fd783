/*
 * Removes a single custom field. RunCommand loads the field by the command's id through the custom
 * field repository, awaits that repository's asynchronous delete, and then reports success.
 */
using System;
using System.Threading.Tasks;
using Tallarel.Helpdesk.CustomFieldForm.Commands;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.HelpDesk.CQHandle.Command.CustomFieldForms
{
    public sealed class DeleteCustomFieldCommandHandler : BaseHandler<DeleteCustomFieldCommand>
    {
        private readonly ICustomFieldRepository _customFieldRepository;

        public DeleteCustomFieldCommandHandler(
            ICustomFieldRepository customFieldRepository)
        {
            _customFieldRepository = customFieldRepository;
		}

        protected override async Task<bool> RunCommand(DeleteCustomFieldCommand cmd)
        {
            var entity = await _customFieldRepository.GetAsync(cmd.Id);

            // The entity is fetched first because the repository deletes by entity, not by id.
            await _customFieldRepository.DeleteAsync(entity);

			return true;
        }
    }
}
