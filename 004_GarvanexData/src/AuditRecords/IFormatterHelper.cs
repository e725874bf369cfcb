/*
 * Renders one value as a string, chosen by format type and the value's type.
 */
using System;

namespace Garvanex.Data.AuditRecords;

public interface IFormatterHelper
{
	string FormatValue(object value, FormatType formatType, Type valueType);
}
