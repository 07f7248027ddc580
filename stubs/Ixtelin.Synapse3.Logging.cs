// Stand-in for the host application's logger: it writes to the trace.
using System.Diagnostics;

namespace Ixtelin.Synapse3.Logging
{
    public static class RzLogger
    {
        public static void WriteLogs(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
