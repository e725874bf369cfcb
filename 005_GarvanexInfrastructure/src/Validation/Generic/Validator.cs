/*
 * Validates objects of type T against a list of rules, each tagged with a property name. Each
 * public Validate overload picks either all rules or those whose name matches and hands them to
 * the private Validate, which runs each check and builds a ValidationResult from the failures.
 * Property selectors are reduced to a member name, so rules added by expression and by string are
 * matched the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Garvanex.Infrastructure.Validation.Generic
{
    public class Validator<T> : IValidator
    {
        private readonly List<ValidationRule<T>> _rules = new List<ValidationRule<T>>();

        public Validator()
        {
        }

        public Validator(params ValidationRule<T>[] rules)
        {
            _rules.AddRange(rules);
        }

        public IList<ValidationRule<T>> Rules
        {
            get { return _rules; }
        }

        #region IValidator Members

        /// <summary>
        /// The cast throws InvalidCastException when the object is not a T.
        /// </summary>
        public ValidationResult Validate(object @object)
        {
            return Validate((T)@object);
        }

        public ValidationResult Validate(object @object, string propertyName)
        {
            return Validate((T)@object, propertyName);
        }

        #endregion

        public ValidationResult Validate(T @object)
        {
	        return Validate(@object, Rules);
        }

        public ValidationResult Validate(T @object, string propertyName)
        {
	        // Names match by exact, case-sensitive string comparison, so an unknown name yields a
	        // valid result with no errors.
	        return Validate(@object, Rules.Where(x => x.PropertyName == propertyName));
        }

		public ValidationResult Validate<TProp>(T @object, Expression<Func<T, TProp>> propertySelector)
		{
            // Only the last member is used, so x => x.Address.City selects rules named City; a
            // body that is not a plain member access, such as a method call, throws.
            var memberExpression = propertySelector.Body as MemberExpression;

            if (memberExpression == null)
            {
                throw new ArgumentException("The body must be a member expression");
            }

		    return Validate(@object, memberExpression.Member.Name);
		}


        private ValidationResult Validate(T @object, IEnumerable<ValidationRule<T>> rules)
        {
            // ToList runs every check now, once each and in rule order, and MessageFunction runs
            // only for failing rules; Source stays unset on these errors.
            var errors = rules
                .Where(validationRule => !validationRule.ValidationFunction(@object))
                .Select(validationRule => new ValidationError
                {
                    PropertyName = validationRule.PropertyName,
                    Message = validationRule.MessageFunction(@object)
                })
                .ToList();

            return new ValidationResult(errors.Count == 0, errors);
        }


        public void AddRule<TProp>(Expression<Func<T, TProp>> propertySelector, Func<T, bool> validationFunction, Func<T, string> messageFunction)
        {
            var memberExpression = propertySelector.Body as MemberExpression;

            if (memberExpression == null)
            {
                throw new ArgumentException("The body must be a member expression");
            }

            AddRule(memberExpression.Member.Name, validationFunction, messageFunction);
        }

        public void AddRule([Localizable(false)] string propertyName, Func<T, bool> validationFunction, Func<T, string> messageFunction)
        {
            var rule = new ValidationRule<T>
            {
                PropertyName = propertyName,
                ValidationFunction = validationFunction,
                MessageFunction = messageFunction
            };

            _rules.Add(rule);
        }
    }
}
