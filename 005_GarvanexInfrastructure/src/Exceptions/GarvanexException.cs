/*
 * Exception type for the program's own errors. Its constructors take a message alone, a message
 * plus a code stored in HResult, or a message wrapping an inner exception.
 */
using System;

namespace Garvanex.Infrastructure.Exceptions
{
    public class GarvanexException : Exception
    {
        public GarvanexException(string message) : base(message)
        {
        }

        public GarvanexException(string message, int hResult) : base(message)
        {
            HResult = hResult;
        }

        public GarvanexException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
