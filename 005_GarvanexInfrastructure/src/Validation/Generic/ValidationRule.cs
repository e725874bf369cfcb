/*
 * Pairs a property name with a check that passes when it returns true and a builder for the
 * failure message.
 */
using System;

namespace Garvanex.Infrastructure.Validation.Generic
{
    public class ValidationRule<T>
    {
        public string PropertyName { get; set; }

        public Func<T, bool> ValidationFunction { get; set; }

        public Func<T, string> MessageFunction { get; set; }
    }
}
