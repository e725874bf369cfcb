/*
 * Drives the console's object dialogs through DialogUtils.DialogShowing. ObjectDialog subscribes
 * while it is in scope and turns any message box into an exception. When an object dialog is
 * shown, ObjectDialog activates each of its pages, lets the test fill them and executes OK. Each
 * test starts a ConsoleTestSession, triggers a create command, and then reads the stored objects
 * back through Stored, which refreshes before taking its snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Controls.Map;
using Garvanex.D2D;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Maps.GeoMap;
using Garvanex.Shell.Views.DetailViews.GeoMap;
using Garvanex.Shell.Views.DetailViews.GeoMap.Data;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;
using Garvanex.Shell.Views.DetailViews.Shared.Permissions;
using Garvanex.Shell.Views.TableViews.Configuration.Users;
using Garvanex.Views;
using Xunit;
using Action = System.Action;

namespace Garvanex.Tests
{
    /// <summary>
    /// Directory (LDAP) user groups created from the Users table, and geo maps with their
    /// properties and items, applied against the server.
    /// </summary>
    [Collection("Central server")]
    public class LdapGroupsGeoMapsViewsTests : IDisposable
    {
        /// <summary>
        /// Created only by Start, so Dispose must allow null.
        /// </summary>
        private ConsoleTestSession _session;

        private void Start()
        {
            _session = new ConsoleTestSession();
        }

        public void Dispose()
        {
            _session?.Dispose();
        }

        private static T Page<T>(BaseObjectViewModel dialog, PageViewType page)
        {
            // Casts the page's view model to the requested type; a missing page or a different
            // type throws.
            return (T)dialog.PageViewModelInfos[page].ViewModel;
        }

        private static Dictionary<int, T> Stored<T>() where T : ICSObject
        {
            // Refresh runs first, so the snapshot includes what the dialog's OK just saved; the
            // result is copied into a new dictionary by key.
            Globals.CurrentSession.DataReader.Refresh<T>();
            return Globals.CurrentSession.DataReader.GetData<T>().ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Fills the object dialog the code shows (stepping through its pages as the operator's
        /// clicks do) and accepts it.
        /// </summary>
        private sealed class ObjectDialog : IDisposable
        {
            private readonly Action<BaseObjectViewModel, System.Windows.Forms.Form> _fill;

            public ObjectDialog(Action<BaseObjectViewModel, System.Windows.Forms.Form> fill)
            {
                _fill = fill;
                // Subscribed in the constructor and removed in Dispose, so the triggering call
                // must sit inside the using block.
                DialogUtils.DialogShowing += Showing;
            }

            private void Showing(object sender, DialogUtils.DialogShowingEventArgs e)
            {
                var form = (ViewDialog)e.Form;
                var box = ((IView)form.Control).ViewModel as GarvanexMessageBoxViewModel;
                // Any message box throws with its header and info, so an unexpected prompt fails
                // the test.
                if (box != null)
                    throw new InvalidOperationException(box.Header + " " + box.Info);
                var dialog = (BaseObjectViewModel)((IView)form.Control).ViewModel;
                // The work waits for Shown, when the form's controls exist; the geo map test
                // searches them for the editor.
                form.Shown += (s, a) =>
                {
                    // Pages are activated in reverse key order, so the first page ends up active;
                    // ToList copies the keys before activation.
                    foreach (var page in dialog.PageViewModelInfos.Keys.Reverse().ToList())
                        dialog.ActiveViewType = page;
                    _fill(dialog, form);
                    dialog.OkCommand.Execute(null);
                };
            }

            public void Dispose()
            {
                DialogUtils.DialogShowing -= Showing;
            }
        }

        [Fact]
        public void LdapGroupIsCreatedFromTheUsersTableWithMembersAndResourcePermissions()
        {
            Start();
            // The table offers the create action with the Vip feature only.
            Globals.CurrentSession.Features.Add(Feature.Vip);
            // The resources the permissions page lists, as the console has read them.
            Stored<Resource>();
            var table = new UsersTableViewModel();
            // Single throws if the create action is missing, for example without the Vip feature
            // added above.
            var create = table.Actions.Single(x => x.Text == ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.UserGroupLdap).NewItemCommandTitle);

            // Captured inside the fill callback and checked after the dialog has been saved.
            UserPermissions verb = 0;
            int resourceId = 0;
            using (new ObjectDialog((dialog, form) =>
            {
                Page<DefaultDetailPageViewModel<UserGroupLdap>>(dialog, PageViewType.Details).Title = "CN=Operators";
                Page<MembersViewModel>(dialog, PageViewType.Members).Select(SystemId.BuiltInAnonymousAccount);
                var permissions = Page<UserResourcesViewModel>(dialog, PageViewType.UserResources);
                permissions.SelectedResource = permissions.Resources.First();
                resourceId = permissions.SelectedResource.Id;
                var item = permissions.PermissionGridItems.First();
                verb = item.Verb;
                // Selects the first grid item for the chosen resource; its verb is what the stored
                // permission must grant.
                item.IsSelected = true;
            }))
            {
                create.Execute(null);
            }

            var group = Stored<UserGroupLdap>().Values.Single(x => x.Title == "CN=Operators");
            // Membership is stored as a Relation, with the group as parent and the member as
            // child.
            Assert.Contains(Stored<Relation>().Values, x => x.ParentId == group.Id && x.ChildId == SystemId.BuiltInAnonymousAccount);
            var permission = Stored<Permission>().Values.Single(x => x.RecipientId == group.Id && x.ResourceId == resourceId);
            // The stored permission is expanded into virtual permissions, one of which must carry
            // the selected verb.
            Assert.Contains(VirtualPermission.GetVirtualPermissions(permission), x => x.Verb == verb);
        }

        private static IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control control)
        {
            // Depth-first and pre-order, returning every descendant but not the control itself.
            return control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        [Fact]
        public void GeoMapIsCreatedWithCenterZoomLockAndAPlacedItem()
        {
            Start();
            // Maps are gated by the licence, read at login.
            LocalServer.SetLicense(LicenseTypes.Enterprise, LicenseFeatures.Maps);
            Globals.StartSession(_session.Connection);

            var center = new Garvanex.Infrastructure.Ui.GeoCoordinate(14.42, 50.08);
            using (new ObjectDialog((dialog, form) =>
            {
                Page<MapDetailViewModel>(dialog, PageViewType.Details).Title = "City";
                var marking = Page<GeoMapMarkingDetailViewModel>(dialog, PageViewType.GeoMapMarking);
                // The map's properties, as the editor's property grid gets them from its controller.
                var editor = All(form).OfType<GarvanexGeoMapEditor>().Single();
                var properties = (GarvanexGeoGeoMapData.GarvanexGeoMapUiProperties)((IUiPropertiesProvider)marking.GeoGeoMapScene).GetUiProperties(editor.MapWfHost.Controller);
                // Zoomed in first: at the whole-world zoom the view cannot move.
                properties.ZoomLevel = 12;
                properties.Center = center;
                // Saved as LockPosition in the map's UI data.
                properties.Locked = true;
                // The factory makes a camera item for this scene; adding it to Items is what
                // places it on the map.
                var camera = Globals.GeoMapDataFactory.CreateMapItem(marking.GeoGeoMapScene, Garvanex.D2D.Maps.MapItemType.Camera);
                marking.GeoGeoMapScene.Items.Add(camera);
                marking.SetTouched();
            }))
            {
                // Opens the new-map dialog, which ObjectDialog fills and accepts.
                Garvanex.Shell.Views.Common.Utils.CreateResource<GeoMap>(new ResourceContext());
            }

            var map = Stored<GeoMap>().Values.Single(x => x.Title == "City");
            GeoMapUiData uiData;
            // The map's UIData is XML; the zoom must match exactly, and the coordinates only to 3
            // decimal places.
            Assert.True(map.UIData.TryDeserializeXml(out uiData));
            Assert.True(uiData.LockPosition);
            Assert.Equal(12, uiData.HomePosition.Zoom);
            Assert.Equal(center.Latitude, uiData.HomePosition.Coordinate.Latitude, 3);
            Assert.Equal(center.Longitude, uiData.HomePosition.Coordinate.Longitude, 3);
            // Exactly one camera item must be stored for the new map's resource id.
            Assert.Single(Stored<MapItem>().Values, x => x.ResourceId == map.Id && x.Type == (int)Garvanex.D2D.Maps.MapItemType.Camera);
        }
    }
}
