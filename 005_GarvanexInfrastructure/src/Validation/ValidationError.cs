/*
 * Describes one failed rule: the property it concerns, the message, and the rule's Source object.
 */
namespace Garvanex.Infrastructure.Validation
{
	public class ValidationError
    {
        public string PropertyName { get; set; }
        public string Message { get; set; }
        public object Source { get; set; }
    }
}
