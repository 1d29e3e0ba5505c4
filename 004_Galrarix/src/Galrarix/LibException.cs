/*
 * Exception that carries a string ErrorKey, such as "init-failed", and no message.
 */
using System;

namespace Galrarix
{
    public class LibException:Exception
    {
        public string ErrorKey { get; }
        public LibException(string key)
        {
            this.ErrorKey = key;
        }
    }
}
