/*
 * Fixed numeric ids of built-in system objects: administrator and anonymous accounts, the
 * administrators group, recording profiles and configurations, predefined events and actions, the
 * central server and storages. The fields are static readonly rather than const, so other
 * assemblies read the values at run time instead of copying them in at compile time.
 */
namespace Garvanex.Data
{
    public static class SystemId
    {
        public static readonly int BuiltInAdministratorAccount = 1;
        public static readonly int BuiltInAdministratorsGroup = 3;
        public static readonly int BuiltInAnonymousAccount = 4;

        /// <summary>
        /// The 2x profile ids and the 3x configuration ids run in the same order: no recording,
        /// continuous, by motion.
        /// </summary>
        public static readonly int RecordingProfileNoRecording = 21;
        public static readonly int RecordingProfileContinuousRecording = 22;
        public static readonly int RecordingProfileRecordingByMotion = 23;

        public static readonly int RecordingConfigNoRecording = 31;
        public static readonly int RecordingConfigContinuousRecording = 32;
        public static readonly int RecordingConfigRecordingByMotion = 33;

        public static readonly int EventVideoLost = 40;
        public static readonly int EventVideoRestored = 41;
        public static readonly int EventGlobalEvent = 42;

        public static readonly int ActionSendGlobalEvent = 43;
        public static readonly int ActionSetCondition = 44;
        public static readonly int ActionUnsetCondition = 45;
        public static readonly int ActionGenerateAlert = 46;

        public static readonly int EventRecordingError = 47;
        public static readonly int EventDiskExcluding = 48;

        public static readonly int EventCentralServerConnected = 49;
        public static readonly int EventCentralServerDisconnected = 50;
        public static readonly int EventUserButtonClicked = 51;

        public static readonly int BuiltInCentralServerId = 101;

        /// <summary>
        /// Storage ids are listed out of numeric order; the values 0 to 3 are each used by exactly
        /// one storage kind.
        /// </summary>
        public static readonly int DefaultStorageId = 0;
        public static readonly int DisabledStorageId = 3;
        public static readonly int FallbackStorageId = 1;
        public static readonly int ReadonlyStorageId = 2;
    }
}
