using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// Класс-синк, позвоялющий писать лог-сообщения в логи iiko.
    /// </summary>
    public class IikoSink : ILogEventSink
    {
        /// <summary>
        /// Поставщик формата сообщений.
        /// </summary>
        private readonly IFormatProvider _formatProvider;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        /// <inheritdoc />
        public void Emit(LogEvent logEvent)
        {
            // A null format provider renders with the current culture.
            var sendMessage = logEvent.RenderMessage(_formatProvider);
            // Error and Fatal keep their exception; all other levels are written as text alone.
            if (logEvent.Level >= LogEventLevel.Error && logEvent.Exception != null)
            {
                PluginContext.Log.Error(sendMessage, logEvent.Exception);
            }
            else if (logEvent.Level >= LogEventLevel.Error)
            {
                PluginContext.Log.Error(sendMessage);
            }
            else if (logEvent.Level == LogEventLevel.Information)
            {
                PluginContext.Log.Info(sendMessage);
            }
            else
            {
                // Verbose, Debug and Warning all end up here as Warn.
                PluginContext.Log.Warn(sendMessage);
            }
        }
    }
}
