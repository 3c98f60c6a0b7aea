using Resto.Front.Api.Attributes.JetBrains;

namespace Plugin
{
    /// <summary>
    /// Константы.
    /// </summary>
    [UsedImplicitly]
    public static class Consts
    {
        /// <summary>
        ///     Id лицензии модуля плагина.
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        /// <summary>
        ///     Dns сентри.
        /// </summary>
        public const string SentryDsn = "https://YOUR_SENTRY_KEY@sentry.example/15";

        /// <summary>
        /// Url для отправки в ELK.
        /// </summary>
        public const string ElkUrl = "https://elk.example";

        /// <summary>
        /// Версия релиза.
        /// </summary>
        public const string ReleaseVersion = "10.12.33.1";

        /// <summary>
        /// Тип релиза.
        /// </summary>
        public const string ReleaseType = "dev";

        /// <summary>
        /// Название проекта.
        /// </summary>
        public const string ProjectName = "iiko-sailplay";

        /// <summary>
        /// Название источника.
        /// </summary>
        public const string SourceName = "plugin";
        
        /// <summary>
        ///     Имя плагина.
        /// </summary>
        public const string PluginName = "Plugin.SailPlayPlugin";
    }
}
