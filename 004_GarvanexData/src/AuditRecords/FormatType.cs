/*
 * Ways a value can be rendered as text; Default is zero.
 */
namespace Garvanex.Data.AuditRecords;

public enum FormatType
{
	Default,
	ResourceId,
	Date,
	Enum,
	Error,
	Hex,
	EnumFlag
}
