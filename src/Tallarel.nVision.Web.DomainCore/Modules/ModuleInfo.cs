namespace Tallarel.nVision.Web.DomainCore.Modules
{
    /// <summary>
    /// Names one module of the service (Helpdesk, BusinessView, SecurityDashboard, Service) for
    /// the hosts its container runs.
    /// </summary>
    public interface IModuleInfo
    {
        string ModuleName { get; }

        /// <summary>
        /// The two-letter code written in the hosts' log lines.
        /// </summary>
        string ShortModuleModuleName { get; }

        /// <summary>
        /// Part of machine-wide names, such as the event bus signal.
        /// </summary>
        string ModuleId { get; }
    }

    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(string moduleName, string shortModuleModuleName, string moduleId)
        {
            ModuleName = moduleName;
            ShortModuleModuleName = shortModuleModuleName;
            ModuleId = moduleId;
        }

        public string ModuleName { get; }

        public string ShortModuleModuleName { get; }

        public string ModuleId { get; }
    }
}
