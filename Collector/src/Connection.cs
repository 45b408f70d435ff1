using System;
using System.Timers;

namespace Collector
{
    /// <summary>
    /// Connection Event Handler.
    /// </summary>
    public delegate void ConnectionEventHandler(Object sender, ConnectionEventArgs e);

    /// <summary>
    /// Connection Event Handler for v2.5.
    /// </summary>
    public delegate void ConnectionV25EventHandler(Object sender, ConnectionEventArgs e);

    public class ConnectionEventArgs : EventArgs
    {
    }
}
