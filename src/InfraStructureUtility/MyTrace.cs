using System;
using System.Diagnostics;

namespace InfraStructureUtility
{
    /// <summary>
    /// The one trace source of the program; its level is switched by the callers.
    /// </summary>
    public class MyTrace
    {
        public static TraceSource Trace = new TraceSource("RENRIREN");

        public static void TraceEvent(TraceEventType eventType, int id, string message)
        {
            Trace.TraceEvent(eventType, id, message);
        }

        public static void TraceException(Exception ex)
        {
            Trace.TraceEvent(TraceEventType.Error, 0, ex.ToString());
        }
    }

    /// <summary>
    /// Trace ids of the layers.
    /// </summary>
    public class TraceEventsClass
    {
        public const int CommQueue_ID = 10;
    }

    public enum CommonTraceEvent
    {
        STARTUP
    }
}
