/*
 * Pairs a dependent object with the object it points at and the definition of that link. The
 * comparer orders relations by the Id built from the dependent, and a null relation sorts before
 * any non-null one.
 */
namespace Garvanex.Data
{
	using CentralServer;
	using System.Collections.Generic;

	/// <summary>
	/// Represents a dependency relationship between two objects.
	/// </summary>
	public class CsRelation
	{
		public readonly CsId Id;
		public readonly ICSObject Object;
		public readonly ICSObject RelatedObject;
		public readonly CsRelationDefinition RelationDefinition;

		public CsRelation(ICSObject csObject, CsRelationDefinition relationDefinition, ICSObject relatedObject)
		{
			Object = csObject;
			// The Id is built from the dependent object, not from RelatedObject, so relations that
			// share a target still get distinct Ids.
			Id = new CsId(csObject);
			RelatedObject = relatedObject;
			RelationDefinition = relationDefinition;
		}
	}

	public class CsRelationComparer : IComparer<CsRelation>
	{
		public int Compare(CsRelation x, CsRelation y)
		{
			if (x == null && y == null)
			{
				return 0;
			}

			if (x == null)
			{
				return -1;
			}

			if (y == null)
			{
				return 1;
			}

			return x.Id.CompareTo(y.Id);
		}
	}
}
