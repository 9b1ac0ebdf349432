namespace AlneRa.SimProp
{
    /// <summary>
    /// Formats of SimProp data
    /// </summary>
    public enum Format
    {
        /// <summary>XML format</summary>
        XML = 0,
        /// <summary>Binary format from Flight Simulator X</summary>
        FSXBinary = 1,
        /// <summary>Flight's binary format</summary>
        FlightBinary = 2,
    };
}
