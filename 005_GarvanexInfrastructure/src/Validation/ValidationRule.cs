/*
 * An untyped rule: a check that passes when true, a message builder, and a Source object copied
 * into each error it produces.
 */
using System;

namespace Garvanex.Infrastructure.Validation
{

    public class ValidationRule
    {
        public object Source { get; set; }

        public string PropertyName { get; set; }

        public Func<object, bool> ValidationFunction { get; set; }

        public Func<object, string> MessageFunction { get; set; }
    }
}
