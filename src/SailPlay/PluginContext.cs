using Serilog;

namespace Plugin.SailPlay
{
    /// <summary>
    /// Контекст SailPlay.
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        /// Логгер SailPlay.
        /// </summary>
        public static ILogger Log { get; private set; }

        /// <summary>
        /// Инициализация контекста. Логгер Serilog должен быть уже настроен.
        /// </summary>
        public static void Initialize()
        {
            Log = Serilog.Log.ForContext(typeof(Main));
        }
    }
}
