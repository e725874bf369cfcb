/*
 * Base row types for the table views. TableItem defaults every row to visible.
 * VersionableCsObjectTableItem wraps a server object and records, at construction time, whether
 * the session's ID tracker marks it as created or updated. ResourceTableItem narrows that wrapper
 * to resources, adding type, title, icon and organization accessors.
 */
using System;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using CentralServer;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews
{
    public abstract class TableItem : PropertyChangedNotifier, ITableItem
    {
        protected TableItem()
        {
            IsVisible = true;
        }

        public bool IsVisible { get; set; }
        public bool IsSelected { get; set; }
        public abstract int CompareTo(object obj);
    }

    public abstract class VersionableCsObjectTableItem : TableItem, IVersionableCsObjectTableItem
    {
        protected VersionableCsObjectTableItem(ICSObject csObject, CsObjectIdTracker idTracker)
        {
            CsObject = csObject;
            // The created and updated flags are read once here. Later tracker changes show only
            // after the row is rebuilt.
            IsCreated = idTracker.GetIsCreated(csObject.Id);
            IsUpdated = idTracker.GetIsUpdated(csObject.Id);
        }

        public ICSObject CsObject { get; private set; }

        public int Id
        {
            get { return CsObject.Id; }
        }

        public bool IsCreated { get; private set; }
        public bool IsUpdated { get; private set; }

        public override string ToString()
        {
            return string.Format(Resources.VersionableCsObjectTableItem_ToString_Format, CsObject.ObjectType, CsObject.Id);
        }

        public CSObjectTypes ObjectType
        {
            get { return CsObject.ObjectType; }
        }

        public override int CompareTo(object obj)
        {
            var otherTableItem = obj as VersionableCsObjectTableItem;

            // A null or non-versionable argument returns -1, so this item orders before it.
            if (otherTableItem == null)
            {
                return -1;
            }

            return CSObjectComparer.Default.Compare(CsObject, otherTableItem.CsObject);
        }
    }

    public abstract class ResourceTableItem :
        VersionableCsObjectTableItem,
        IResourceTableItem
    {
        /// <summary>
        /// The ID tracker for resources is taken from the current session, so a session must exist
        /// before any resource row is built.
        /// </summary>
        protected ResourceTableItem(IResource resource) : base(resource, Globals.CurrentSession.GetIdTracker<IResource>())
        {
            // The icon type is computed once. A later change to the resource's type is not
            // reflected in ImageType.
            ImageType = Resource.GetImageType();
        }

        public ResourceType ItemType
        {
            get { return Resource.Type; }
        }

        public string ResourceDisplayType
        {
            get { return Resource.Type.GetCsObjectInfo().Name; }
        }

        public ImageType ImageType { get; private set; }

        public string Title
        {
            get { return Resource.Title; }
        }

        public IResource Resource
        {
            // The cast holds because this constructor passes only an IResource to the base, and
            // CsObject is set nowhere else.
            get { return (IResource) CsObject; }
        }

        public int? OrganizationId
        {
            get
            {
                // An organization ID of 0 means none, so it becomes null. For example, 0 yields
                // null and 5 yields 5.
                if (Resource.OrganizationId != 0)
                    return Resource.OrganizationId;
                return null;
            }
        }

        public override string ToString()
        {
            return string.Format(Resources.ResourceTableItem_ToString_Format, Resource.Type, Resource.Title, Resource.Id);
        }
    }
}
