using System;
using System.Runtime.Serialization;

namespace FMRTE_CORE.Dyn.Parsing
{
    [Serializable]
    internal class ParserException : ApplicationException
    {
        #region Ctors

        /// <summary>
        /// Default constructor for the exception.
        /// </summary>
        public ParserException() {
            // -1 marks that no position in the expression is known. Only the three-argument
            // constructor sets a real position.
            Position = -1;
        }

        /// <summary>
        /// Constructor for the search expression exception.
        /// </summary>
        public ParserException(int position, string expression, string message)
            : base(message)
        {
            // Position is stored as given and is not checked against the length of expression.
            Position = position;
            Expression = expression;
        }

        /// <summary>
        /// Constructor for the search expression exception.
        /// </summary>
        public ParserException(string message) : base(message) {
            Position = -1;
        }

        /// <summary>
        /// Constructor for the search expression exception.
        /// </summary>
        public ParserException(string message, Exception inner)
            : base(message, inner) {
                Position = -1;
        }

        /// <summary>
        /// Constructor for the search expression exception.
        /// </summary>
        protected ParserException(
            SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        #endregion

        #region Public Properties

        /// <summary>
        /// The position in the expression where the exception was thrown.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// The expression being evaluated when the exception was thrown.
        /// </summary>
        public string Expression { get; private set; }

        #endregion
    }
}
