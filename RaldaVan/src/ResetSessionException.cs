/*
 * Exception type carrying only a message, passed unchanged to the base Exception.
 */
using System;
using System.Security.Cryptography;

namespace RaldaVan
{
    public class ResetSessionException : Exception
    {
        public ResetSessionException(string strMessage)
            : base(strMessage)
        {
        }
    }

}
