/*
 * Registers this assembly's three repositories with a Castle Windsor container. Each is scoped, so
 * one instance serves a whole scope.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.DevicesAndDepartments.CastleWindsor
{
	public class Installer : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Departments are one component exposed under two interfaces, so within a scope the
			// plain and the with-deleted repository both resolve to the same DepartmentRepository
			// instance.
			container.Register(
				Component.For<IDepartmentRepository, IDepartmentRepositoryWithDeleted>()
					.ImplementedBy<DepartmentRepository>().LifestyleScoped(),
				Component
					.For<IDeviceRepository>()
					.ImplementedBy<DeviceRepository>().LifestyleScoped(),
				Component
					.For<IFixedAssetRepository>()
					.ImplementedBy<FixedAssetRepository>().LifestyleScoped());
			
		}
	}
}
