using System;
using System.Collections.Generic;

namespace Plugin.SailPlay
{
    /// <summary>
    /// Запуск и остановка SailPlay.
    /// </summary>
    public static class Main
    {
        /// <summary>
        /// Запуск SailPlay.
        /// </summary>
        /// <param name="subscriptions">Подписки, которые отменяются при завершении работы плагина.</param>
        /// <param name="projectName">Название проекта.</param>
        /// <param name="releaseType">Тип релиза.</param>
        /// <param name="releaseVersion">Версия релиза.</param>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            PluginContext.Log.Information("SailPlay started. Project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                                          projectName,
                                          releaseVersion,
                                          releaseType);
        }

        /// <summary>
        /// Остановка SailPlay.
        /// </summary>
        public static void Stop()
        {
            PluginContext.Log.Information("SailPlay stopped.");
        }
    }
}
