// Stand-in for the WiX Burn engine: evaluates a condition over the engine's variables, in Burn's
// condition syntax (NOT, AND, OR, parentheses, comparisons of variables, numbers, quoted strings
// and v-prefixed versions; '~' before an operator compares strings ignoring case).
using System;
using System.Globalization;

namespace Burn
{
    internal class ConditionEvaluator
    {
        private readonly BurnEngine _engine;
        private readonly string _text;
        private int _position;

        public ConditionEvaluator(BurnEngine engine, string text)
        {
            _engine = engine;
            _text = text ?? string.Empty;
        }

        /// <summary>An empty condition is true.</summary>
        public bool Evaluate()
        {
            SkipSpaces();
            if (_position >= _text.Length)
                return true;
            bool result = ParseOr();
            SkipSpaces();
            if (_position < _text.Length)
                throw new FormatException(string.Format("Unexpected text in condition at {0}: {1}", _position, _text));
            return result;
        }

        private bool ParseOr()
        {
            bool result = ParseAnd();
            while (TakeKeyword("OR"))
                result = ParseAnd() | result;
            return result;
        }

        private bool ParseAnd()
        {
            bool result = ParseNot();
            while (TakeKeyword("AND"))
                result = ParseNot() & result;
            return result;
        }

        private bool ParseNot()
        {
            if (TakeKeyword("NOT"))
                return !ParseNot();
            return ParseTerm();
        }

        private bool ParseTerm()
        {
            SkipSpaces();
            if (Take("("))
            {
                bool inner = ParseOr();
                if (!Take(")"))
                    throw new FormatException("Missing ')' in condition: " + _text);
                return inner;
            }

            Operand left = ParseOperand();
            string op = ParseOperator();
            if (op == null)
                return left.IsTrue;
            Operand right = ParseOperand();
            return Compare(left, op, right);
        }

        private string ParseOperator()
        {
            SkipSpaces();
            // Burn also accepts the operators ><, << and >>. This stub lacks them, so a condition
            // that uses one throws a FormatException.
            foreach (string op in new[] { "~<>", "~>=", "~<=", "~=", "~>", "~<", "<>", ">=", "<=", "=", ">", "<" })
            {
                if (Take(op))
                    return op;
            }
            return null;
        }

        private Operand ParseOperand()
        {
            SkipSpaces();
            if (_position >= _text.Length)
                throw new FormatException("Missing value in condition: " + _text);

            char c = _text[_position];
            if (c == '"')
            {
                int close = _text.IndexOf('"', _position + 1);
                if (close < 0)
                    throw new FormatException("Missing '\"' in condition: " + _text);
                string value = _text.Substring(_position + 1, close - _position - 1);
                _position = close + 1;
                return Operand.FromString(value);
            }

            int start = _position;
            while (_position < _text.Length && (char.IsLetterOrDigit(_text[_position]) || _text[_position] == '_' || _text[_position] == '.' || _text[_position] == '-'))
                _position++;
            string word = _text.Substring(start, _position - start);
            if (word.Length == 0)
                throw new FormatException(string.Format("Unexpected character '{0}' in condition: {1}", c, _text));

            long number;
            if (long.TryParse(word, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                return Operand.FromNumber(number);
            Version version;
            if ((word[0] == 'v' || word[0] == 'V') && word.Length > 1 && char.IsDigit(word[1]) && BurnEngine.TryParseVersion(word, out version))
                return Operand.FromVersion(version);

            object variable;
            if (!_engine.TryGetVariable(word, out variable))
                return Operand.Missing;
            if (variable is long)
                return Operand.FromNumber((long)variable);
            if (variable is Version)
                return Operand.FromVersion((Version)variable);
            return Operand.FromString((string)variable);
        }

        private static bool Compare(Operand left, string op, Operand right)
        {
            if (left.IsMissing || right.IsMissing)
                return op == "<>" || op == "~<>" ? !(left.IsMissing && right.IsMissing) : op.TrimStart('~') == "=" && left.IsMissing && right.IsMissing;

            bool ignoreCase = op[0] == '~';
            string plain = ignoreCase ? op.Substring(1) : op;
            int order;

            long leftNumber, rightNumber;
            Version leftVersion, rightVersion;
            if (left.TryNumber(out leftNumber) && right.TryNumber(out rightNumber) && !(left.Text != null && right.Text != null))
                order = leftNumber.CompareTo(rightNumber);
            else if ((left.Version != null || right.Version != null) && left.TryVersion(out leftVersion) && right.TryVersion(out rightVersion))
                order = leftVersion.CompareTo(rightVersion);
            else
                order = string.Compare(left.ToText(), right.ToText(), ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

            switch (plain)
            {
                case "=": return order == 0;
                case "<>": return order != 0;
                case ">": return order > 0;
                case ">=": return order >= 0;
                case "<": return order < 0;
                default: return order <= 0;
            }
        }

        private bool TakeKeyword(string keyword)
        {
            SkipSpaces();
            if (string.Compare(_text, _position, keyword, 0, keyword.Length, StringComparison.Ordinal) != 0)
                return false;
            int end = _position + keyword.Length;
            if (end < _text.Length && (char.IsLetterOrDigit(_text[end]) || _text[end] == '_'))
                return false;
            _position = end;
            return true;
        }

        private bool Take(string token)
        {
            SkipSpaces();
            if (string.Compare(_text, _position, token, 0, token.Length, StringComparison.Ordinal) != 0)
                return false;
            _position += token.Length;
            return true;
        }

        private void SkipSpaces()
        {
            while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
                _position++;
        }

        private class Operand
        {
            public static readonly Operand Missing = new Operand { IsMissing = true };

            public bool IsMissing;
            public long? Number;
            public Version Version;
            public string Text;

            public static Operand FromNumber(long value) { return new Operand { Number = value }; }
            public static Operand FromVersion(Version value) { return new Operand { Version = value }; }
            public static Operand FromString(string value) { return new Operand { Text = value }; }

            /// <summary>A bare value is true when it is set and not zero or empty.</summary>
            public bool IsTrue
            {
                get
                {
                    if (IsMissing) return false;
                    if (Number.HasValue) return Number.Value != 0;
                    if (Version != null) return Version > new Version(0, 0);
                    return !string.IsNullOrEmpty(Text);
                }
            }

            public bool TryNumber(out long value)
            {
                value = 0;
                if (Number.HasValue) { value = Number.Value; return true; }
                return Text != null && long.TryParse(Text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
            }

            public bool TryVersion(out Version value)
            {
                value = Version;
                if (value != null) return true;
                if (Number.HasValue) return BurnEngine.TryParseVersion(Number.Value.ToString(CultureInfo.InvariantCulture), out value);
                return BurnEngine.TryParseVersion(Text, out value);
            }

            public string ToText()
            {
                if (Number.HasValue) return Number.Value.ToString(CultureInfo.InvariantCulture);
                if (Version != null) return Version.ToString();
                return Text ?? string.Empty;
            }
        }
    }
}
