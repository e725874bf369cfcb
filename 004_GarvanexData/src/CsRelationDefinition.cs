/*
 * Describes one link from a dependent type's property to a related type, with its relation flags,
 * index details and an optional follow-up action.
 */
namespace Garvanex.Data
{
	using System;
	using CentralServer;
	using Garvanex.Infrastructure.Utililities;

	public class CsRelationDefinition
	{
		public CSObjectTypes CsObjectType { get; set; }

		public Action<object> CustomAction { get; set; }

		public RelationTypes RelationTypes { get; set; }

		public Type RelatedType { get; set; }

		public IIndexInfo IndexInfo { get; set; }

		public string Name { get; set; }

		public IPropertyWrapper PropertyWrapper { get; set; }

		public Type Type { get; set; }
	}
}
