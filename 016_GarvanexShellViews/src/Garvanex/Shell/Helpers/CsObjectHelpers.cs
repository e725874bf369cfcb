/*
 * Static helpers that turn server objects, resources, device models and storages into display
 * strings, and turn list differences into update requests. Most title helpers follow one pattern:
 * an id of 0 (or the default storage id) gives a default caption, and a missing object gives a
 * "missing" caption with the id appended. ComposeTitleWithId appends the id only when the ShowIds
 * setting is on and the id is non-zero. GetDisplayString branches on the object kind, building
 * rule and shared-channel descriptions from resource titles looked up in an EntitySet. The
 * CreateUpdateRequestObjects overloads add Delete, then Create, then Update operations to an
 * UpdateRequest.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Configuration;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using CentralServer;

using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Garvanex.Shell.Data;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Tools;

namespace Garvanex.Shell.Helpers
{
	public static class CsObjectHelpers
	{
		//--------------------------------------------------------------------------
		public static string ComposeDeviceChannelTitle( this string modelTitle, string deviceTitle, int index, bool addIndex )
		{
			// Both branches fall back to the model title when the device title is null, empty or
			// whitespace; for example, device "  " with model "X" uses "X". Without addIndex the
			// index is dropped entirely.
			if ( !addIndex )
				return String.Format( Properties.Resources.CsObjectHelpers_ComposeDeviceChannelTitle_NotIndex_Format, String.IsNullOrWhiteSpace( deviceTitle )? modelTitle : deviceTitle );

			return String.Format( Properties.Resources.CsObjectHelpers_ComposeDeviceChannelTitle_IsIndex_Format,
				String.IsNullOrWhiteSpace( deviceTitle ) ? modelTitle : deviceTitle, index );
		}

		//--------------------------------------------------------------------------
		public static string ComposeDeviceTitle( this string model, int index )
		{
			return String.Format( Properties.Resources.CsObjectHelpers_ComposeDeviceTitle_Format, model, index );
		}

		//--------------------------------------------------------------------------
		public static string GetPauseModeShortString( EventActionRulePauseMode pauseMode )
		{
			//ReSharper disable AssignNullToNotNullAttribute
			switch ( pauseMode )
			{
			// Only these two pause modes have captions; any other value falls through to an empty
			// string.
			case EventActionRulePauseMode.CreateSeparateAction:
				return Properties.Resources.CsObjectHelpers_GetPauseModeShortString_CreateSeparateAction;
			case EventActionRulePauseMode.ExtendPostponedActionPauseTime:
				return Properties.Resources.CsObjectHelpers_GetPauseModeShortString_ExtendPostponedActionPauseTime;
			}
			//ReSharper restore AssignNullToNotNullAttribute

			return String.Empty;
		}

		//--------------------------------------------------------------------------
		public static string GetTimerString( int pauseTime, EventActionRulePauseMode pauseMode )
		{
			// A zero or negative pause time produces no timer text at all, not even the pause-mode
			// caption.
			if ( pauseTime <= 0 )
				return String.Empty;

			// The millisecond count becomes a DateTime counted from tick zero so that a
			// time-of-day format can render the duration; for example, 90000 ms is midnight plus 1
			// min 30 s.
			return String.Format(
				Properties.Resources.CsObjectHelpers_GetTimerString_Format,
				new DateTime( TimeSpan.FromMilliseconds( pauseTime ).Ticks ).ToString( Properties.Resources.CsObjectHelpers_GetTimerString_TimeFormat ),
				GetPauseModeShortString( pauseMode ) );
		}

		//--------------------------------------------------------------------------
		public static string GetResourceDisplayTitle<T>( this IDictionary<int, T> resources, int id, string @default, string missing ) where T : IResource
		{
			// Unlike the GetDisplayTitle overloads, a null @default is returned as is, with no
			// fallback to a resource caption.
			if ( id == 0 )
				return @default;

			T resource;
			// A found resource shows its own title, with the id when ShowIds is on. An absent one
			// shows the missing text, still suffixed with the requested id.
			return resources.TryGetValue( id, out resource )? resource.GetDisplayTitle() : ComposeTitleWithId( id, missing );
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayTitle( this DeviceModelWrapper resource, int id, string @default = null, string missing = null )
		{
			// Null @default or missing arguments fall back to the shared resource captions.
			if ( id == 0 )
				return @default ?? Shell.Properties.Resources.ResourceDisplayNameFormatter_Default;

			// A present model is formatted as vendor and title by the non-extension overload; the
			// id argument is then not used.
			return resource == null ? ComposeTitleWithId( id, missing ?? Shell.Properties.Resources.DeviceModelisplayNameFormatter_Missing ) : GetDisplayTitle( resource );
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayTitle( this ServerStorage serverStorage, int id, string @default = null, string missing = null )
		{
			// Storages use SystemId.DefaultStorageId, not 0, as the marker for the default entry.
			if ( id == SystemId.DefaultStorageId )
				return @default ?? Garvanex.Data.Properties.Resources.ServerStorage_Default;

			// A present storage returns its bare Title, with no id suffix.
			return serverStorage == null ? ComposeTitleWithId( id, missing ?? Shell.Properties.Resources.DisplayName_Unknown_ServerStorage ) : GetDisplayTitle( serverStorage );
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayTitle<T>( this T resource, int id, string @default = null, string missing = null ) where T : IResource
		{
			if ( id == 0 )
				return @default ?? Shell.Properties.Resources.ResourceDisplayNameFormatter_Default;

			// A present resource goes through GetDisplayTitle(IResource), which takes the id from
			// resource.Id rather than from the id argument.
			return resource == null ? ComposeTitleWithId( id, missing ?? Shell.Properties.Resources.ResourceDisplayNameFormatter_Missing ) : GetDisplayTitle( resource );
		}

		//--------------------------------------------------------------------------
		public static string GetResourceDisplayTitleNoId<T>( this IDictionary<int, T> resources, int id, string @default, string missing ) where T : IResource
		{
			if ( id == 0 )
				return @default;

			T resource;
			// Same lookup as GetResourceDisplayTitle, but a found resource shows its bare Title
			// without an id suffix, while the missing path still gets one.
			return resources.TryGetValue( id, out resource ) ? resource.Title : ComposeTitleWithId( id, missing );
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayTitle( this IResource resource )
		{
			// A null resource yields the dedicated null caption.
			return GetDisplayTitle( resource, Properties.Resources.CsObjectHelpers_GetDisplayTitle_Null );
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayTitle( this IResource resource, string @default )
		{
			return resource == null ? @default : ComposeTitleWithId( resource.Id, resource.Title );
		}

		//--------------------------------------------------------------------------
		public static string ComposeTitleWithId( int id, string title )
		{
			// With ShowIds on, id 5 and title "Cam" are formatted together, but id 0 returns "Cam"
			// unchanged regardless of the setting.
			return ( id != 0 && Garvanex.Shell.Properties.Settings.Default.ShowIds )
				? String.Format( Properties.Resources.CsObjectHelpers_ComposeTitleWithId_Format, title, id )
				: title;
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayTitle( DeviceModelWrapper model )
		{
			// A null model yields the same missing caption that the DeviceModelWrapper overload
			// uses.
			return model != null
				? String.Format( Properties.Resources.CsObjectHelpers_GetDisplayTitle_Format, model.Vendor, model.Title )
				: Garvanex.Shell.Properties.Resources.DeviceModelisplayNameFormatter_Missing;
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayTitle( this ServerStorage serverStorage )
		{
			return serverStorage != null ? serverStorage.Title : Garvanex.Shell.Properties.Resources.DisplayName_Unknown_ServerStorage;
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayString( this ICSObject csObject, EntitySet set, bool html = false, bool itemImage = false )
		{
			// Resources are described by their own title; any other object starts from its type
			// info, taken from the object type.
			var resource = csObject as IResource;
			if ( resource != null )
				return resource.GetDisplayString( html, itemImage );

			var csObjectInfo = Garvanex.Shell.Data.ServerModelHelpers.GetCsObjectInfo( csObject.ObjectType );

			if ( csObject.ObjectType == CSObjectTypes.EventActionRule )
			{
                var rule = (EventActionRule)csObject;
                // Source and event strings are joined with no separator between them, then " > ",
                // then target and action joined the same way. Each id passes through
                // GetResourceDisplayString, so an id of 0 shows the default caption.
                string description = csObjectInfo.Name + " " + GetResourceDisplayString( rule.SourceId, set, html ) +
					GetResourceDisplayString( rule.EventId, set, html ) + " > " +
					GetResourceDisplayString( rule.TargetId, set, html ) + GetResourceDisplayString( rule.ActionId, set, html );
				return description;
			}
            if ( csObject.ObjectType == CSObjectTypes.SharedChannel )
            {
                var rule = (SharedChannel)csObject;
                // Shared channels are described as type name, source resource and the enum display
                // name of the channel Type.
                string description = csObjectInfo.Name + " " + GetResourceDisplayString( rule.SourceId, set, html ) + " " + rule.Type.FormatWith( Globals.Formatters.EnumDisplayNameFormatter );
			    return description;
            }

			// Object types without a special case are shown only by their type name.
			return csObjectInfo.Name;
		}

		//--------------------------------------------------------------------------
		public static string GetDisplayString( this IResource resource, bool html = false, bool itemImage = false )
		{
			// A plain Title is returned unless both html and itemImage are set; only then is an
			// image tag prefixed.
			if ( !html )
				return resource.Title;
			if ( !itemImage )
				return resource.Title;

			string imageTag = DxHtmlTools.AppendImageTag( null, resource.GetImageType(), DxHtmlTools.ImageVerticalAlignment.Center );

			return imageTag + resource.Title;
		}

		//--------------------------------------------------------------------------
		public static string GetResourceDisplayString( int id, EntitySet set, bool html = false )
		{
			if ( id == 0 )
				return Shell.Properties.Resources.ResourceDisplayNameFormatter_Default;

			object obj;
			// The resource is null when the set has no Resource with this id; the GetDisplayTitle
			// extension then produces the missing caption with the id.
			var resource = set.TryGetItem( typeof( Resource ), id, out obj ) ? (Resource)obj : null;

			string title = resource.GetDisplayTitle( id, Shell.Properties.Resources.ResourceDisplayNameFormatter_Default, Shell.Properties.Resources.ResourceDisplayNameFormatter_Missing );

			if ( !html )
				return title;

			// In HTML mode the title is prefixed with an image tag chosen from the resource's
			// image type.
			string imageTag = DxHtmlTools.AppendImageTag( null, resource.GetImageType(), DxHtmlTools.ImageVerticalAlignment.Center );

			return imageTag + title;
		}

		//--------------------------------------------------------------------------
		public static void CreateUpdateRequestObjects<T, TCsObject>( this UpdateRequest request, IList<T> old, IList<T> @new, Func<T, TCsObject> getter, Func<T, TCsObject> activator, IEqualityComparer<T> keyEqualityComparer, IEqualityComparer<T> updateEqualityComparer, Action<T, TCsObject> updater = null )
			where TCsObject : ICSObject
		{
			// The key comparer decides which items match between the lists, and the update
			// comparer decides whether a matched item changed. Unchanged items produce no
			// operation.
			CollectionHelpers.Compare( old, @new, keyEqualityComparer, updateEqualityComparer, out var added, out var removed, out var updated, out var unchanged );

			foreach ( var item in removed )
			{
				// Deletions use getter to obtain the existing server object from the old item;
				// updater is not applied.
				var obj = getter( item );
				var op = new UpdateRequestObject( RequestOperationType.Delete, obj );
				request.UpdateRequestObjects.Add( op );
			}

			foreach ( var item in added )
			{
				// New items get a fresh object from activator, and the optional updater fills it
				// in before the Create operation is queued.
				var obj = activator( item );
				if ( updater != null )
					updater( item, obj );

				var op = new UpdateRequestObject( RequestOperationType.Create, obj );
				request.UpdateRequestObjects.Add( op );
			}

			foreach ( var item in updated )
			{
				// Changed items reuse the object from getter, and updater writes the new values
				// into it before the Update operation.
				var obj = getter( item );
				if ( updater != null )
					updater( item, obj );

				var op = new UpdateRequestObject( RequestOperationType.Update, obj );
				request.UpdateRequestObjects.Add( op );
			}
		}

		//--------------------------------------------------------------------------
		public static void CreateUpdateRequestObjects<T, TCsObject>( this UpdateRequest request, IList<T> old, IList<T> @new, Func<T, TCsObject> getter, Func<T, TCsObject> activator, Action<T, TCsObject> updater = null )
			where T : IChangeable where TCsObject : ICSObject
		{
			// Same Delete, Create, Update sequence as the overload above, but the items are
			// compared without caller-supplied comparers, relying on their IChangeable
			// implementation.
			CollectionHelpers.Compare( old, @new, out var added, out var removed, out var updated );

			foreach ( var item in removed )
			{
				var obj = getter( item );
				var op = new UpdateRequestObject( RequestOperationType.Delete, obj );
				request.UpdateRequestObjects.Add( op );
			}

			foreach ( var item in added )
			{
				var obj = activator( item );
				if ( updater != null )
					updater( item, obj );

				var op = new UpdateRequestObject( RequestOperationType.Create, obj );
				request.UpdateRequestObjects.Add( op );
			}

			foreach ( var item in updated )
			{
				var obj = getter( item );
				if ( updater != null )
					updater( item, obj );

				var op = new UpdateRequestObject( RequestOperationType.Update, obj );
				request.UpdateRequestObjects.Add( op );
			}
		}

		//--------------------------------------------------------------------------
		public static int GetDefaultMDMinimalFrameInterval( this MotionDetectorModes mode )
		{
			// AutomaticRestricted gives 200 ms and External 1000 ms; every other mode also falls
			// back to 200 ms.
			switch ( mode )
			{
			case MotionDetectorModes.AutomaticRestricted:
				return 200;

			case MotionDetectorModes.External:
				return 1000;
			}

			return 200;
		}
	}
}
