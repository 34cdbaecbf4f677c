/*
 * Exception that carries a SwapErrorType and an integer code, which is zero unless the
 * three-argument constructor sets it.
 */
namespace FMRTE_Core.Managers
{
    using System;
    using ZalsaTia.GameObjects;
    using System.Windows;

    class SwapException : Exception
    {        
        public SwapException(SwapErrorType type)
        {
            this.Message = string.Empty;
            this.ExceptionType = type;
            this.Code = 0;
        }

        public SwapException(string msg, SwapErrorType type)
        {
            this.Message = msg;
            this.ExceptionType = type;
            this.Code = 0;
        }

        public SwapException(string msg, SwapErrorType type, int code)
        {
            this.Message = msg;
            this.ExceptionType = type;
            this.Code = code;
        }

        /// <summary>
        /// This internal Message hides the inherited Exception.Message. The text set here is seen
        /// only through a SwapException reference, not through an Exception reference.
        /// </summary>
        internal string Message { get; set; }
        internal int Code { get; set; }
        internal SwapErrorType ExceptionType { get; set; }
    }
}
