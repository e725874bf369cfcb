using System;

namespace Garvanex.Infrastructure.Validation.Generic
{
    /// <summary>
    /// A validation rule built fluently: <c>new RuleFor&lt;T&gt;(property).MustBeTrue(...).WithMessage(...)</c>.
    /// Without a condition the rule passes.
    /// </summary>
    public class RuleFor<T> : ValidationRule<T>
    {
        public RuleFor(string propertyName)
        {
            PropertyName = propertyName;
            ValidationFunction = x => true;
            MessageFunction = x => string.Empty;
        }

        public RuleFor<T> MustBeTrue(Func<T, bool> condition)
        {
            ValidationFunction = condition;
            return this;
        }

        public RuleFor<T> WithMessage(Func<T, string> message)
        {
            MessageFunction = message;
            return this;
        }
    }
}
