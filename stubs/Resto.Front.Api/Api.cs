// Stand-in for iikoFront's plug-in SDK (Resto.Front.Api), which no registry serves: only what the plug-in uses.
// iikoFront fills PluginContext before it creates the plug-in.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static ILog Log { get; set; }

        public static IOperationService Operations { get; set; }
    }

    public interface ILog
    {
        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Error(string message, Exception exception);
    }

    public interface IOperationService
    {
        Terminal GetHostTerminal();

        TerminalsGroup GetHostTerminalsGroup();

        Restaurant GetHostRestaurant();
    }

    public class Terminal
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class TerminalsGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class Restaurant
    {
        public string Name { get; set; }

        public string DepartmentCode { get; set; }

        public string CompanyName { get; set; }

        public Guid DepartmentId { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api.Attributes.JetBrains
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
