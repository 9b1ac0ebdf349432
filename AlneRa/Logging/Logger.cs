using System;
using System.IO;

namespace AlneRa
{
    /// <summary>
    /// Hands each line to every writer whose level range holds the line's level.
    /// </summary>
    public class Logger : ILogger, IDisposable
    {
        /// <summary>
        /// A text writer that takes the lines from min to max level, both included. The logger
        /// does not own it: disposing the logger only flushes it.
        /// </summary>
        public class Writer
        {
            public Writer(TextWriter output, ILogger.Level min, ILogger.Level max)
            {
                Output = output;
                Min = min;
                Max = max;
            }

            public TextWriter Output { get; private set; }
            public ILogger.Level Min { get; private set; }
            public ILogger.Level Max { get; private set; }
        }

        private readonly Writer[] writers;

        public Logger(Writer[] writers)
        {
            this.writers = writers;
        }

        /// <summary>
        /// The folder for log files (created when first asked for).
        /// </summary>
        public static string DefaultLogPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "AlneRa", "Logs");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// With no arguments the text is written as it is, so braces in a message need no escaping.
        /// </summary>
        public void WriteLine(ILogger.Level level, string format, params object[] args)
        {
            string line = args == null || args.Length == 0 ? format : string.Format(format, args);
            lock (writers)
            {
                foreach (var writer in writers)
                {
                    if (level >= writer.Min && level <= writer.Max)
                    {
                        writer.Output.WriteLine(line);
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (writers)
            {
                foreach (var writer in writers)
                {
                    writer.Output.Flush();
                }
            }
        }
    }
}
