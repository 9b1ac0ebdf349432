using System;

namespace AlneRa
{
    /// <summary>
    /// Thrown by every ConnectionManager request method when IsConnected is false at the moment of
    /// the call, and by a request still awaiting its reply when the link drops.
    /// </summary>
    public class NotConnectedException : Exception
    {
        public NotConnectedException() : base("No connection to the Flight process")
        { }
    }
}
