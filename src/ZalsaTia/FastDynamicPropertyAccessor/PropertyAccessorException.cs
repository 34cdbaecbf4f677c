using System;

namespace ZalsaTia.FastDynamicPropertyAccessor
{
    /// <summary>
    /// PropertyAccessorException.
    /// </summary>
    class PropertyAccessorException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message"></param>
        public PropertyAccessorException(string message)
            : base(message)
        {
        }
    }
}
