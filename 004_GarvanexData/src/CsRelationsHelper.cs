namespace Garvanex.Data
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using CentralServer;
	using Garvanex.Infrastructure.Utililities;

	/// <summary>
	/// Registry of how configuration object types depend on the object their id fields point to; a
	/// single shared instance is built once, with every relation fixed in the constructor.
	/// </summary>
	public class CsRelationsHelper
	{
		public static readonly CsRelationsHelper Instance = new CsRelationsHelper();

		private readonly IDictionary<CSObjectTypes, IList<CsRelationDefinition>> _relations;

		/// <summary>
		/// Each relation names an int id property on the dependent type and what to do when the
		/// referenced resource goes away: Cascade deletes the dependent, Update runs the reset
		/// action, Parent marks the owning link.
		/// </summary>
		private CsRelationsHelper()
		{
			_relations = new Dictionary<CSObjectTypes, IList<CsRelationDefinition>>();
			AddRelation<AccessControlConfig, int>(x => x.ServerId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //удалять Права на устройство управления, если убрали это устройство
			AddRelation<CentralServer.Action, int>(x => x.TargetId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //удалять Действие если убрали устройство
			AddRelation<CentralServer.Action, int>(x => x.ResourceParameterId, typeof(IResource), RelationTypes.Cascade); //удалять Действие, если объект указанный в его параметрах был удалён

			AddRelation<Event, int>(x => x.SourceId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //удалять Событие если убрали устройство
			AddRelation<Event, int>(x => x.ResourceParameterId, typeof(IResource), RelationTypes.Cascade); //удалять Событие, если объект указанный в его параметрах был удалён

			AddRelation<DataSource, int>(x => x.ServerId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять источники данных на сервере при удалении сервера
			// Update relations carry their own reset action, so the dependent survives with a
			// neutral id instead of being deleted.
			AddRelation<DataSource, int>(x => x.ProfileId, typeof(IResource), RelationTypes.Update, x => x.ProfileId = 0); //Обнулить ProfileId если удалили установленный профиль

			AddRelation<Device, int>(x => x.ParentId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять подключённые устройства при удалении родительского устройства

			AddRelation<DeviceChannel, int>(x => x.ParentId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять каналы при удалении устройства
			AddRelation<DeviceChannel, int>(x => x.ReplicationChannelId, typeof(IResource), RelationTypes.Cascade); //рекурсивно удалять реплицируемые каналы при удалении канала
			AddRelation<DeviceChannel, int>(x => x.RecordingGroupId, typeof(IResource), RelationTypes.Update, x => x.RecordingGroupId = SystemId.RecordingConfigNoRecording); //установить запись Не вести если удалили конфигурацию записи
			AddRelation<DeviceChannel, int>(x => x.SubstreamRecordingGroupId, typeof(IResource), RelationTypes.Update, x => x.SubstreamRecordingGroupId = SystemId.RecordingConfigNoRecording); //установить запись Не вести если удалили конфигурацию записи
			AddRelation<DeviceChannel, int>(x => x.EdgeStreamRecordingGroupId, typeof(IResource), RelationTypes.Update, x => x.EdgeStreamRecordingGroupId = SystemId.RecordingConfigNoRecording); //установить запись Не вести если удалили конфигурацию записи
			AddRelation<DeviceChannel, int>(x => x.DataSourceId, typeof(IResource), RelationTypes.Update, x => x.DataSourceId = 0); //обнулить источник данных если удалили источник данных
			AddRelation<DeviceChannel, int>(x => x.AudioSourceId, typeof(IResource), RelationTypes.Update, x => x.AudioSourceId = 0); //установить источник нет если удалили аудио вход

			AddRelation<DoorConfig, int>(x => x.AccessControlId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять Конфигурацию СКУД при удалении Устройства управления
			AddRelation<DoorConfig, int>(x => x.ChannelId, typeof(IResource), RelationTypes.Cascade); //рекурсивно удалять Конфигурацию СКУД если удалён канал

			AddRelation<EventCondition, int>(x => x.ServerId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //удалять условие, если удалён сервер

			AddRelation<EventActionRule, int>(x => x.ServerId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //удалять связь, если удалён сервер
			AddRelation<EventActionRule, int>(x => x.SourceId, typeof(IResource), RelationTypes.Cascade); //удалять связь, если удалён объект события
			AddRelation<EventActionRule, int>(x => x.TargetId, typeof(IResource), RelationTypes.Cascade); //удалять связь, если удалён объект действия
			AddRelation<EventActionRule, int>(x => x.ActionId, typeof(IResource), RelationTypes.Cascade); //удалять связь, если удалено действие
			AddRelation<EventActionRule, int>(x => x.EventId, typeof(IResource), RelationTypes.Cascade); //удалять связь, если удалено событие
			AddRelation<EventActionRule, int>(x => x.ConditionId, typeof(IResource), RelationTypes.Cascade); //удалять связь, если удалено условие
			AddRelation<EventActionRule, int>(x => x.ScheduleId, typeof(IResource), RelationTypes.Cascade); //удалять связь, если удалено расписание
			AddRelation<EventActionRule, int>(x => x.ActionParameterId, typeof(IResource), RelationTypes.Cascade); //удалять связь, если удалено ресурсное действие

			AddRelation<ExternalService, int>(x => x.ParentId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять сервисы при удалении сервера
			AddRelation<OpcClientConfig, int>(x => x.ServerId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //удалять OpcClientConfig при удалении сервера

			// RecordingConfig has two Parent relations; GetParent only follows the first one
			// registered, the profile link.
			AddRelation<RecordingConfig, int>(x => x.RecordingProfileId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять настройки записи при удалении профиля записи
			AddRelation<RecordingConfig, int>(x => x.ScheduleId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять настройки записи при удалении расписания

			AddRelation<SharedChannel, int>(x => x.SourceId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять общедоступные каналы при удалении канала

			AddRelation<SoftwareCounter, int>(x => x.ServerId, typeof(IResource), RelationTypes.Cascade | RelationTypes.Parent); //рекурсивно удалять счётчики при удалении сервера
		}

		public IDictionary<CSObjectTypes, IList<CsRelationDefinition>> Relations
		{
			get { return _relations; }
		}

		public IList<ICSObject> GetRelatedObjects(ICSObject item, EntitySet set, RelationTypes relationType)
		{
			return GetRelations(item, set).Where(x => x.RelationDefinition.RelationTypes.HasFlag(relationType)).Select(x => x.Object).ToList();
		}

		/// <summary>
		/// Walks dependents breadth first: everything that points at item, then everything that
		/// points at those of them reached through a Cascade relation, and so on. Each object is
		/// recorded once under its CsId with the first relation that reached it, unless a later
		/// Cascade relation replaces a non-Cascade one; this also stops cycles from looping forever.
		/// </summary>
		public IList<CsRelation> GetRelations(ICSObject item, EntitySet set)
		{
			var relations = new Dictionary<CsId, CsRelation>();
			var objects = new Queue<ICSObject>();
			objects.Enqueue(item);
			while (objects.Count > 0)
			{
				var obj = objects.Dequeue();
				var objectType = obj.GetType();
				// Every definition of every type is tried against each dequeued object; only those
				// whose RelatedType the object's runtime type can be assigned to apply.
				foreach (var relationDefinition in GetRelations())
				{
					IEntityMap entityMap;
					if (relationDefinition.RelatedType.IsAssignableFrom(objectType) && set.TryGetValue(relationDefinition.Type, out entityMap))
					{
						// The index for this property maps a referenced id to the keys of objects
						// holding it, so this finds all dependents of obj without scanning the
						// table.
						var indexKeys = entityMap.Indices[relationDefinition.IndexInfo.Name].GetKeys(obj.Id);
						foreach (var indexKey in indexKeys)
						{
							object indexKeyItem;
							// Index keys whose item is no longer in the map are skipped silently.
							if (entityMap.TryGetValue(indexKey, out indexKeyItem))
							{
								var indexKeyObj = (ICSObject)indexKeyItem;
								var id = new CsId(indexKeyObj);
								CsRelation existing;
								var isCascade = relationDefinition.RelationTypes.HasFlag(RelationTypes.Cascade);
								if (!relations.TryGetValue(id, out existing))
								{
									relations.Add(id, new CsRelation(indexKeyObj, relationDefinition, obj));
									if (isCascade)
									{
										objects.Enqueue(indexKeyObj);
									}
								}
								else if (isCascade && !existing.RelationDefinition.RelationTypes.HasFlag(RelationTypes.Cascade))
								{
									relations[id] = new CsRelation(indexKeyObj, relationDefinition, obj);
									objects.Enqueue(indexKeyObj);
								}
							}
						}
					}
				}
			}

			return relations.Values.ToList();
		}

		private IEnumerable<CsRelationDefinition> GetRelations()
		{
			return Relations.SelectMany(relation => relation.Value);
		}

		/// <summary>
		/// Returns the object named by the first Parent relation of the item's type, or null if the
		/// type has none or the referenced object is not in the set. Later Parent relations are
		/// never tried.
		/// </summary>
		public ICSObject GetParent(ICSObject csObject, EntitySet set)
		{
			IList<CsRelationDefinition> relationDefinitions;
			if (Relations.TryGetValue(csObject.ObjectType, out relationDefinitions))
			{
				foreach (var relationDefinition in relationDefinitions)
				{
					if (relationDefinition.RelationTypes.HasFlag(RelationTypes.Parent))
					{
						var relation = GetParentDependency(csObject, set, relationDefinition);
						return relation == null ? null : relation.RelatedObject;
					}
				}
			}

			return null;
		}

		private CsRelation GetParentDependency(ICSObject csObject, EntitySet set, CsRelationDefinition relationDefinition, bool getRealObject = true)
		{
			var value = relationDefinition.PropertyWrapper.Get(csObject);
			var relatedType = relationDefinition.RelatedType;

			// Resources are stored under the concrete Resource type, so the interface is swapped
			// for it before the lookup.
			if (relatedType == typeof(IResource))
			{
				relatedType = typeof(Resource);
			}

			object objectFind;
			if (!set.TryGetItem(relatedType, value, out objectFind))
			{
				return null;
			}

			// A Resource entry is only a generic record; its Type leads to the typed table, and
			// the typed object is returned when found, otherwise the plain Resource.
			if (getRealObject && relatedType == typeof(Resource))
			{
				var resource = objectFind as Resource;
				if (resource != null)
				{
					// получаем реальный объект
					var info = ServerDataExtensions.GetCsObjectInfo(resource.Type.ToCSObjectTypes());
					object realObjectFind;
					if (set.TryGetItem(info.Type, resource.Id, out realObjectFind))
					{
						objectFind = realObjectFind;
					}
				}
			}

			var relation = new CsRelation(csObject, relationDefinition, (ICSObject)objectFind);
			return relation;
		}

		/// <summary>
		/// Builds and registers one relation definition; the index it describes keys dependents by
		/// the value of the given property, with default ordering for both sides.
		/// </summary>
		private void AddRelation<TTable, TKey>(
			System.Linq.Expressions.Expression<Func<TTable, TKey>> propertyLambda, 
			Type relatedType, 
			RelationTypes relationTypes,
			Action<TTable> customAction = null) where TTable : ICSObject
		{
			var relation = new CsRelationDefinition
							{
								Name = string.Format("{0}.{1}", typeof(TTable).Name, propertyLambda.GetPropertyName()),
								RelationTypes = relationTypes,
								PropertyWrapper = new PropertyWrapper<TTable, TKey>(propertyLambda, false),
								Type = typeof(TTable),
								CsObjectType = ServerDataExtensions.GetCsObjectType<TTable>(),
								RelatedType = relatedType,
								CustomAction = customAction == null ? (Action<object>)null : (x => customAction((TTable)x)),
								IndexInfo = new IndexInfo<TTable, TKey>
								{
									Name = propertyLambda.GetPropertyName(), 
									ValueGetter = propertyLambda.Compile(),
									CreateIndex = () => new Index<TKey, TKey>(Comparer<TKey>.Default, Comparer<TKey>.Default)
								}
							};

			IList<CsRelationDefinition> csRelations;
			if (!Relations.TryGetValue(relation.CsObjectType, out csRelations))
			{
				csRelations = new List<CsRelationDefinition>();
				Relations.Add(relation.CsObjectType, csRelations);
			}

			csRelations.Add(relation);
		}
	}
}
