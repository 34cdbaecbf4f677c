/*
 * An exception with its own settable Message and an ErrorCode. The one-argument constructor uses
 * ErrorCode.Normal.
 */
using System;

namespace ZalsaTia.Exceptions
{
   public class FMRTE_Exception : Exception
    {
      public FMRTE_Exception(string msg)
      {
         Message = msg;
         ExceptionType = ErrorCode.Normal;
      }
      public FMRTE_Exception(string msg, ErrorCode type)
      {
         Message = msg;
         ExceptionType = type;
      }
      /// <summary>
      /// Hides Exception.Message. Code reading this as a plain Exception gets the base message,
      /// which these constructors leave at its default.
      /// </summary>
      public string Message { get; set; }
      public ErrorCode ExceptionType { get; set; }
   }
}
