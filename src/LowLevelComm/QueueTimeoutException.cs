/*
 * Exception type derived from ApplicationException, created with or without a message.
 */
using System;
using InfraStructureUtility;

namespace LowLevelComm
{
    class QueueTimeoutException : System.ApplicationException
    {
        public QueueTimeoutException() { }
        public QueueTimeoutException(string message) : base(message) { }
    }

}
