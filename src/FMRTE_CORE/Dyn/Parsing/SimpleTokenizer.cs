using System;

namespace FMRTE_CORE.Dyn.Parsing
{
    /// <summary>
    /// Reads identifiers and one-character symbols from an expression, skipping white space.
    /// Position is the index of the next character to read.
    /// </summary>
    internal class SimpleTokenizer
    {
        public SimpleTokenizer(string expression)
        {
            Expression = expression;
            Position = 0;
        }

        public string Expression { get; private set; }

        public int Position { get; private set; }

        /// <summary>
        /// Reads letters, digits and underscores. Returns an empty string when none follow.
        /// </summary>
        public string ReadIdentity()
        {
            SkipWhiteSpace();
            int start = Position;
            while (Position < Expression.Length && (char.IsLetterOrDigit(Expression[Position]) || Expression[Position] == '_'))
                Position++;
            return Expression.Substring(start, Position - start);
        }

        /// <summary>
        /// Moves past the next identifier only when it equals ident, ignoring case.
        /// </summary>
        public bool AdvanceIfIdent(string ident)
        {
            int start = Position;
            if (string.Equals(ReadIdentity(), ident, StringComparison.OrdinalIgnoreCase))
                return true;
            Position = start;
            return false;
        }

        public bool AdvanceIfSymbol(char symbol)
        {
            SkipWhiteSpace();
            if (Position < Expression.Length && Expression[Position] == symbol)
            {
                Position++;
                return true;
            }
            return false;
        }

        public void ExpectEnd()
        {
            SkipWhiteSpace();
            if (Position < Expression.Length)
                throw new ParserException(Position, Expression, "Unexpected text at the end of the expression.");
        }

        private void SkipWhiteSpace()
        {
            while (Position < Expression.Length && char.IsWhiteSpace(Expression[Position]))
                Position++;
        }
    }
}
