/*
 * Relation flags; None is 1, not 0, so it is a bit that can be set or tested like the others.
 */
using System;

namespace Garvanex.Data
{
	[Flags]
	public enum RelationTypes
	{
		None = 1,
		Cascade = 2,
		Update = 4,
		Parent = 8
	}
}
