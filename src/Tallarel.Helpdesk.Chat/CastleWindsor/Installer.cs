/*
 * Registers the chat module's repositories, services and remote modules with a Castle Windsor
 * container when the container runs this installer. Nearly every component is scoped, so one
 * instance is shared within a scope. The user context is a singleton shared by every resolution.
 * The only choice made at registration time is which class backs IRoomEventReadStatusService, and
 * the flag passed to the constructor fixes that choice.
 */
using Tallarel.Core.App;
using Tallarel.Helpdesk.Chat.Groups;
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.Chat.Remote;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.Chat.Services;
using Tallarel.Helpdesk.Chat.Users;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Chat.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        /// <summary>
        /// Set once by the constructor and read only in Install, where it picks the read-status
        /// implementation.
        /// </summary>
        private readonly bool _connectProMode;

        public Installer(bool connectProMode)
        {
            _connectProMode = connectProMode;
        }

        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IFavoriteContactRepository>().ImplementedBy<FavoriteContactRepository>().LifestyleScoped());

            // Singleton, so every scope gets the same instance and therefore the same user-status
            // dictionary it exposes.
            container.Register(Component.For<IChatUserContext>().ImplementedBy<ChatUserContext>().LifestyleSingleton());

            container.Register(Component.For<IChatUserDomainService>().ImplementedBy<ChatUserDomainService>().LifestyleScoped());

            container.Register(Component.For<IRoomRepository>().ImplementedBy<RoomRepository>().LifestyleScoped());
            container.Register(Component.For<IRoomEventRepository>().ImplementedBy<RoomEventRepository>().LifestyleScoped());

            container.RegisterCourierModule<IUserStatusRemoteModule>();
            container.RegisterCourierModule<INotifyMessageRemoteModule>();

            container.Register(Component.For<IPrivateMessageRepository>().ImplementedBy<PrivateMessageRepository>().LifestyleScoped());
            // The same class backs this second component. Named is needed because Windsor's
            // default component name is the implementation's full type name, so without it this
            // registration would clash with the one above. Each registration keeps its own scoped
            // instance.
            container.Register(Component.For<IPrivateMessageRepositoryForIndexRebuild>().ImplementedBy<PrivateMessageRepository>().LifestyleScoped().Named("IndexRebuild"));

            container.Register(Component.For<ILastConversationRepository>().ImplementedBy<LastConversationRepository>().LifestyleScoped());
            container.Register(Component.For<LastConversationAddingService>().LifestyleScoped());

            container.Register(Component.For<IUserRoomPeriodsProvider>().ImplementedBy<UserRoomPeriodsProvider>().LifestyleScoped());

            container.Register(Component.For<IRawSqlRepository>().ImplementedBy<RawSqlRepository>().LifestyleScoped());

            container.Register(Component.For<IBulkSqlRepository>().ImplementedBy<BulkSqlRepository>().LifestyleScoped());

            container.Register(Component.For<IGroupMessageRecipientsService>().ImplementedBy<GroupMessageRecipientsService>().LifestyleScoped());

            // True registers ConnectProRoomEventReadStatusService, false registers
            // RoomEventReadStatusService. Exactly one of them is registered, so resolving the
            // interface never meets two candidates.
            if (_connectProMode)
                container.Register(Component.For<IRoomEventReadStatusService>().ImplementedBy<ConnectProRoomEventReadStatusService>().LifestyleScoped());
            else
                container.Register(Component.For<IRoomEventReadStatusService>().ImplementedBy<RoomEventReadStatusService>().LifestyleScoped());
        }
    }
}
