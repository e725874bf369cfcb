/*
 * Holds one command-line switch, identified by a value of T, together with the text used to write
 * it and an optional value. ToArguments turns it back into argv tokens, and Clone copies all three
 * fields, including Value.
 */
using System;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.CommandLine
{
    public class Argument<T> : ICloneable
    {
        /// <summary>
        /// Takes the switch text from the first CommandArgument attribute on the enum member,
        /// lowercased. It is null when the member has none.
        /// </summary>
        public Argument(T type)
            : this(type, ArgumentParser<T>.GetName(type))
        {
        }

        public Argument(T type, string parameter)
        {
            this.Type = type;
            this.Parameter = parameter;
        }

        private Argument(Argument<T> other)
        {
            this.Type = other.Type;
            this.Parameter = other.Parameter;
            this.Value = other.Value;
        }

        public T Type { get; private set; }

        public string Parameter { get; private set; }

        public string Value { get; set; }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public Argument<T> Clone()
        {
            return new Argument<T>(this);
        }

        public IEnumerable<string> ToArguments()
        {
            yield return Parameter;
            // A blank or whitespace-only value is dropped, so a flag-only switch yields just its
            // parameter token.
            if (!String.IsNullOrWhiteSpace(Value))
            {
                yield return Value;
            }
        }
    }
}
