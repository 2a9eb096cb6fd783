/*
 * Creates an end user through the proxy's user connector and returns the new user's id. The
 * command is first mapped to a create request. The connector's result is then unwrapped, with
 * errors handed to a callback that throws. Only after that are two follow-up commands scheduled: a
 * refresh of the new user, and a registration notice that carries the activation token.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Extensions;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Extensions;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;
using MapsterMapper;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Commands.CreateUser
{
    public class CreateUserCommandHandler : ICommandHandler<CreateUserCommand, int>
    {
        private IMapper _mapper { get; set; }
        private IUserConnector _userConnector { get; set; }
        private ICommandScheduler _commandScheduler { get; set; }

        public CreateUserCommandHandler(
            IMapper mapper,
            IUserConnector userConnector,
            ICommandScheduler commandScheduler)
        {
            _mapper = mapper;
            _userConnector = userConnector;
            _commandScheduler = commandScheduler;
        }

        public async Task<int> Handle(CreateUserCommand command, CancellationToken cancellationToken)
        {
            var request = _mapper.Map<CreateEndUserRequest>(command);

            // Failures reach the error callback; when it throws, the method exits before any
            // scheduling, so nothing is queued for a user that was not created.
            var result = (await _userConnector.CreateEndUserAsync(request, cancellationToken)).GetResult(e => e.ThrowException());

            // Both follow-ups are queued rather than run inline. They use the id from the
            // connector's response, since the command itself has no id yet.
            await _commandScheduler.ScheduleAsync(new RefreshUserCommand
            {
                UserId = result.Id
            });

            await _commandScheduler.ScheduleAsync(new NotifyUserRegisteredCommand(
                result.Id,
                result.ActivationToken)
            );

            return result.Id;
        }
    }
}
