namespace AlneRa
{
    /// <summary>
    /// Takes the lines the converters and tools write, each with a level.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// From least to most severe. Diagnostic lines sit above Verbose, so a verbose log takes
        /// them and a normal one (from Info) does not.
        /// </summary>
        enum Level
        {
            Verbose,
            Diagnostic,
            Info,
            Warning,
            Error
        }

        void WriteLine(Level level, string format, params object[] args);
    }
}
