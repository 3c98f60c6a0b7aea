using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Events;

namespace Plugin.Extensions
{
    /// <summary>
    /// Расширения конфигурации логера.
    /// </summary>
    public static class LoggerSinkConfigurationExtensions
    {
        /// <summary>
        /// Добавляет отправку сообщений в iikoFront.
        /// </summary>
        /// <param name="loggerConfiguration">Конфигурция логера.</param>
        /// <param name="formatProvider">Поставщик формата сообщения..</param>
        public static LoggerConfiguration IikoSink(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            // Verbose minimum lets every event through, leaving filtering to the logger's own
            // minimum level; the null level switch means this cannot be changed at runtime.
            return loggerConfiguration.Sink(new IikoSink(formatProvider), LogEventLevel.Verbose, null);
        }
    }
}
