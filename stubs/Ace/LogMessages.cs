// Stand-in for the PRIRETIA ACE runtime's logging type LogMessages (namespace PRIRETIA.ACE.LOG.Foundation),
// written from CCCCom's calls only: it logs an exception, and reports an error and throws.

using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    public static class LogMessages
    {
        /// <summary> Logs an exception (to standard error). </summary>
        public static void Exception(Exception ex)
        {
            Exception inner = ex.GetBaseException();
            Console.Error.WriteLine("LogMessages.Exception: " + inner.GetType().Name + ": " + inner.Message);
        }

        /// <summary> Logs an error message and throws an exception carrying it. </summary>
        public static void ReportErrorAndThrowException(string message)
        {
            Console.Error.WriteLine("LogMessages.ReportErrorAndThrowException: " + message);
            throw new Exception(message);
        }
    }
}
