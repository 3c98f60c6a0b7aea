/*
 * Each test builds and disposes EntryPoint against a recording ILog and a fixed host. It then
 * checks the exact lines that reach the iikoFront log: startup, stop, a failed start, and Serilog
 * levels passed through the IikoSink extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

// The tests share PluginContext and Serilog's Log.Logger, so they stay in one class, which xunit
// never runs in parallel.
public class EntryPointTests
{
    private readonly List<string> lines = new List<string>();

    /// <summary>
    /// xunit creates a new instance for each test, so every test starts with an empty list and a
    /// working host. Log must be set here, before any EntryPoint is created, or startup lines would
    /// be lost.
    /// </summary>
    public EntryPointTests()
    {
        PluginContext.Log = new RecordingLog(lines);
        PluginContext.Operations = new Host();
    }

    [Fact]
    public void StartWritesSailPlayStartupThenProjectWarning()
    {
        using (new EntryPoint())
        {
            Assert.Equal(new[]
            {
                "Info: SailPlay started. Project:\"iiko-sailplay\", version:\"10.12.33.1\", env:\"dev\"",
                "Warn: Start project:\"iiko-sailplay\", version:\"10.12.33.1\", env:\"dev\""
            }, lines);
        }
    }

    [Fact]
    public void StopStopsSailPlayThenClosesLogger()
    {
        // Skip(2) drops the two startup lines checked in the first test. The message logged after
        // Dispose must not reach the list, so a third line after the two stop lines would fail the
        // test.
        new EntryPoint().Dispose();
        Log.Information("After stop");

        Assert.Equal(new[] { "Info: SailPlay stopped.", "Info: Plugin stopped." }, lines.Skip(2));
    }

    [Fact]
    public void StartWithoutOperationsIsLoggedAndStopStillEnds()
    {
        // Operations is cleared after the constructor ran, so the EntryPoint created below starts
        // without a host. The test expects that start to report the NullReferenceException through
        // the log and still lets Dispose write its final line.
        PluginContext.Operations = null;

        using (new EntryPoint())
        {
            Assert.Contains(lines, line => line.EndsWith("| NullReferenceException"));
        }
        Assert.Equal("Info: Plugin stopped.", lines.Last());
    }

    [Fact]
    public void IikoSinkMapsLevels()
    {
        var exception = new InvalidOperationException();
        // Verbose lets every call reach the sink. The using block disposes the logger before the
        // assertion, and the expected lines show Fatal written as Error and Warning as Warn.
        using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
        {
            logger.Error(exception, "error");
            logger.Error("plain error");
            logger.Fatal(exception, "fatal");
            logger.Information("info");
            logger.Warning("warning");
        }

        Assert.Equal(new[]
        {
            "Error: error | InvalidOperationException",
            "Error: plain error",
            "Error: fatal | InvalidOperationException",
            "Info: info",
            "Warn: warning"
        }, lines);
    }

    private sealed class RecordingLog : ILog
    {
        private readonly List<string> lines;

        public RecordingLog(List<string> lines) => this.lines = lines;

        public void Info(string message) => lines.Add("Info: " + message);

        public void Warn(string message) => lines.Add("Warn: " + message);

        public void Error(string message) => lines.Add("Error: " + message);

        /// <summary>
        /// The exception appears only as its type name after " | ", which is the form the
        /// assertions match with EndsWith and Equal.
        /// </summary>
        public void Error(string message, Exception exception) => lines.Add($"Error: {message} | {exception.GetType().Name}");
    }

    private sealed class Host : IOperationService
    {
        /// <summary>
        /// Every call returns a new Guid, so no test can assert on terminal, group or department
        /// ids, and none does.
        /// </summary>
        public Terminal GetHostTerminal() => new Terminal { Id = Guid.NewGuid(), Name = "Terminal 1" };

        public TerminalsGroup GetHostTerminalsGroup() => new TerminalsGroup { Id = Guid.NewGuid(), Name = "Hall" };

        public Restaurant GetHostRestaurant() =>
            new Restaurant { Name = "Cafe", DepartmentCode = "01", CompanyName = "Company", DepartmentId = Guid.NewGuid() };
    }
}
