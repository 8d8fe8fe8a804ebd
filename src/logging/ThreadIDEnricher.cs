/*
 * Serilog enricher that tags each event with the managed thread ID as four-digit zero-padded text,
 * e.g. thread 7 becomes "0007", unless the property is already set.
 */
using Serilog.Core;
using Serilog.Events;
using System.Threading;

namespace MegaTron.logging
{
    public class ThreadIDEnricher : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty(
                "ThreadID", Thread.CurrentThread.ManagedThreadId.ToString("D4"), false));
        }
    }
}
