/*
 * Checks the logging extensions by redirecting Console.Out and comparing the exact lines written.
 * A line starts with its level, if any, then the type in brackets; for a Unity object it adds the
 * name and instance id, and a switch silences one level.
 */
using System;
using System.IO;
using FenleVo.DebugExt;
using Xunit;

// The game keeps its state in statics and singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class LogHelperTests
    {
        /// <summary>
        /// Restores the previous writer even if the log call throws, so later tests keep their
        /// console.
        /// </summary>
        static string Capture(Action log)
        {
            var old = Console.Out;
            var w = new StringWriter();
            Console.SetOut(w);
            try { log(); } finally { Console.SetOut(old); }
            return w.ToString();
        }

        [Fact]
        public void TagsNameTheTypeAndTheObject()
        {
            var uo = new UnityEngine.Object { name = "Hero" };
            Assert.Equal("[String] a 1" + Environment.NewLine, Capture(() => "x".DebugLogFormat("a {0}", 1)));
            Assert.Equal("Warning: [LogHelperTests] w" + Environment.NewLine, Capture(() => LogHelper.DebugLogWarningFormat<LogHelperTests>("w")));
            Assert.Equal("Error: [Object] <Hero - " + uo.GetInstanceID() + "> e" + Environment.NewLine, Capture(() => uo.DebugUOLogErrorFormat("e")));
            // A null receiver is tagged NULL instead of failing.
            Assert.Equal("[NULL] n" + Environment.NewLine, Capture(() => ((object)null).DebugLogFormat("n")));
        }

        [Fact]
        public void SwitchesSilenceTheirLevelOnly()
        {
            // A static switch, reset in finally because tests share statics.
            LogHelper.logWarning = false;
            try
            {
                Assert.Equal("", Capture(() => "x".DebugLogWarningFormat("w")));
                Assert.Equal("[String] n" + Environment.NewLine, Capture(() => "x".DebugLogFormat("n")));
            }
            finally { LogHelper.logWarning = true; }
        }
    }
}
