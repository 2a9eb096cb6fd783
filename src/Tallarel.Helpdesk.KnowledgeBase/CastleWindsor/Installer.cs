/*
 * Registers the article repository and the three statistics services with a Windsor container,
 * each as a scoped component. ByCategoryStatsService takes IArticleRepository in its constructor,
 * so within one scope the container hands it the same repository instance that other components in
 * that scope receive.
 */
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Tallarel.Helpdesk.KnowledgeBase.Stats;
using Tallarel.Helpdesk.KnowledgeBase.Stats.ByCategoryStats;
using Tallarel.Helpdesk.KnowledgeBase.Stats.ByStatusStats;

namespace Tallarel.Helpdesk.KnowledgeBase.CastleWindsor
{
	public class Installer : IWindsorInstaller
	{
		#region IWindsorInstaller Members

		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			#region repositories

			// Scoped lifestyle gives one ArticleRepository per container scope, shared by every
			// component resolved in that scope.
			container.Register(Component.For<IArticleRepository>()
			                   	.ImplementedBy<ArticleRepository>()
			                   	.LifestyleScoped());

			#endregion

			#region services

			// Registration order does not matter, because Windsor resolves dependencies when a
			// component is requested.
			container.Register(Component.For<IByCategoryStatsService>()
			                   	.ImplementedBy<ByCategoryStatsService>()
			                   	.LifestyleScoped());
			container.Register(Component.For<IByStatusStatsService>()
			                   	.ImplementedBy<ByStatusStatsService>()
			                   	.LifestyleScoped());
			container.Register(Component.For<IAggregatingStatsService>()
			                   	.ImplementedBy<AggregatingStatsService>()
			                   	.LifestyleScoped());

			#endregion
		}

		#endregion
	}
}
