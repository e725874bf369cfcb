/*
 * Builds lookup tables of the toolbar and tree icons, keyed by ImageType, at two sizes, and fills
 * a string-keyed bitmap cache from the 16-pixel set plus the map icons embedded in the assembly.
 * LoadImages16 and LoadImages32 each fill a caller-supplied dictionary from the Images resource
 * properties. LoadBitmaps reuses LoadImages16 on a scratch dictionary, turns each ImageType into a
 * string key through GetId, and stores clones so the cache owns its own bitmaps. It then scans the
 * manifest resources for 16-pixel map icons and adds those under their file names. Every type and
 * member here is static, so the only state involved is the dictionaries the caller passes in.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Garvanex {
    /// <summary>
    /// Stateless helpers; the caller owns the dictionaries and decides how long the bitmaps in them
    /// live.
    /// </summary>
    public static class ImageHelpers {
        /// <summary>
        /// Adds one 16-pixel bitmap per ImageType it knows. It uses Add, not the indexer, so the
        /// store must not already hold any of these keys: calling it twice on the same dictionary
        /// throws at the first duplicate. A type left out here gets no entry, so lookups for it in
        /// the filled store find nothing.
        /// </summary>
        public static void LoadImages16(IDictionary<ImageType, Bitmap> imageStore) {
            imageStore.Add(ImageType.Organization, Images.icon_16_organizations);
            imageStore.Add(ImageType.Server, Images.icon_16_servers);
            imageStore.Add(ImageType.CentralServer, Images.icon_16_central_server);
            imageStore.Add(ImageType.FailoverServer, Images.icon_16_failover_server);
            imageStore.Add(ImageType.ServerGroup, Images.icon_16_server_group);
            imageStore.Add(ImageType.ServerConnctions, Images.icon_16_server_connections);
            imageStore.Add(ImageType.User, Images.icon_16_users);
            imageStore.Add(ImageType.UserGroup, Images.icon_16_user_group);
            imageStore.Add(ImageType.Device, Images.icon_16_devices);
            imageStore.Add(ImageType.DeviceGroup, Images.icon_16_device_group);
            imageStore.Add(ImageType.Channel, Images.icon_16_channels);
            imageStore.Add(ImageType.ChannelGroup, Images.icon_16_channel_group);
            imageStore.Add(ImageType.RecordingConfig, Images.icon_16_recording_settings);
            imageStore.Add(ImageType.RecordingProfile, Images.icon_16_recording_profile);
            imageStore.Add(ImageType.RecordingSchedule, Images.icon_16_recording_schedule);
            imageStore.Add(ImageType.Map, Images.icon_16_maps);
            imageStore.Add(ImageType.MapGroup, Images.icon_16_map_group);
            imageStore.Add(ImageType.EventActionRule, Images.icon_16_rules);
            imageStore.Add(ImageType.GlobalEvent, Images.icon_16_global_event);
            imageStore.Add(ImageType.EventCondition, Images.icon_16_event_condition);
            imageStore.Add(ImageType.EventSchedule, Images.icon_16_event_schedule);
            imageStore.Add(ImageType.Event, Images.icon_16_events);
            imageStore.Add(ImageType.Action, Images.icon_16_action);
            imageStore.Add(ImageType.Timer, Images.icon_16_timer);
            imageStore.Add(ImageType.MailServer, Images.icon_16_mail_server);
            imageStore.Add(ImageType.FailoverCluster, Images.icon_16_failover_cluster_2);
            imageStore.Add(ImageType.LayoutTemplate, Images.icon_16_layout_templates);
            imageStore.Add(ImageType.VisualGroup, Images.icon_16_visual_group);
            imageStore.Add(ImageType.Configuration, Images.icon_16_configuration);
            // Settings and TableConfiguration read the same configuration resource as
            // Configuration, so these three types show one icon.
            imageStore.Add(ImageType.Settings, Images.icon_16_configuration);
            imageStore.Add(ImageType.TableConfiguration, Images.icon_16_configuration);
            imageStore.Add(ImageType.FileExplorer, Images.icon_16_file);
            // Notes reuses the details icon, and FileExplorer above reads the same file icon as
            // File further down.
            imageStore.Add(ImageType.Notes, Images.icon_16_details);
            imageStore.Add(ImageType.Monitoring, Images.icon_16_monitoring);
            // EventsActions reads the same resource property as Event, so both show the events
            // icon.
            imageStore.Add(ImageType.EventsActions, Images.icon_16_events);
            imageStore.Add(ImageType.Resources, Images.icon_16_resources);
            imageStore.Add(ImageType.Permissions, Images.icon_16_permissions);
            imageStore.Add(ImageType.Mememers, Images.icon_16_members);
            imageStore.Add(ImageType.Membership, Images.icon_16_membership);
            imageStore.Add(ImageType.Network, Images.icon_16_network);
            imageStore.Add(ImageType.MotionDetector, Images.icon_16_motion_detector);
            imageStore.Add(ImageType.MapMarking, Images.icon_16_map_marking);
            imageStore.Add(ImageType.Audit, Images.icon_16_audit_journal);
            imageStore.Add(ImageType.Details, Images.icon_16_details);
            imageStore.Add(ImageType.Discovery, Images.icon_16_discovery);
            imageStore.Add(ImageType.Wizard, Images.icon_16_wizard);
            imageStore.Add(ImageType.Info, Images.icon_16_info);
            imageStore.Add(ImageType.Question, Images.icon_16_question);
            imageStore.Add(ImageType.Watchdog, Images.icon_16_watchdog);
            imageStore.Add(ImageType.Storage, Images.icon_16_storage);
            // At this size YellowAlert has its own icon; the 32-pixel table maps it to the events
            // icon instead.
            imageStore.Add(ImageType.YellowAlert, Images.icon_16_yellow_alert);
            imageStore.Add(ImageType.Directory, Images.icon_16_directory);
            imageStore.Add(ImageType.Retention, Images.icon_16_retention);
            imageStore.Add(ImageType.Statistics, Images.icon_16_statistics);
            imageStore.Add(ImageType.Calendar, Images.icon_16_calendar);
            imageStore.Add(ImageType.Key, Images.icon_16_key);
            imageStore.Add(ImageType.Alert, Images.icon_16_alert);
            imageStore.Add(ImageType.Layout, Images.icon_16_layouts);
            imageStore.Add(ImageType.LayoutGroup, Images.icon_16_layouts_group);
            imageStore.Add(ImageType.VideoWall, Images.icon_16_video_walls);
            imageStore.Add(ImageType.VideoWallGroup, Images.icon_16_video_walls_group);
            imageStore.Add(ImageType.UserButton, Images.icon_16_user_button);
            imageStore.Add(ImageType.UserButtonGroup, Images.icon_16_user_button_group);
            imageStore.Add(ImageType.UserGroupLdap, Images.icon_16_user_group_ldap);
            imageStore.Add(ImageType.ExternalService, Images.icon_16_external_service);
            imageStore.Add(ImageType.ExternalServiceGroup, Images.icon_16_external_service_group);
            imageStore.Add(ImageType.Fallback, Images.icon_16_fallback);
            imageStore.Add(ImageType.Track, Images.icon_16_track);
            imageStore.Add(ImageType.SecurityPolicy, Images.icon_16_security_policy);
            imageStore.Add(ImageType.SharedChannel, Images.icon_16_shared_channel);
            imageStore.Add(ImageType.Bookmark, Images.icon_16_bookmark);
            imageStore.Add(ImageType.Snapshot, Images.icon_16_snapshot);
            imageStore.Add(ImageType.ClientNotification, Images.icon_16_client_notification);
            imageStore.Add(ImageType.Audio, Images.icon_16_audio_settings);
            // DataSource has an entry only in this 16-pixel table; LoadImages32 adds
            // DataSourceProfile but not DataSource.
            imageStore.Add(ImageType.DataSource, Images.icon_16_data_source);
            imageStore.Add(ImageType.DataSourceProfile, Images.icon_16_data_source_profile);
            imageStore.Add(ImageType.Dewarp, Images.icon_16_dewarp);
            imageStore.Add(ImageType.GeoMap, Images.icon_16_geomaps);
            // AdministrationProfile and UserProfile both read the security policy resource, so
            // they look the same as SecurityPolicy.
            imageStore.Add(ImageType.AdministrationProfile, Images.icon_16_security_policy);
            imageStore.Add(ImageType.UserProfile, Images.icon_16_security_policy);
            imageStore.Add(ImageType.Stream, Images.icon_16_stream);
            imageStore.Add(ImageType.File, Images.icon_16_file);
            imageStore.Add(ImageType.Counter, Images.icon_16_counter);
            imageStore.Add(ImageType.Report, Images.icon_16_report);
            imageStore.Add(ImageType.AccessControl, Images.icon_16_access_control);
            imageStore.Add(ImageType.Door, Images.icon_16_door);
            imageStore.Add(ImageType.AccessControlConfig, Images.icon_16_access_control_config);
            imageStore.Add(ImageType.DoorClosed, Images.icon_16_door_closed);
            imageStore.Add(ImageType.DoorOpen, Images.icon_16_door_opened);
            imageStore.Add(ImageType.DoorUnknown, Images.icon_16_door_unknown);
            imageStore.Add(ImageType.LockLocked, Images.icon_16_lock_locked);
            imageStore.Add(ImageType.LockUnlocked, Images.icon_16_lock_unlocked);
            imageStore.Add(ImageType.LockUnknown, Images.icon_16_lock_unknown);
            imageStore.Add(ImageType.Opc, Images.icon_16_opc);
            imageStore.Add(ImageType.OpcClient, Images.icon_16_opc_client);
            imageStore.Add(ImageType.DigitalCertificate, Images.icon_16_digital_certificate);
        }

        /// <summary>
        /// Same pattern as LoadImages16 with the 32-pixel resources, and the same rule that the
        /// store must start without these keys. The two key sets differ. This one adds Assign, Add
        /// and Delete, and it lacks Settings, TableConfiguration, FileExplorer, Notes and
        /// DataSource. Code that can ask for either size must allow for a missing key.
        /// </summary>
        public static void LoadImages32(IDictionary<ImageType, Bitmap> imageStore) {
            imageStore.Add(ImageType.Organization, Images.icon_32_organizations);
            imageStore.Add(ImageType.Server, Images.icon_32_servers);
            imageStore.Add(ImageType.CentralServer, Images.icon_32_central_server);
            imageStore.Add(ImageType.FailoverServer, Images.icon_32_failover_server);
            imageStore.Add(ImageType.ServerGroup, Images.icon_32_server_group);
            imageStore.Add(ImageType.ServerConnctions, Images.icon_32_server_connections);
            imageStore.Add(ImageType.User, Images.icon_32_users);
            imageStore.Add(ImageType.UserGroup, Images.icon_32_user_group);
            imageStore.Add(ImageType.Device, Images.icon_32_devices);
            imageStore.Add(ImageType.DeviceGroup, Images.icon_32_device_group);
            imageStore.Add(ImageType.Channel, Images.icon_32_channels);
            imageStore.Add(ImageType.ChannelGroup, Images.icon_32_channel_group);
            imageStore.Add(ImageType.RecordingConfig, Images.icon_32_recording_settings);
            imageStore.Add(ImageType.RecordingProfile, Images.icon_32_recording_profile);
            imageStore.Add(ImageType.RecordingSchedule, Images.icon_32_recording_schedule);
            imageStore.Add(ImageType.Map, Images.icon_32_maps);
            imageStore.Add(ImageType.MapGroup, Images.icon_32_map_group);
            imageStore.Add(ImageType.EventActionRule, Images.icon_32_rules);
            imageStore.Add(ImageType.GlobalEvent, Images.icon_32_global_event);
            imageStore.Add(ImageType.EventCondition, Images.icon_32_event_condition);
            imageStore.Add(ImageType.EventSchedule, Images.icon_32_event_schedule);
            imageStore.Add(ImageType.Event, Images.icon_32_events);
            imageStore.Add(ImageType.Action, Images.icon_32_action);
            imageStore.Add(ImageType.Timer, Images.icon_32_timer);
            imageStore.Add(ImageType.MailServer, Images.icon_32_mail_server);
            imageStore.Add(ImageType.FailoverCluster, Images.icon_32_failover_cluster_2);
            imageStore.Add(ImageType.LayoutTemplate, Images.icon_32_layout_templates);
            imageStore.Add(ImageType.VisualGroup, Images.icon_32_visual_group);
            imageStore.Add(ImageType.Configuration, Images.icon_32_configuration);
            imageStore.Add(ImageType.Monitoring, Images.icon_32_monitoring);
            imageStore.Add(ImageType.EventsActions, Images.icon_32_events);
            imageStore.Add(ImageType.Resources, Images.icon_32_resources);
            imageStore.Add(ImageType.Permissions, Images.icon_32_permissions);
            imageStore.Add(ImageType.Mememers, Images.icon_32_members);
            imageStore.Add(ImageType.Membership, Images.icon_32_membership);
            imageStore.Add(ImageType.Network, Images.icon_32_network);
            imageStore.Add(ImageType.MotionDetector, Images.icon_32_motion_detector);
            imageStore.Add(ImageType.MapMarking, Images.icon_32_map_marking);
            imageStore.Add(ImageType.Audit, Images.icon_32_audit_journal);
            // Assign, Add and Delete appear only in the 32-pixel table; LoadImages16 registers
            // none of them.
            imageStore.Add(ImageType.Assign, Images.icon_32_assign);
            imageStore.Add(ImageType.Add, Images.icon_32_add);
            imageStore.Add(ImageType.Delete, Images.icon_32_delete);
            imageStore.Add(ImageType.Details, Images.icon_32_details);
            imageStore.Add(ImageType.Discovery, Images.icon_32_discovery);
            imageStore.Add(ImageType.Wizard, Images.icon_32_wizard);
            imageStore.Add(ImageType.Info, Images.icon_32_info);
            imageStore.Add(ImageType.Question, Images.icon_32_question);
            imageStore.Add(ImageType.Watchdog, Images.icon_32_watchdog);
            imageStore.Add(ImageType.Storage, Images.icon_32_storage);
            // YellowAlert is mapped to the events bitmap here, not to a yellow alert resource.
            imageStore.Add(ImageType.YellowAlert, Images.icon_32_events);
            imageStore.Add(ImageType.Directory, Images.icon_32_directory);
            imageStore.Add(ImageType.Retention, Images.icon_32_retention);
            imageStore.Add(ImageType.Statistics, Images.icon_32_statistics);
            imageStore.Add(ImageType.Calendar, Images.icon_32_calendar);
            imageStore.Add(ImageType.Key, Images.icon_32_key);
            imageStore.Add(ImageType.Alert, Images.icon_32_alert);
            imageStore.Add(ImageType.Layout, Images.icon_32_layouts);
            imageStore.Add(ImageType.LayoutGroup, Images.icon_32_layouts_group);
            imageStore.Add(ImageType.VideoWall, Images.icon_32_video_walls);
            imageStore.Add(ImageType.VideoWallGroup, Images.icon_32_video_walls_group);
            imageStore.Add(ImageType.UserButton, Images.icon_32_user_button);
            imageStore.Add(ImageType.UserButtonGroup, Images.icon_32_user_button_group);
            imageStore.Add(ImageType.UserGroupLdap, Images.icon_32_user_group_ldap);
            imageStore.Add(ImageType.ExternalService, Images.icon_32_external_service);
            imageStore.Add(ImageType.ExternalServiceGroup, Images.icon_32_external_service_group);
            imageStore.Add(ImageType.Fallback, Images.icon_32_fallback);
            imageStore.Add(ImageType.Track, Images.icon_32_track);
            imageStore.Add(ImageType.SecurityPolicy, Images.icon_32_security_policy);
            imageStore.Add(ImageType.SharedChannel, Images.icon_32_shared_channel);
            imageStore.Add(ImageType.Bookmark, Images.icon_32_bookmark);
            imageStore.Add(ImageType.Snapshot, Images.icon_32_snapshot);
            imageStore.Add(ImageType.ClientNotification, Images.icon_32_client_notification);
            imageStore.Add(ImageType.Audio, Images.icon_32_audio_settings);
            imageStore.Add(ImageType.DataSourceProfile, Images.icon_32_data_source_profile);
            imageStore.Add(ImageType.Dewarp, Images.icon_32_dewarp);
            imageStore.Add(ImageType.GeoMap, Images.icon_32_geomaps);
            imageStore.Add(ImageType.AdministrationProfile, Images.icon_32_security_policy);
            imageStore.Add(ImageType.UserProfile, Images.icon_32_security_policy);
            imageStore.Add(ImageType.Stream, Images.icon_32_stream);
            imageStore.Add(ImageType.File, Images.icon_32_file);
            imageStore.Add(ImageType.Counter, Images.icon_32_counter);
            imageStore.Add(ImageType.Report, Images.icon_32_report);
            imageStore.Add(ImageType.AccessControl, Images.icon_32_access_control);
            imageStore.Add(ImageType.Door, Images.icon_32_door);
            imageStore.Add(ImageType.AccessControlConfig, Images.icon_32_access_control_config);
            imageStore.Add(ImageType.DoorClosed, Images.icon_32_door_closed);
            imageStore.Add(ImageType.DoorOpen, Images.icon_32_door_opened);
            imageStore.Add(ImageType.DoorUnknown, Images.icon_32_door_unknown);
            imageStore.Add(ImageType.LockLocked, Images.icon_32_lock_locked);
            imageStore.Add(ImageType.LockUnlocked, Images.icon_32_lock_unlocked);
            imageStore.Add(ImageType.LockUnknown, Images.icon_32_lock_unknown);
            imageStore.Add(ImageType.Opc, Images.icon_32_opc);
            imageStore.Add(ImageType.OpcClient, Images.icon_32_opc_client);
            imageStore.Add(ImageType.DigitalCertificate, Images.icon_32_digital_certificate);
        }
        
        /// <summary>
        /// Fills the cache with the 16-pixel icons under keys from GetId, such as "_5", and then
        /// with embedded map icons under their bare file names. The ImageType entries go in with
        /// Add, so the cache must not already hold any "_N" key that this method writes. Map icons
        /// are checked first and skipped when their key exists.
        /// </summary>
        public static void LoadBitmaps(IDictionary<string, Bitmap> bitmapCache) {
            // A scratch dictionary lets LoadImages16 be reused as is; it and its original bitmaps
            // are dropped once their copies are in the cache.
            Dictionary<ImageType, Bitmap> images = new Dictionary<ImageType, Bitmap>();
            LoadImages16(images);
            foreach (KeyValuePair<ImageType, Bitmap> kvp in images) {
                // A resource that yields null is skipped and gets no key in the cache.
                if (kvp.Value != null) {
                    string key = GetId(kvp.Key);
                    // Clone makes a separate Bitmap, so the cache's copy outlives the Dispose on
                    // the original two lines below.
                    Bitmap bmpCopy = (Bitmap)kvp.Value.Clone();
                    // The key is the "_"-prefixed number from GetId. It cannot clash with the map
                    // icon keys added later, which start with "mapicon_16".
                    bitmapCache.Add(key, bmpCopy);
                    // Releases the GDI+ handle of the resource bitmap now that the cache holds its
                    // own copy.
                    kvp.Value.Dispose();
                }
            }
            // Add the embedded map icons to the cache.
            string[] assemblyResource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
            // Manifest resource names are the default namespace, the folder and the file name
            // joined by dots, so a prefix test selects the files in the MapIcons folder.
            foreach (string file in assemblyResource) {
                if (file.StartsWith("Garvanex.MapIcons.")) {
                    // Strips the folder prefix. For example,
                    // "Garvanex.MapIcons.mapicon_16_pin.png" becomes "mapicon_16_pin.png".
                    string iconName = file.Substring("Garvanex.MapIcons.".Length);
                    // Only the 16-pixel map icons go into this cache; other sizes in the same
                    // folder are ignored.
                    if (iconName.StartsWith("mapicon_16")) {
                        // Drops the extension, so the example above gets the key "mapicon_16_pin".
                        // Only the last extension is removed, so any earlier dots stay in the key.
                        string key = System.IO.Path.GetFileNameWithoutExtension(iconName);
                        // Unlike the ImageType loop, this uses a ContainsKey guard, so the first
                        // resource to claim a key wins and the method does not throw on a repeat.
                        if (!bitmapCache.ContainsKey(key)) {
                            // GetManifestResourceStream returns null when no resource has that
                            // name, which the next check handles.
                            System.IO.Stream bmpStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(file);
                            if (bmpStream != null) {
                                // The stream is left open. A Bitmap built from a stream needs that
                                // stream for as long as the bitmap lives, and this one stays in
                                // the cache.
                                Bitmap bmpCopy = new Bitmap(bmpStream);
                                bitmapCache.Add(key, bmpCopy);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an ImageType to its cache key by prefixing its numeric value with an underscore; an
        /// enum value of 12 gives "_12". The key depends on the numeric value, not the member name,
        /// so renumbering the enum changes every key stored in the cache.
        /// </summary>
        public static string GetId(ImageType imageType) {
            return "_" + (int)imageType;
        }
    }
}
