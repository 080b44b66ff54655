/*
 * Exception that carries a numeric error code alongside its message; `CommandProxy` places
 * `ErrCode` into the error response it returns.
 */
using System;

namespace FeliCaProxyService.Utils
{
    class FeliCaProxyServiceException : Exception
    {
        private int errCode;

        public int ErrCode
        {
            get { return errCode; }
        }

        public FeliCaProxyServiceException(int code, string message)
            : base(message)
        {
            errCode = code;
        }
    }
}
