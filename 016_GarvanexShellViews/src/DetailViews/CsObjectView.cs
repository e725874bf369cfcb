/*
 * Shows the detail view for an object, with a related-items drop-down button and a table that maps
 * each page view type to a page built on demand. When a view model is bound, the button's Visible
 * is tied to the view model's ShowRelatedItems. Each click asks the view model for user actions,
 * builds a new popup menu bound to them, and unregisters those menu bindings when the menu closes.
 * The _menuControlBindings field is the state that the click and close-up handlers share.
 * GetDefaultViewInfo rebuilds its ViewInfo table on every call and returns the entry for the
 * requested type; an entry's Activator creates a new view and view model only when it is invoked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews.Channel;
using Garvanex.Shell.Views.DetailViews.Device;
using Garvanex.Shell.Views.DetailViews.ExternalService;
using Garvanex.Shell.Views.DetailViews.GeoMap;
using Garvanex.Shell.Views.DetailViews.Map;
using Garvanex.Shell.Views.DetailViews.Server;
using Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;
using Garvanex.Shell.Views.DetailViews.Shared.Permissions;
using Garvanex.Shell.Views.DetailViews.Shared.Relations;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Views;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;

namespace Garvanex.Shell.Views.DetailViews
{
	/// <summary>
	/// Base view for representing a GarvanexObject
	/// </summary>
	public class CsObjectView : BaseObjectView
	{
		/// <summary>
		/// Bindings object that owns the related-items menu that is open now or was shown last. It
		/// is null until the first click whose view model returns a non-null action list. Each such
		/// click unregisters the previous object from the view's ControlBindings, then creates and
		/// registers a new one. menu_CloseUp unregisters it when the menu closes but does not clear
		/// the field. Because of that, the next click runs its unregister step on the same object
		/// again before replacing it.
		/// </summary>
		private ControlBindings _menuControlBindings;

		/// <summary>
		/// Constructor
		/// </summary>
		public CsObjectView()
		{
			// Creates _leftFlow inside the base LeftCommandPanel, places _relatedDropDown in it
			// and wires the button's Click to _relatedDropDown_Click.
			// GarvanexObjectView_ViewModelBinding later reads _relatedDropDown, so that field must
			// be set before any view model is bound.
			InitializeComponent();

			// The handler adds the Visible binding to the view's ControlBindings each time
			// ViewModelBinding is raised. This constructor is the only place the subscription is
			// made, so it happens once per view instance.
			ViewModelBinding += GarvanexObjectView_ViewModelBinding;
			// The handler subscribed here has an empty body. Unbinding therefore takes no extra
			// step in this class, and _menuControlBindings keeps whatever value it had.
			ViewModelUnbinding += CsObjectView_ViewModelUnbinding;
		}

		/// <summary>
		/// Builds a popup menu with one item per action, in list order. Each item is tied to its
		/// action through controlBindings: the item gets a command binding, and its Caption and
		/// Image follow the action's Text and Image. Returns null for an empty list, so the caller
		/// must check the result before showing it. Every binding made here goes into the
		/// controlBindings passed in, and the caller later unregisters that object as a whole.
		/// </summary>
		private DXPopupMenu CreatePopupMenu(IList<UserAction> actions, ControlBindings controlBindings)
		{
			// An empty list gives no menu at all rather than an empty popup. For example, zero
			// actions returns null, and the click handler stops before showing anything. Any() on
			// a null list would throw, which is why the click handler checks for null before
			// calling this.
			if (!actions.Any())
				return null;

			// MenuViewType.Menu selects the ordinary drop-down menu layout for the popup rather
			// than a toolbar-style layout.
			var menu = new DXPopupMenu { MenuViewType = MenuViewType.Menu };
			// The menu itself is passed to controlBindings.Register before any item bindings are
			// added. This groups the menu and its items under the same bindings object.
			controlBindings.Register(menu);

			// Items are added in the order the view model returned the actions. For example, a
			// list of three actions gives three items, top to bottom, in that order.
			foreach (UserAction action in actions)
			{
				// A new item is created for each action on every build. Nothing is reused from an
				// earlier menu, because each click builds its own menu.
				var item = new DXMenuItem();
				// Choosing the item is tied to the action through a command binding. No Click
				// handler is attached to the item directly in this method.
				controlBindings.AddCommandBinding(item, action);
				// Caption is bound to the action's Text by property-change notification. While
				// controlBindings stays registered, a later change to the action's Text can reach
				// the item's caption without the menu being rebuilt.
				controlBindings.AddNotifyPropertyChangedBinding(item, x => x.Caption, action, x => x.Text);
				// The same property-change pattern applies to the icon: the item's Image follows
				// the action's Image.
				controlBindings.AddNotifyPropertyChangedBinding(item, x => x.Image, action, x => x.Image);

				// The item is added only once its command, caption and image bindings all exist.
				menu.Items.Add(item);
			}

			// The result is non-null here because at least one action was present. Every item in
			// it is bound through the controlBindings passed in.
			return menu;
		}

		/// <summary>
		/// Handler for ViewModelUnbinding. Its body is empty, so unbinding does not touch
		/// _menuControlBindings or a menu that is currently open.
		/// </summary>
		private void CsObjectView_ViewModelUnbinding(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Runs each time a view model is bound. This is where the drop-down's visibility becomes
		/// tied to the view model; before the first bind, the button keeps the visibility the
		/// designer gave it.
		/// </summary>
		private void GarvanexObjectView_ViewModelBinding(object sender, EventArgs e)
		{
			// A hard cast. If the bound view model does not implement ICSObjectViewModel, this
			// throws InvalidCastException, so any view model given to this view must implement
			// that interface.
			ICSObjectViewModel vm = (ICSObjectViewModel)ViewModel;

			// Adds a binding from vm.ShowRelatedItems to _relatedDropDown.Visible on the view's
			// own ControlBindings. When ShowRelatedItems is false the whole button is hidden, and
			// with it the only path to _relatedDropDown_Click.
			ControlBindings.AddBinding(_relatedDropDown, x => x.Visible, vm, x => x.ShowRelatedItems);
		}

		/// <summary>
		/// Builds and shows the related-items menu when the button is clicked. The action list is
		/// fetched on each click, not at bind time, so the menu reflects the view model's state at
		/// that moment. The steps run in a fixed order: unregister the old menu bindings, create
		/// and register new ones, build the menu against them, subscribe to CloseUp, and only then
		/// show it. Showing before the subscription would mean menu_CloseUp never runs for that
		/// menu.
		/// </summary>
		private void _relatedDropDown_Click(object sender, EventArgs e)
		{
			// Clicks that arrive while no view model is bound are ignored, because the cast and
			// the GetRelatedItemsActions call below need one.
			if (!IsBound)
				return;

			// The same cast as at bind time. The IsBound check above is what guards access to
			// ViewModel here.
			ICSObjectViewModel vm = (ICSObjectViewModel)ViewModel;
			// The actions are requested again on every click, so actions added or removed between
			// clicks appear in the next menu.
			IList<UserAction> actions = vm.GetRelatedItemsActions();
			// A null list means there is nothing to show. Returning here leaves the previous menu
			// bindings exactly as they were. An empty but non-null list is not caught here; it
			// falls through to CreatePopupMenu, which returns null.
			if (actions == null)
				return;

			// Unregisters the previous menu's bindings before the field is replaced, so at most
			// one menu bindings object is registered with the view after each click. On the first
			// click the field is null and this step is skipped.
			if (_menuControlBindings != null)
				ControlBindings.Unregister(_menuControlBindings);

			// The new bindings object is created for _relatedDropDown, the button the menu is
			// shown from.
			_menuControlBindings = new ControlBindings(_relatedDropDown);
			// Registers the new object with the view's ControlBindings. It stays registered until
			// menu_CloseUp or the next click unregisters it.
			ControlBindings.Register(_menuControlBindings);

			// The menu and all of its item bindings are added to _menuControlBindings, the same
			// object that menu_CloseUp later unregisters.
			DXPopupMenu menu = CreatePopupMenu(actions, _menuControlBindings);
			// Reached when the action list was empty. No CloseUp handler has been attached yet, so
			// the bindings object registered just above stays registered, without a menu, until
			// the next click unregisters it.
			if (menu == null)
				return;

			// Subscribed before Show so the handler is in place whenever the menu closes.
			// menu_CloseUp removes this subscription itself.
			menu.CloseUp += menu_CloseUp;

			// UserLookAndFeel.Default is the shared default look-and-feel, so the popup is drawn
			// with the same skin as other controls that use that default.
			UserLookAndFeel lookAndFeel = UserLookAndFeel.Default;
			// The point is in _relatedDropDown's coordinates. x = 0 lines up the menu's left edge
			// with the button's left edge, and y = Height + 1 places the menu one pixel below the
			// button's bottom edge. With the designer height of 30, the menu opens at (0, 31)
			// relative to the button.
			menu.Show(new SkinMenuManager(lookAndFeel), _relatedDropDown, new Point(0, _relatedDropDown.Height + 1));
		}

		/// <summary>
		/// Runs when a menu shown by _relatedDropDown_Click closes. It detaches from that menu and
		/// then unregisters _menuControlBindings from the view's ControlBindings.
		/// </summary>
		private void menu_CloseUp(object sender, EventArgs e)
		{
			// The sender is the menu that _relatedDropDown_Click showed; that menu's CloseUp is
			// the only event this handler is attached to.
			DXPopupMenu menu = (DXPopupMenu)sender;
			// Unsubscribing stops the closed menu's CloseUp event from referencing this view and
			// from running this handler again.
			menu.CloseUp -= menu_CloseUp;

			// Unregisters the bindings of the menu that just closed. The null check covers the
			// case where the field is still unset, which the shown click path does not produce
			// once a menu exists.
			if (_menuControlBindings != null)
				ControlBindings.Unregister(_menuControlBindings);
		}

		/// <summary>
		/// Gets the default view information of the specified page view type.
		/// </summary>
		/// <param name="viewType"></param>
		/// <returns>The default view info, or null if the page has no default page view info available.</returns>
		protected override ViewInfo GetDefaultViewInfo(PageViewType viewType)
		{
			// The cast runs on every call, even for page types whose activator never uses vm; only
			// the Members and Membership activators read it. If ViewModel is not an
			// ICSObjectViewModel, the cast throws here. If ViewModel is null, vm is null, and
			// those two activators throw NullReferenceException only when they are invoked.
			ICSObjectViewModel vm = (ICSObjectViewModel)ViewModel;

			// The table is rebuilt on every call. Building it only creates ViewInfo objects and
			// lambdas: no view or view model exists until a caller invokes an Activator, and each
			// invocation creates a new pair. Details maps to null, which is the documented null
			// return for a page with no default view info. A viewType that is not listed here
			// makes the indexer at the end throw KeyNotFoundException instead of returning null.
			Dictionary<PageViewType, ViewInfo> defaultViewInfos = new Dictionary<PageViewType, ViewInfo>
			                                                      {
				                                                      {PageViewType.Details, null},

				                                                      {
					                                                      PageViewType.UserResources, new ViewInfo
						                                                                                  {
							                                                                                  Activator = () =>
							                                                                                              {
								                                                                                              // UserResources page: a PermissionsView inside a
								                                                                                              // ViewWrapper, driven by a new
								                                                                                              // UserResourcesViewModel. The wrapper Caption and
								                                                                                              // the ViewInfo Text use the same Resources string,
								                                                                                              // and the image is the ObjectAccess icon.
								                                                                                              return new ViewWrapper
									                                                                                                     {
										                                                                                                     View =
											                                                                                                     new
											                                                                                                     PermissionsView
											                                                                                                     {
												                                                                                                     // Each activation gets its own view model instance.
												                                                                                                     // The left heading names the selected resources and
												                                                                                                     // the right heading the available ones.
												                                                                                                     ViewModel =
													                                                                                                     new
													                                                                                                     UserResourcesViewModel(),
												                                                                                                     LeftHeadingText =
													                                                                                                     Resources.
													                                                                                                     GarvanexObjectView_GetDefaultViewInfo_SelectedResources,
												                                                                                                     RightHeadingText =
													                                                                                                     Resources.
													                                                                                                     GarvanexObjectView_GetDefaultViewInfo_AvailableResources
											                                                                                                     },
										                                                                                                     Caption =
											                                                                                                     Resources.
											                                                                                                     GarvanexObjectView_GetDefaultViewInfo_Resources
									                                                                                                     };
							                                                                                              },
							                                                                                  Image =
								                                                                                  ImageHelper.GetImage16(ImageType.
								                                                                                                         ObjectAccess),
							                                                                                  Text =
								                                                                                  Resources.
								                                                                                  GarvanexObjectView_GetDefaultViewInfo_Resources
						                                                                                  }
				                                                      },

				                                                      {
					                                                      PageViewType.ResourceUsers, new ViewInfo
						                                                                                  {
							                                                                                  Activator = () =>
							                                                                                              {
								                                                                                              // ResourceUsers page: the same PermissionsView class
								                                                                                              // as UserResources, but with ResourcesUsersViewModel
								                                                                                              // and headings about users, so only the model and
								                                                                                              // the texts differ between the two pages. Caption
								                                                                                              // and Text both use the Permissions string, and the
								                                                                                              // image is ResourceAccess.
								                                                                                              return new ViewWrapper
									                                                                                                     {
										                                                                                                     View =
											                                                                                                     new
											                                                                                                     PermissionsView
											                                                                                                     {
												                                                                                                     // A new ResourcesUsersViewModel per activation. The
												                                                                                                     // left heading names the selected users and the
												                                                                                                     // right heading the available users, mirroring the
												                                                                                                     // resource layout above.
												                                                                                                     ViewModel =
													                                                                                                     new
													                                                                                                     ResourcesUsersViewModel(),
												                                                                                                     LeftHeadingText =
													                                                                                                     Resources.
													                                                                                                     GarvanexObjectView_GetDefaultViewInfo_SelectedUsers,
												                                                                                                     RightHeadingText =
													                                                                                                     Resources.
													                                                                                                     GarvanexObjectView_GetDefaultViewInfo_AvailableUsers
											                                                                                                     },
										                                                                                                     Caption =
											                                                                                                     Resources.
											                                                                                                     GarvanexObjectView_GetDefaultViewInfo_Permissions
									                                                                                                     };
							                                                                                              },
							                                                                                  Image =
								                                                                                  ImageHelper.GetImage16(ImageType.
								                                                                                                         ResourceAccess),
							                                                                                  Text =
								                                                                                  Resources.
								                                                                                  GarvanexObjectView_GetDefaultViewInfo_Permissions
						                                                                                  }
				                                                      },

				                                                      {
					                                                      PageViewType.Members, new ViewInfo
						                                                                            {
							                                                                            Activator = () =>
							                                                                                        {
								                                                                                        // Members page: a ResourceSelectorView rather than a
								                                                                                        // PermissionsView, wrapped and captioned with the
								                                                                                        // Members string, with headings for selected and
								                                                                                        // available members and the GroupMembers icon.
								                                                                                        return new ViewWrapper
									                                                                                               {
										                                                                                               View =
											                                                                                               new
											                                                                                               ResourceSelectorView
											                                                                                               {
												                                                                                               // The lambda captures vm itself, so vm.CsObjectType
												                                                                                               // is read when the activator runs, not when the
												                                                                                               // table is built. MembersViewModel receives the
												                                                                                               // object type in effect at activation time.
												                                                                                               ViewModel =
													                                                                                               new
													                                                                                               MembersViewModel
													                                                                                               (
													                                                                                                   vm.CsObjectType),
												                                                                                               LeftHeadingText =
													                                                                                               Resources.
													                                                                                               GarvanexObjectView_GetDefaultViewInfo_SelectedMembers,
												                                                                                               RightHeadingText =
													                                                                                               Resources.
													                                                                                               GarvanexObjectView_GetDefaultViewInfo_AvailableMembers
											                                                                                               },
										                                                                                               Caption =
											                                                                                               Resources.
											                                                                                               GarvanexObjectView_GetDefaultViewInfo_Members
									                                                                                               };
							                                                                                        },
							                                                                            Image =
								                                                                            ImageHelper.GetImage16(ImageType.
								                                                                                                   GroupMembers),
							                                                                            Text =
								                                                                            Resources.
								                                                                            GarvanexObjectView_GetDefaultViewInfo_Members
						                                                                            }
				                                                      },
				                                                      {
					                                                      PageViewType.Membership, new ViewInfo
						                                                                               {
							                                                                               Activator = () =>
							                                                                                           {
								                                                                                           // Membership page: the same ResourceSelectorView
								                                                                                           // class as Members, but with group headings, the
								                                                                                           // RoleMembers image and the Membership caption and
								                                                                                           // Text.
								                                                                                           return new ViewWrapper
									                                                                                                  {
										                                                                                                  View =
											                                                                                                  new
											                                                                                                  ResourceSelectorView
											                                                                                                  {
												                                                                                                  // MembershipViewModel also gets vm.CsObjectType,
												                                                                                                  // read through the captured vm when the activator
												                                                                                                  // runs.
												                                                                                                  ViewModel =
													                                                                                                  new
													                                                                                                  MembershipViewModel
													                                                                                                  (
													                                                                                                      vm.CsObjectType),
												                                                                                                  LeftHeadingText =
													                                                                                                  Resources.
													                                                                                                  GarvanexObjectView_GetDefaultViewInfo_SelectedGroups,
												                                                                                                  RightHeadingText =
													                                                                                                  Resources.
													                                                                                                  GarvanexObjectView_GetDefaultViewInfo_AvailableGroups
											                                                                                                  },
										                                                                                                  Caption =
											                                                                                                  Resources.
											                                                                                                  GarvanexObjectView_GetDefaultViewInfo_Membership
									                                                                                                  };
							                                                                                           },
							                                                                               Image =
								                                                                               ImageHelper.GetImage16(ImageType.
								                                                                                                      RoleMembers),
							                                                                               Text =
								                                                                               Resources.
								                                                                               GarvanexObjectView_GetDefaultViewInfo_Membership
						                                                                               }
				                                                      },

				                                                      {
					                                                      PageViewType.AdministrationProfile, new ViewInfo
						                                                                                          {
							                                                                                          Text =
								                                                                                          Resources.
								                                                                                          GarvanexObjectView_GetDefaultViewInfo_AdministrationProfile,
							                                                                                          Image =
								                                                                                          ImageHelper.GetImage16(ImageType.
								                                                                                                                 ResourceAdministrationProfile),
							                                                                                          Activator =
								                                                                                          () =>
								                                                                                          {
									                                                                                          // AdministrationProfile is built differently from
									                                                                                          // most entries. The activator returns the page view
									                                                                                          // itself rather than a ViewWrapper, and the page's
									                                                                                          // own Header carries the label that a wrapper
									                                                                                          // Caption carries elsewhere.
									                                                                                          AdministrationProfilePageView
										                                                                                          administrationProfilePageView =
											                                                                                          new
											                                                                                          AdministrationProfilePageView();
									                                                                                          // The header shows the same Resources string used
									                                                                                          // for this entry's Text.
									                                                                                          administrationProfilePageView
										                                                                                          .Header.Text =
										                                                                                          Resources
										                                                                                          .
										                                                                                          GarvanexObjectView_GetDefaultViewInfo_AdministrationProfile;
									                                                                                          // The view model is assigned after the header text.
									                                                                                          // Both are set on a newly created view before it is
									                                                                                          // returned.
									                                                                                          administrationProfilePageView
										                                                                                          .ViewModel =
										                                                                                          new
										                                                                                          AdministrationProfilePageViewModel();
									                                                                                          // Returned without a wrapper. Depending on the
									                                                                                          // entry, an activator's caller gets either a
									                                                                                          // ViewWrapper or a bare view.
									                                                                                          return
										                                                                                          administrationProfilePageView;
								                                                                                          }
						                                                                                          }
				                                                      },

				                                                      {
					                                                      PageViewType.ServerConnection, new ViewInfo
						                                                                                     {
							                                                                                     Activator = () =>
							                                                                                                 {
								                                                                                                 // ServerConnection page: a ServerConnectionView in a
								                                                                                                 // wrapper captioned with the Connections string,
								                                                                                                 // using the ServerConnctions image member as it is
								                                                                                                 // named in ImageType.
								                                                                                                 return new ViewWrapper
									                                                                                                        {
										                                                                                                        View =
											                                                                                                        new
											                                                                                                        ServerConnectionView
											                                                                                                        {
												                                                                                                        // Parameterless view model; unlike Members and
												                                                                                                        // Membership, this activator does not use vm.
												                                                                                                        ViewModel =
													                                                                                                        new
													                                                                                                        ServerConnectionViewModel
													                                                                                                        (
													                                                                                                        )
											                                                                                                        },
										                                                                                                        Caption =
											                                                                                                        Resources.
											                                                                                                        GarvanexObjectView_GetDefaultViewInfo_Connections
									                                                                                                        };
							                                                                                                 },
							                                                                                     Image =
								                                                                                     ImageHelper.GetImage16(ImageType.
								                                                                                                            ServerConnctions),
							                                                                                     Text =
								                                                                                     Resources.
								                                                                                     GarvanexObjectView_GetDefaultViewInfo_Connections
						                                                                                     }
				                                                      },
				                                                      {
					                                                      PageViewType.Failover, new ViewInfo
						                                                                             {
							                                                                             Activator = () =>
							                                                                                         {
								                                                                                         // Failover page: a FailoverView wrapped and
								                                                                                         // captioned with the Failover string; the ViewInfo
								                                                                                         // Text and the Failovers image come from the same
								                                                                                         // resource set.
								                                                                                         return new ViewWrapper
									                                                                                                {
										                                                                                                View =
											                                                                                                new
											                                                                                                FailoverView
											                                                                                                {
												                                                                                                // A new FailoverViewModel on each activation,
												                                                                                                // created without arguments.
												                                                                                                ViewModel
													                                                                                                =
													                                                                                                new
													                                                                                                FailoverViewModel
													                                                                                                ()
											                                                                                                },
										                                                                                                Caption =
											                                                                                                Resources.
											                                                                                                GarvanexObjectView_GetDefaultViewInfo_Failover
									                                                                                                };
							                                                                                         },
							                                                                             Image =
								                                                                             ImageHelper.GetImage16(ImageType.
								                                                                                                    Failovers),
							                                                                             Text =
								                                                                             Resources.
								                                                                             GarvanexObjectView_GetDefaultViewInfo_Failover
						                                                                             }
				                                                      },
				                                                      {
					                                                      PageViewType.Watchdog, new ViewInfo
						                                                                             {
							                                                                             Text =
								                                                                             Resources.
								                                                                             GarvanexObjectView_GetDefaultViewInfo_Watchdog,
							                                                                             Image =
								                                                                             ImageHelper.GetImage16(ImageType.
								                                                                                                    Watchdog),
							                                                                             Activator =
								                                                                             () =>
								                                                                             {
									                                                                             // Watchdog page: a WatchdogView in a wrapper whose
									                                                                             // Caption matches the entry's Text. Its Text and
									                                                                             // Image are listed before the Activator here, which
									                                                                             // has no effect on the result.
									                                                                             return new ViewWrapper
										                                                                                    {
											                                                                                    View =
												                                                                                    new
												                                                                                    WatchdogView
												                                                                                    {
													                                                                                    // A new WatchdogViewModel per activation, built
													                                                                                    // without arguments.
													                                                                                    ViewModel =
														                                                                                    new
														                                                                                    WatchdogViewModel()
												                                                                                    },
											                                                                                    Caption =
												                                                                                    Resources.
												                                                                                    GarvanexObjectView_GetDefaultViewInfo_Watchdog
										                                                                                    };
								                                                                             }
						                                                                             }
				                                                      },
				                                                      {
					                                                      PageViewType.Storage, new ViewInfo
						                                                                            {
							                                                                            Text =
								                                                                            Resources.
								                                                                            GarvanexObjectView_GetDefaultViewInfo_Storage,
							                                                                            Image =
								                                                                            ImageHelper.GetImage16(ImageType.
								                                                                                                   Storage),
							                                                                            Activator =
								                                                                            () =>
								                                                                            {
									                                                                            // Storage page: a StorageView wrapped with the
									                                                                            // Storage caption and shown with the Storage image.
									                                                                            return new ViewWrapper
										                                                                                   {
											                                                                                   View =
												                                                                                   new
												                                                                                   StorageView
												                                                                                   {
													                                                                                   // StorageViewModel is created with no arguments and
													                                                                                   // is given no Title. That differs from the audio,
													                                                                                   // data source and dewarp entries, whose view models
													                                                                                   // carry their own title.
													                                                                                   ViewModel =
														                                                                                   new
														                                                                                   StorageViewModel()
												                                                                                   },
											                                                                                   Caption =
												                                                                                   Resources.
												                                                                                   GarvanexObjectView_GetDefaultViewInfo_Storage
										                                                                                   };
								                                                                            }
						                                                                            }
				                                                      },

				                                                      {
					                                                      PageViewType.SecurityPolicy, new ViewInfo
						                                                                               {
							                                                                               Text =
								                                                                               Resources.
								                                                                               GarvanexObjectView_GetDefaultViewInfo_SecurityPolicy,
							                                                                               Image =
								                                                                               ImageHelper.GetImage16(ImageType.
								                                                                                                      SecurityPolicy),
							                                                                               Activator =
								                                                                               () =>
								                                                                               {
									                                                                               // SecurityPolicy page: a SecurityPolicyView in a
									                                                                               // wrapper; the Caption and Text share the
									                                                                               // SecurityPolicy string.
									                                                                               return new ViewWrapper
										                                                                                      {
											                                                                                      View =
												                                                                                      new
												                                                                                      SecurityPolicyView
												                                                                                      {
													                                                                                      // A new SecurityPolicyViewModel per activation, with
													                                                                                      // no constructor arguments.
													                                                                                      ViewModel =
														                                                                                      new
														                                                                                      SecurityPolicyViewModel()
												                                                                                      },
											                                                                                      Caption =
												                                                                                      Resources.
												                                                                                      GarvanexObjectView_GetDefaultViewInfo_SecurityPolicy
										                                                                                      };
								                                                                               }
						                                                                               }
				                                                      },

				                                                      {
					                                                      PageViewType.AuditPolicy, new ViewInfo
						                                                                                {
							                                                                                Text =
								                                                                                Resources.
								                                                                                GarvanexObjectView_GetDefaultViewInfo_AuditPolicy,
							                                                                                Image =
								                                                                                ImageHelper.GetImage16(ImageType.
								                                                                                                       AuditPolicy),
							                                                                                Activator =
								                                                                                () =>
								                                                                                {
									                                                                                // AuditPolicy page: an AuditPolicyView wrapped with
									                                                                                // the AuditPolicy caption and shown with the
									                                                                                // AuditPolicy image.
									                                                                                return new ViewWrapper
										                                                                                       {
											                                                                                       View =
												                                                                                       new
												                                                                                       AuditPolicyView
												                                                                                       {
													                                                                                       // A new AuditPolicyViewModel for each activation.
													                                                                                       ViewModel
														                                                                                       =
														                                                                                       new
														                                                                                       AuditPolicyViewModel()
												                                                                                       },
											                                                                                       Caption =
												                                                                                       Resources.
												                                                                                       GarvanexObjectView_GetDefaultViewInfo_AuditPolicy
										                                                                                       };
								                                                                                }
						                                                                                }
				                                                      },

				                                                      {
					                                                      PageViewType.DeviceNetwork, new ViewInfo
						                                                                                  {
							                                                                                  Text =
								                                                                                  Resources.
								                                                                                  GarvanexObjectView_GetDefaultViewInfo_Network,
							                                                                                  Image =
								                                                                                  ImageHelper.GetImage16(ImageType.
								                                                                                                         DeviceIP),
							                                                                                  Activator =
								                                                                                  () =>
								                                                                                  {
									                                                                                  // DeviceNetwork page: a NetworkPageDetailView in a
									                                                                                  // wrapper captioned with the Network string; the
									                                                                                  // entry's image is the DeviceIP icon.
									                                                                                  return new ViewWrapper
										                                                                                         {
											                                                                                         View =
												                                                                                         new
												                                                                                         NetworkPageDetailView
												                                                                                         {
													                                                                                         // NetworkPageDetailViewModel is created without
													                                                                                         // arguments each time the page is activated.
													                                                                                         ViewModel
														                                                                                         =
														                                                                                         new
														                                                                                         NetworkPageDetailViewModel
														                                                                                         ()
												                                                                                         },
											                                                                                         Caption =
												                                                                                         Resources.
												                                                                                         GarvanexObjectView_GetDefaultViewInfo_Network
										                                                                                         };
								                                                                                  }
						                                                                                  }
				                                                      },

				                                                      {
					                                                      PageViewType.DeviceChannels, new ViewInfo
						                                                                                   {
							                                                                                   Text =
								                                                                                   Resources.
								                                                                                   GarvanexObjectView_GetDefaultViewInfo_Channels,
							                                                                                   Image =
								                                                                                   ImageHelper.GetImage16(ImageType.
								                                                                                                          Channel),
							                                                                                   Activator =
								                                                                                   () =>
								                                                                                   {
									                                                                                   // DeviceChannels page: a DeviceChannelsPageView
									                                                                                   // wrapped and captioned with the Channels string,
									                                                                                   // using the Channel image.
									                                                                                   return new ViewWrapper
										                                                                                          {
											                                                                                          View =
												                                                                                          new
												                                                                                          DeviceChannelsPageView
												                                                                                          {
													                                                                                          // A new DeviceChannelsPageViewModel per activation.
													                                                                                          ViewModel
														                                                                                          =
														                                                                                          new
														                                                                                          DeviceChannelsPageViewModel
														                                                                                          ()
												                                                                                          },
											                                                                                          Caption =
												                                                                                          Resources.
												                                                                                          GarvanexObjectView_GetDefaultViewInfo_Channels
										                                                                                          };
								                                                                                   }
						                                                                                   }
				                                                      },

				                                                      {
					                                                      PageViewType.MotionDetector, new ViewInfo
						                                                                                   {
							                                                                                   Text =
								                                                                                   Resources.
								                                                                                   GarvanexObjectView_GetDefaultViewInfo_Motion_detector,
							                                                                                   Image =
								                                                                                   ImageHelper.GetImage16(ImageType.
								                                                                                                          ChannelBehaviour),
							                                                                                   Activator =
								                                                                                   () =>
								                                                                                   {
									                                                                                   // MotionDetector page: a MotionDetectorDetailView in
									                                                                                   // a wrapper. Its Text and Caption use the motion
									                                                                                   // detector string, and its image is
									                                                                                   // ChannelBehaviour.
									                                                                                   return new ViewWrapper
										                                                                                          {
											                                                                                          View =
												                                                                                          new
												                                                                                          MotionDetectorDetailView
												                                                                                          {
													                                                                                          // A new MotionDetectorDetailViewModel for each
													                                                                                          // activation, with no arguments.
													                                                                                          ViewModel
														                                                                                          =
														                                                                                          new
														                                                                                          MotionDetectorDetailViewModel
														                                                                                          ()
												                                                                                          },
											                                                                                          Caption =
												                                                                                          Resources.
												                                                                                          GarvanexObjectView_GetDefaultViewInfo_Motion_detector
										                                                                                          };
								                                                                                   }
						                                                                                   }
				                                                      },

				                                                      {
					                                                      PageViewType.ChannelAudio, new ViewInfo
						                                                                                 {
							                                                                                 Text =
								                                                                                 Resources.
								                                                                                 GarvanexObjectView_GetDefaultViewInfo_Channel_audio_configuration,
							                                                                                 Image =
								                                                                                 ImageHelper.GetImage16(ImageType.
								                                                                                                        ChannelAudio),
							                                                                                 Activator =
								                                                                                 () =>
								                                                                                 {
									                                                                                 // ChannelAudio returns an AudioConfigurationView
									                                                                                 // directly, with no ViewWrapper. The label that
									                                                                                 // other entries put in a wrapper Caption is set here
									                                                                                 // as the view model's Title.
									                                                                                 return new
										                                                                                        AudioConfigurationView
										                                                                                        {
											                                                                                        // The view model is built with an object
											                                                                                        // initializer, so Title is set before the view model
											                                                                                        // is assigned to the view.
											                                                                                        ViewModel =
												                                                                                        new
												                                                                                        AudioConfigurationViewModel
												                                                                                        {
													                                                                                        // Title uses the same string as the entry's Text, so
													                                                                                        // the ViewInfo label and the view model title match.
													                                                                                        Title =
														                                                                                        Resources
														                                                                                        .
														                                                                                        GarvanexObjectView_GetDefaultViewInfo_Channel_audio_configuration
												                                                                                        }
										                                                                                        };
								                                                                                 }
						                                                                                 }
				                                                      },

				                                                      {
					                                                      PageViewType.DataSourceConfiguration, new ViewInfo
						                                                                                            {
							                                                                                            Text =
								                                                                                            Resources.
								                                                                                            GarvanexObjectView_GetDefaultViewInfo_DataSource_configuration,
							                                                                                            Image =
								                                                                                            ImageHelper.GetImage16(ImageType.
								                                                                                                                   ChannelDataSource),
							                                                                                            Activator =
								                                                                                            () =>
								                                                                                            {
									                                                                                            // DataSourceConfiguration follows the same unwrapped
									                                                                                            // pattern as ChannelAudio: the view is returned
									                                                                                            // directly and the title goes on the view model. The
									                                                                                            // ChannelDataSource image is used.
									                                                                                            return
										                                                                                            new
										                                                                                            DataSourceConfigurationView
										                                                                                            {
											                                                                                            // A new DataSourceConfigurationViewModel per
											                                                                                            // activation, initialised with its Title before it
											                                                                                            // is assigned to the view.
											                                                                                            ViewModel
												                                                                                            =
												                                                                                            new
												                                                                                            DataSourceConfigurationViewModel
												                                                                                            {
													                                                                                            // The same resource string as this entry's Text.
													                                                                                            Title
														                                                                                            =
														                                                                                            Resources
														                                                                                            .
														                                                                                            GarvanexObjectView_GetDefaultViewInfo_DataSource_configuration
												                                                                                            }
										                                                                                            };
								                                                                                            }
						                                                                                            }
				                                                      },

				                                                      {
					                                                      PageViewType.DewarpConfiguration, new ViewInfo
						                                                                                        {
							                                                                                        Text =
								                                                                                        Resources.
								                                                                                        GarvanexObjectView_GetDefaultViewInfo_Dewarp_configuration,
							                                                                                        Image =
								                                                                                        ImageHelper.GetImage16(ImageType.
								                                                                                                               ChannelDewarp),
							                                                                                        Activator =
								                                                                                        () =>
								                                                                                        {
									                                                                                        // DewarpConfiguration is the third unwrapped entry.
									                                                                                        // It returns a DewarpConfigurationView whose view
									                                                                                        // model carries the title, and it uses the
									                                                                                        // ChannelDewarp image.
									                                                                                        return new
										                                                                                        DewarpConfigurationView
										                                                                                        {
											                                                                                        // The view model is built and given its Title inside
											                                                                                        // the view's initializer, so the view receives a
											                                                                                        // model that already has its title set.
											                                                                                        ViewModel =
												                                                                                        new
												                                                                                        DewarpConfigurationViewModel
												                                                                                        {
													                                                                                        // The title matches the entry's Text string.
													                                                                                        Title =
														                                                                                        Resources
														                                                                                        .
														                                                                                        GarvanexObjectView_GetDefaultViewInfo_Dewarp_configuration
												                                                                                        }
										                                                                                        };
								                                                                                        }
						                                                                                        }
				                                                      },

				                                                      {
					                                                      PageViewType.ChannelConfiguration, new ViewInfo
						                                                                                         {
							                                                                                         Text =
								                                                                                         Resources.
								                                                                                         GarvanexObjectView_GetDefaultViewInfo_Channel_configuration,
							                                                                                         Image =
								                                                                                         ImageHelper.GetImage16(ImageType.
								                                                                                                                ChannelManagerMinimized),
							                                                                                         Activator =
								                                                                                         () =>
								                                                                                         {
									                                                                                         // ChannelConfiguration page: a
									                                                                                         // ChannelConfigurationView in a wrapper captioned
									                                                                                         // with the channel configuration string, using the
									                                                                                         // ChannelManagerMinimized image.
									                                                                                         return new ViewWrapper
										                                                                                                {
											                                                                                                View =
												                                                                                                new
												                                                                                                ChannelConfigurationView
												                                                                                                {
													                                                                                                // A new ChannelConfigurationViewModel per
													                                                                                                // activation, with no arguments.
													                                                                                                ViewModel
														                                                                                                =
														                                                                                                new
														                                                                                                ChannelConfigurationViewModel
														                                                                                                ()
												                                                                                                },
											                                                                                                Caption =
												                                                                                                Resources.
												                                                                                                GarvanexObjectView_GetDefaultViewInfo_Channel_configuration
										                                                                                                };
								                                                                                         }
						                                                                                         }
				                                                      },

				                                                      {
					                                                      PageViewType.MapMarking, new ViewInfo
						                                                                               {
							                                                                               Text =
								                                                                               Resources.
								                                                                               GarvanexObjectView_GetDefaultViewInfo_Marking,
							                                                                               Image =
								                                                                               ImageHelper.GetImage16(ImageType.
								                                                                                                      MarkMapMinimized),
							                                                                               Activator =
								                                                                               () =>
								                                                                               {
									                                                                               // MapMarking page: a MapMarkingDetailView in a
									                                                                               // wrapper. It shares the Marking text and
									                                                                               // MarkMapMinimized image with GeoMapMarking below,
									                                                                               // so the two entries differ only in their key and in
									                                                                               // the view and view model they build.
									                                                                               return new ViewWrapper
										                                                                                      {
											                                                                                      View =
												                                                                                      new
												                                                                                      MapMarkingDetailView
												                                                                                      {
													                                                                                      // A new MapMarkingDetailViewModel per activation.
													                                                                                      ViewModel =
														                                                                                      new
														                                                                                      MapMarkingDetailViewModel
														                                                                                      ()
												                                                                                      },
											                                                                                      Caption =
												                                                                                      Resources.
												                                                                                      GarvanexObjectView_GetDefaultViewInfo_Marking
										                                                                                      };
								                                                                               }
						                                                                               }
				                                                      },

				                                                      {
					                                                      PageViewType.GeoMapMarking, new ViewInfo
						                                                                                  {
							                                                                                  Text =
								                                                                                  Resources.
								                                                                                  GarvanexObjectView_GetDefaultViewInfo_Marking,
							                                                                                  Image =
								                                                                                  ImageHelper.GetImage16(ImageType.
								                                                                                                         MarkMapMinimized),
							                                                                                  Activator =
								                                                                                  () =>
								                                                                                  {
									                                                                                  // GeoMapMarking page: the same Text, Caption and
									                                                                                  // image as MapMarking, but it builds a
									                                                                                  // GeoMapMarkingDetailView.
									                                                                                  return new ViewWrapper
										                                                                                         {
											                                                                                         View =
												                                                                                         new
												                                                                                         GeoMapMarkingDetailView
												                                                                                         {
													                                                                                         // A new GeoMapMarkingDetailViewModel per activation,
													                                                                                         // created without arguments.
													                                                                                         ViewModel
														                                                                                         =
														                                                                                         new
														                                                                                         GeoMapMarkingDetailViewModel
														                                                                                         ()
												                                                                                         },
											                                                                                         Caption =
												                                                                                         Resources.
												                                                                                         GarvanexObjectView_GetDefaultViewInfo_Marking
										                                                                                         };
								                                                                                  }
						                                                                                  }
				                                                      },

				                                                      {
					                                                      PageViewType.ExternalServiceEventsAndActions, new ViewInfo
						                                                                                                    {
							                                                                                                    Text =
								                                                                                                    Resources
								                                                                                                    .
								                                                                                                    GarvanexObjectView_GetDefaultViewInfo_ExternalServiceEventsAndActions,
							                                                                                                    Image =
								                                                                                                    ImageHelper
								                                                                                                    .
								                                                                                                    GetImage16(
								                                                                                                               ImageType
								                                                                                                               .
								                                                                                                               EventLog),
							                                                                                                    Activator =
								                                                                                                    () =>
								                                                                                                    {
									                                                                                                    // ExternalServiceEventsAndActions page: an
									                                                                                                    // ExternalServiceEventsAndActionsPageView in a
									                                                                                                    // wrapper, shown with the EventLog image and
									                                                                                                    // captioned with the matching string.
									                                                                                                    return
										                                                                                                    new ViewWrapper
											                                                                                                    {
												                                                                                                    View =
													                                                                                                    new
													                                                                                                    ExternalServiceEventsAndActionsPageView
													                                                                                                    {
														                                                                                                    // A new ExternalServiceEventsAndActionsPageViewModel
														                                                                                                    // for each activation.
														                                                                                                    ViewModel
															                                                                                                    =
															                                                                                                    new
															                                                                                                    ExternalServiceEventsAndActionsPageViewModel
															                                                                                                    ()
													                                                                                                    },
												                                                                                                    Caption =
													                                                                                                    Resources
													                                                                                                    .
													                                                                                                    GarvanexObjectView_GetDefaultViewInfo_ExternalServiceEventsAndActions
											                                                                                                    };
								                                                                                                    }
						                                                                                                    }
				                                                      },
				                                                      {
					                                                      PageViewType.RelatedResources, new ViewInfo
						                                                                                     {
							                                                                                     Text =
								                                                                                     Resources.
								                                                                                     GarvanexObjectView_GetDefaultViewInfo_RelatedResources,
							                                                                                     Image =
								                                                                                     ImageHelper.GetImage16(ImageType.
								                                                                                                            ObjectAccess),
							                                                                                     Activator =
								                                                                                     () =>
								                                                                                     {
									                                                                                     // RelatedResources page: a RelatedResourcesPageView
									                                                                                     // in a wrapper. It reuses the ObjectAccess image
									                                                                                     // that the UserResources entry also uses, with its
									                                                                                     // own RelatedResources caption.
									                                                                                     return new ViewWrapper
										                                                                                            {
											                                                                                            View =
												                                                                                            new
												                                                                                            RelatedResourcesPageView
												                                                                                            {
													                                                                                            // A new RelatedResourcesPageViewModel per
													                                                                                            // activation, with no arguments.
													                                                                                            ViewModel
														                                                                                            =
														                                                                                            new
														                                                                                            RelatedResourcesPageViewModel
														                                                                                            ()
												                                                                                            },
											                                                                                            Caption =
												                                                                                            Resources.
												                                                                                            GarvanexObjectView_GetDefaultViewInfo_RelatedResources
										                                                                                            };
								                                                                                     }
						                                                                                     }
				                                                      }
			                                                      };

			// Uses the indexer rather than TryGetValue. A listed key returns its entry (null for
			// Details), and any other PageViewType throws KeyNotFoundException. For example,
			// PageViewType.Storage returns the Storage ViewInfo with its activator not yet run.
			return defaultViewInfos[viewType];
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose (disposing true), not
			// during finalisation. components is created in InitializeComponent, and the null
			// check guards the case where it was never assigned.
			if (disposing && (components != null))
			{
				// Disposes whatever the designer placed in components.
				components.Dispose();
			}
			// Base disposal runs for both values of disposing, after this class's own cleanup.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._leftFlow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._relatedDropDown = new Garvanex.Controls.Controls.GarvanexDropDownButton();
			this.LeftCommandPanel.SuspendLayout();
			this._leftFlow.SuspendLayout();
			this.SuspendLayout();
			// 
			// LeftCommandPanel
			// 
			this.LeftCommandPanel.Controls.Add(this._leftFlow);
			// 
			// _leftFlow
			// 
			this._leftFlow.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.BackgroundContainer;
			this._leftFlow.Controls.Add(this._relatedDropDown);
			this._leftFlow.Dock = System.Windows.Forms.DockStyle.Fill;
			this._leftFlow.Location = new System.Drawing.Point(0, 0);
			this._leftFlow.Margin = new System.Windows.Forms.Padding(5);
			this._leftFlow.MinimumSize = new System.Drawing.Size(0, 30);
			this._leftFlow.Name = "_leftFlow";
			this._leftFlow.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
			this._leftFlow.Size = new System.Drawing.Size(736, 60);
			this._leftFlow.TabIndex = 0;
			// 
			// _relatedDropDown
			// 
			this._relatedDropDown.AutoSize = true;
			this._relatedDropDown.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._relatedDropDown.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Secondary;
			this._relatedDropDown.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
			this._relatedDropDown.Location = new System.Drawing.Point(20, 15);
			this._relatedDropDown.Margin = new System.Windows.Forms.Padding(5);
			this._relatedDropDown.MinimumSize = new System.Drawing.Size(0, 30);
			this._relatedDropDown.Name = "_relatedDropDown";
			this._relatedDropDown.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._relatedDropDown.Size = new System.Drawing.Size(120, 30);
			this._relatedDropDown.TabIndex = 0;
			this._relatedDropDown.Text = "Related items";
			this._relatedDropDown.Click += new System.EventHandler(this._relatedDropDown_Click);
			// 
			// CsObjectView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "CsObjectView";
			this.LeftCommandPanel.ResumeLayout(false);
			this._leftFlow.ResumeLayout(false);
			this._leftFlow.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Flow panel docked to fill the base LeftCommandPanel, with 15 by 10 padding and a
		/// 30-pixel minimum height. Its only control is the related-items button.
		/// </summary>
		private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _leftFlow;
		/// <summary>
		/// The related-items button, with designer text "Related items" and its drop-down arrow
		/// hidden. Its Click runs _relatedDropDown_Click, and its Visible follows ShowRelatedItems
		/// once a view model is bound.
		/// </summary>
		private Garvanex.Controls.Controls.GarvanexDropDownButton _relatedDropDown;
	}
}
