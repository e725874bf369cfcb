/*
 * Runs untyped rules against any object and collects an error, tagged with the rule's property
 * name and Source, for each check that returns false.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Validation
{

	public class Validator : IValidator
    {
        private readonly List<ValidationRule> _rules = new List<ValidationRule>();

        public IList<ValidationRule> Rules
        {
            get { return _rules; }
        }

		public ValidationResult Validate(object @object)
		{
			return Validate(@object, Rules);
		}

		public ValidationResult Validate(object @object, string propertyName)
		{
			// Names match by exact string comparison; an unmatched name gives a valid, empty
			// result.
			return Validate(@object, Rules.Where(x => x.PropertyName == propertyName));
		}

		private ValidationResult Validate(object @object, IEnumerable<ValidationRule> rules)
		{
            var errors = new List<ValidationError>();
			
            // Rules run in insertion order and a message is built only for failing rules; an
            // exception from a check or message propagates and discards the errors gathered so
            // far.
            foreach (var validationRule in rules)
            {
                if (!validationRule.ValidationFunction(@object))
                {
                    errors.Add(new ValidationError
                    {
                        PropertyName = validationRule.PropertyName,
                        Message = validationRule.MessageFunction(@object),
                        Source = validationRule.Source
                    });
                }
            }

            return new ValidationResult(errors.Count == 0, errors);
		}

		public void AddRule(ValidationRule rule)
		{
			_rules.Add(rule);
		}
    }
}
