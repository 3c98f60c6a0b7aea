// Stand-in for iikoFront, the POS program that loads the plug-in: it starts EntryPoint only when
// iiko's licence server licenses the module named by the plug-in's PluginLicenseModuleId attribute.
using System;
using System.Reflection;
using Plugin;
using Resto.Front.Api.Attributes;

internal static class Program
{
    private static void Main()
    {
        var moduleId = typeof(EntryPoint).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
        if (!LicenseServer.IsLicensed(moduleId))
            Console.WriteLine($"Module {moduleId} has no licence: the plug-in was not started.");
    }
}

// Stand-in for iiko's licence server: it licenses no module.
internal static class LicenseServer
{
    public static bool IsLicensed(int moduleId) => false;
}
