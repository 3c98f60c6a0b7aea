/*
 * Startup and shutdown of the plugin inside iikoFront. The constructor sets up Serilog with a
 * Sentry sink and a sink into the host log, then initializes the SailPlay context and the view
 * session, and starts the SailPlay main part with the shared subscription stack. Startup failures
 * are only written to the host log, so the plugin object is still created. Dispose runs the steps
 * in reverse order: stop the main part, empty the stack, shut the view session, then flush the
 * logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Attributes.JetBrains;
using Sentry;
using Sentry.Serilog;
using Serilog;
using SailPlayMain = Plugin.SailPlay.Main;

namespace Plugin
{
    /// <summary>
    /// Точка входа в iikoFront.
    /// </summary>
    [UsedImplicitly]
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]

    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Подписки, которые должны быть отменены при завершении работы плагина.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        /// <summary>
        /// Основная точка входа в плагин.
        /// </summary>
        public EntryPoint()
        {
            // The stack is created before the try block, so Dispose can always drain it, even when
            // startup failed partway.
            subscriptions = new Stack<IDisposable>();

            try
            {
                InitializeComponents();
                ViewSession.Initialize();

                // The main part is handed the stack, and Dispose pops it last-in, first-out.
                SailPlayMain.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);
                
                // Logged at Warning, which meets the Sentry MinimumEventLevel, so the start is
                // sent as a Sentry event rather than only kept as a breadcrumb.
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                           Consts.ProjectName,
                           Consts.ReleaseVersion,
                           Consts.ReleaseType);
            }
            catch (Exception e)
            {
                // Writes to the host log directly, because the failure may have happened before
                // the Serilog logger was configured.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Метод, инициализирующий все используемые в плагине компоненты.
        /// </summary>
        private void InitializeComponents()
        {
            // The logger is set first, so that Serilog calls made in later steps reach the
            // configured sinks and not the default silent logger.
            InitializeLogger();
            SailPlay.PluginContext.Initialize();
        }

        /// <summary>
        /// Инициализация логгера.
        /// </summary>
        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName, false)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion, false)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType, false)
                .WriteTo.Sentry(options =>
                {
                    options.Dsn = Consts.SentryDsn;
                    options.SendDefaultPii = true;
                    options.StackTraceMode = StackTraceMode.Enhanced;
                    options.MaxBreadcrumbs = 200;
                    options.Environment = Consts.ReleaseType;
                    options.Release = Consts.ReleaseVersion;
                    options.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                    // Information and Debug become breadcrumbs only (up to 200 are kept), while
                    // Warning and above are sent as events.
                    options.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                    // Tags are read once, when the logger is built, so a later change of terminal
                    // or restaurant is not reflected.
                    AddIikoTags(options);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Добавление тегов.
        /// </summary>
        private static void AddIikoTags(SentrySerilogOptions options)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            // With no host terminal, the null-conditional leaves the tag value null. Each key is
            // added once, because Add on a duplicate key would throw.
            options.DefaultTags.Add("TerminalId", terminal?.Id.ToString());
            options.DefaultTags.Add("TerminalName", terminal?.Name);
            var terminalsGroup = PluginContext.Operations.GetHostTerminalsGroup();
            options.DefaultTags.Add("TerminalsGroupId", terminalsGroup?.Id.ToString());
            options.DefaultTags.Add("TerminalsGroupName", terminalsGroup?.Name);
            var rest = PluginContext.Operations.GetHostRestaurant();
            options.DefaultTags.Add("RestaurantName", rest?.Name);
            options.DefaultTags.Add("DepartmentCode", rest?.DepartmentCode);
            options.DefaultTags.Add("CompanyName", rest?.CompanyName);
            options.DefaultTags.Add("DepartmentId", rest?.DepartmentId.ToString());
        }

        /// <inheritdoc />
        public void Dispose()
        {
            try
            {
                // InvalidComObjectException is ignored without logging, and the rest of shutdown
                // still runs.
                SailPlayMain.Stop();
            }
            catch (InvalidComObjectException)
            {
            }
            catch ( Exception ex )
            {
                PluginContext.Log.Error(ex.Message, ex);
            }
            // Each disposal has its own try block, so one failing subscription doesn't stop the
            // rest from being disposed.
            while (subscriptions.Any())
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (InvalidComObjectException)
                {
                }
                catch ( Exception ex )
                {
                    PluginContext.Log.Error(ex.Message, ex);
                }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }
            // Flushes pending Sentry events and resets the static logger, so the final message
            // goes through the host log instead.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
