/*
 * Exception with an optional message; it adds nothing beyond the base Exception constructors.
 */
using System;

namespace CheckUpBF
{
    public class fendavioException : Exception
    {
        public fendavioException():base()
        {
        }
        public fendavioException(string message):base(message)
        {
        }

    }
}
