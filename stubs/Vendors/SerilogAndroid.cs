// Stand-in for Serilog.Sinks.Xamarin: WriteTo.AndroidLog() writes Serilog events to the device log (Android.Util.Log).
using System;
using System.IO;
using Android.Util;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Display;

namespace Serilog
{
    public static class LoggerConfigurationXamarinExtensions
    {
        public static LoggerConfiguration AndroidLog(this LoggerSinkConfiguration sinkConfiguration,
            LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum,
            string outputTemplate = "{Message:lj}{NewLine}{Exception}",
            IFormatProvider formatProvider = null) =>
            sinkConfiguration.Sink(new AndroidLogSink(new MessageTemplateTextFormatter(outputTemplate, formatProvider)), restrictedToMinimumLevel);

        sealed class AndroidLogSink : ILogEventSink
        {
            readonly ITextFormatter formatter;
            public AndroidLogSink(ITextFormatter formatter) { this.formatter = formatter; }

            public void Emit(LogEvent logEvent)
            {
                var writer = new StringWriter();
                formatter.Format(logEvent, writer);
                var tag = logEvent.Properties.TryGetValue("SourceContext", out var source) && source is ScalarValue { Value: string s } ? s : "Serilog";
                Android.Util.Log.WriteLine(Priority(logEvent.Level), tag, writer.ToString().TrimEnd());
            }

            static LogPriority Priority(LogEventLevel level) => level switch
            {
                LogEventLevel.Verbose => LogPriority.Verbose,
                LogEventLevel.Debug => LogPriority.Debug,
                LogEventLevel.Information => LogPriority.Info,
                LogEventLevel.Warning => LogPriority.Warn,
                LogEventLevel.Error => LogPriority.Error,
                _ => LogPriority.Assert
            };
        }
    }
}
