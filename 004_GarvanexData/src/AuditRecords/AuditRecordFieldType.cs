/*
 * Flags naming the fields of an audit record; each is its own bit, so a set of fields combines
 * with bitwise OR.
 */
using System;

namespace Garvanex.Data.AuditRecords;

[Flags]
public enum AuditRecordFieldType
{
	None = 0,
	UserId = 1,
	UserName = 2,
	Text1 = 4,
	Text2 = 8,
	Text3 = 0x10,
	Number1 = 0x20,
	Number2 = 0x40,
	Number3 = 0x80,
	Date1 = 0x100,
	Date2 = 0x200,
	Date3 = 0x400,
	ResourceId1 = 0x800,
	ResourceTitle1 = 0x1000,
	ResourceId2 = 0x2000,
	ResourceTitle2 = 0x4000,
	ConnectionId = 0x8000,
	ConnectionType = 0x10000,
	Result = 0x20000,
	RemoteAddress = 0x40000,
	/// <summary>
	/// All is -1, with every bit set, so it matches every field above.
	/// </summary>
	All = -1
}
