// Stand-in for the WiX Burn engine: the engine a bootstrapper application talks to through
// IBootstrapperEngine (variables, formatting, conditions, log, Detect, Plan, Apply, Quit).
// Requests are queued and carried out on the engine's own thread, which calls the application
// back in Burn's order; no package is installed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    public partial class BurnEngine : IBootstrapperEngine
    {
        internal const int S_OK = 0;
        internal const int E_NOTFOUND = unchecked((int)0x80070490);
        internal const int E_MOREDATA = unchecked((int)0x800700EA);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int E_USEREXIT = unchecked((int)0x80070642);

        private readonly object _sync = new object();
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>(StringComparer.Ordinal);
        private BlockingCollection<Action> _requests = new BlockingCollection<Action>();
        private readonly List<string> _log = new List<string>();
        private readonly Dictionary<string, string> _sources = new Dictionary<string, string>();
        private IBootstrapperApplication _application;
        private int _exitCode;

        /// <summary>
        /// The engine of a bundle with the given version and packages. bundleInstalled says
        /// whether the bundle is registered on the machine when the engine starts.
        /// </summary>
        public BurnEngine(Version bundleVersion, IEnumerable<BundlePackage> packages, bool bundleInstalled)
        {
            Packages = packages.ToList();
            RelatedBundles = new List<RelatedBundle>();
            _variables["WixBundleVersion"] = bundleVersion;
            _variables["WixBundleInstalled"] = bundleInstalled ? 1L : 0L;
            _variables["WixBundleAction"] = (long)LaunchAction.Unknown;
        }

        public IList<BundlePackage> Packages { get; private set; }

        public IList<RelatedBundle> RelatedBundles { get; private set; }

        public bool BundleInstalled
        {
            get { return GetNumber("WixBundleInstalled") != 0; }
        }

        /// <summary>Set when the application answered a required restart with Restart.</summary>
        public bool RestartInitiated { get; private set; }

        /// <summary>What the engine and the application wrote to the log.</summary>
        public IList<string> LogLines
        {
            get { lock (_sync) return _log.ToList(); }
        }

        /// <summary>
        /// Hosts the application: starts it, carries out its requests on this thread until it
        /// calls Quit, shuts it down and returns the exit code it quit with. The engine can host
        /// one run after another (as the bundle started again); the packages keep their states.
        /// </summary>
        public int Run(IBootstrapperApplication application)
        {
            _application = application;
            _requests = new BlockingCollection<Action>();
            _exitCode = 0;
            RestartInitiated = false;
            application.OnStartup();
            foreach (Action request in _requests.GetConsumingEnumerable())
                request();
            application.OnShutdown();
            return _exitCode;
        }

        /// <summary>
        /// Sets a variable before the application starts: a string, a number (long or int) or a
        /// Version, as the bundle would declare it.
        /// </summary>
        public void SetVariable(string name, object value)
        {
            if (value is int)
                value = (long)(int)value;
            if (!(value is string || value is long || value is Version))
                throw new ArgumentException("A variable holds a string, a number or a version.", "value");
            lock (_sync) _variables[name] = value;
        }

        /// <summary>
        /// The command line a bundle is started with, laid out as the engine hands it to the
        /// application.
        /// </summary>
        public static Command CreateCommand(LaunchAction action, Display display, Restart restart, string commandLine)
        {
            // The show state is fixed at 1 (SW_SHOWNORMAL), with no resume, splash window,
            // relation or layout directory, where Burn fills these from how the bundle was
            // started.
            var native = new NativeCommand
                {
                    action = action,
                    display = display,
                    restart = restart,
                    wzCommandLine = commandLine ?? string.Empty,
                    nCmdShow = 1,
                    resume = ResumeType.None,
                    hwndSplashScreen = IntPtr.Zero,
                    relation = RelationType.None,
                    passthrough = false,
                    wzLayoutDirectory = null
                };
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeCommand)));
            try
            {
                Marshal.StructureToPtr(native, buffer, false);
                Command command = (Command)Marshal.PtrToStructure(buffer, typeof(Command));
                Marshal.DestroyStructure(buffer, typeof(NativeCommand));
                return command;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeCommand
        {
            public LaunchAction action;
            public Display display;
            public Restart restart;
            [MarshalAs(UnmanagedType.LPWStr)] public string wzCommandLine;
            public int nCmdShow;
            public ResumeType resume;
            public IntPtr hwndSplashScreen;
            public RelationType relation;
            [MarshalAs(UnmanagedType.Bool)] public bool passthrough;
            [MarshalAs(UnmanagedType.LPWStr)] public string wzLayoutDirectory;
        }

        #region IBootstrapperEngine: variables

        public void GetPackageCount(out int pcPackages)
        {
            pcPackages = Packages.Count;
        }

        public int GetVariableNumeric(string wzVariable, out long pllValue)
        {
            pllValue = 0;
            object value;
            if (!TryGetVariable(wzVariable, out value))
                return E_NOTFOUND;
            if (value is long)
                pllValue = (long)value;
            else if (value is Version)
                pllValue = Engine.VersionToLong((Version)value);
            else if (!long.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out pllValue))
                return E_INVALIDARG;
            return S_OK;
        }

        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
        {
            object value;
            if (!TryGetVariable(wzVariable, out value))
                return E_NOTFOUND;
            string text = ToText(value);
            if (wzValue == IntPtr.Zero || pcchValue <= text.Length)
            {
                pcchValue = text.Length;
                return E_MOREDATA;
            }
            for (int i = 0; i < text.Length; i++)
                Marshal.WriteInt16(wzValue, i * 2, text[i]);
            Marshal.WriteInt16(wzValue, text.Length * 2, 0);
            pcchValue = text.Length;
            return S_OK;
        }

        public int GetVariableVersion(string wzVariable, out long pqwValue)
        {
            pqwValue = 0;
            object value;
            if (!TryGetVariable(wzVariable, out value))
                return E_NOTFOUND;
            Version version;
            if (value is Version)
                pqwValue = Engine.VersionToLong((Version)value);
            else if (value is long)
                pqwValue = (long)value;
            else if (TryParseVersion((string)value, out version))
                pqwValue = Engine.VersionToLong(version);
            else
                return E_INVALIDARG;
            return S_OK;
        }

        public void SetVariableNumeric(string wzVariable, long llValue)
        {
            lock (_sync) _variables[wzVariable] = llValue;
        }

        /// <summary>A null value unsets the variable.</summary>
        public void SetVariableString(string wzVariable, IntPtr wzValue)
        {
            lock (_sync)
            {
                if (wzValue == IntPtr.Zero)
                    _variables.Remove(wzVariable);
                else
                    _variables[wzVariable] = Marshal.PtrToStringUni(wzValue);
            }
        }

        public void SetVariableVersion(string wzVariable, long qwValue)
        {
            lock (_sync) _variables[wzVariable] = Engine.LongToVersion(qwValue);
        }

        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            return CopyOut(Format(wzIn), wzOut, ref pcchOut);
        }

        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            var escaped = new StringBuilder();
            foreach (char c in wzIn ?? string.Empty)
            {
                if (c == '[' || c == ']' || c == '{' || c == '}')
                    escaped.Append("[\\").Append(c).Append(']');
                else
                    escaped.Append(c);
            }
            return CopyOut(escaped.ToString(), wzOut, ref pcchOut);
        }

        public void EvaluateCondition(string wzCondition, out bool pf)
        {
            pf = new ConditionEvaluator(this, wzCondition).Evaluate();
        }

        private static int CopyOut(string text, StringBuilder output, ref int pcchOut)
        {
            if (output == null || pcchOut <= text.Length)
            {
                pcchOut = text.Length;
                return E_MOREDATA;
            }
            output.Clear();
            output.Append(text);
            pcchOut = text.Length;
            return S_OK;
        }

        /// <summary>
        /// Replaces each [Name] with the variable's value (nothing when unset); [\c] gives the
        /// character c. A '[' with no closing ']' is kept as it is.
        /// </summary>
        internal string Format(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            var result = new StringBuilder();
            int i = 0;
            while (i < input.Length)
            {
                int close = input[i] == '[' ? input.IndexOf(']', i + 1) : -1;
                if (close < 0)
                {
                    result.Append(input[i++]);
                    continue;
                }
                string name = input.Substring(i + 1, close - i - 1);
                if (name.StartsWith("\\") && name.Length == 1 && close + 1 < input.Length && input[close + 1] == ']')
                {
                    // "[\]]" escapes a closing bracket.
                    result.Append(']');
                    i = close + 2;
                    continue;
                }
                if (name.StartsWith("\\") && name.Length == 2)
                    result.Append(name[1]);
                else
                {
                    object value;
                    if (TryGetVariable(name, out value))
                        result.Append(ToText(value));
                }
                i = close + 1;
            }
            return result.ToString();
        }

        internal bool TryGetVariable(string name, out object value)
        {
            lock (_sync) return _variables.TryGetValue(name ?? string.Empty, out value);
        }

        private long GetNumber(string name)
        {
            long value;
            return GetVariableNumeric(name, out value) == S_OK ? value : 0;
        }

        internal static string ToText(object value)
        {
            if (value is long)
                return ((long)value).ToString(CultureInfo.InvariantCulture);
            if (value is Version)
                return ((Version)value).ToString();
            return (string)value ?? string.Empty;
        }

        internal static bool TryParseVersion(string text, out Version version)
        {
            version = null;
            if (string.IsNullOrEmpty(text))
                return false;
            if (text[0] == 'v' || text[0] == 'V')
                text = text.Substring(1);
            if (text.IndexOf('.') < 0)
                text += ".0";
            return Version.TryParse(text, out version);
        }

        #endregion

        #region IBootstrapperEngine: log, sources, embedded, splash

        public void Log(LogLevel level, string wzMessage)
        {
            // Every line is kept in memory, whatever its level, for LogLines to return; Burn
            // writes its lines to the bundle's log file instead.
            lock (_sync) _log.Add(string.Format("[{0}] {1}", level, wzMessage));
        }

        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath)
        {
            lock (_sync) _sources[wzPackageOrContainerId + "/" + wzPayloadId] = wzPath;
        }

        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword)
        {
            // The user name and password are not kept; Burn passes them to the server when it
            // downloads the payload.
            lock (_sync) _sources[wzPackageOrContainerId + "/" + wzPayloadId] = wzUrl;
        }

        /// <summary>This bundle carries no update: a given update source is logged and kept unused.</summary>
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash)
        {
            // The update source is only written to the log; Burn records it and uses it to look
            // for and fetch a newer bundle.
            Log(LogLevel.Standard, string.Format("Update source set: {0}", wzLocalSource ?? wzDownloadSource));
        }

        /// <summary>The engine runs as a bundle of its own, never embedded in a parent, so nobody reads these.</summary>
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult)
        {
            pnResult = (int)Result.None;
        }

        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult)
        {
            pnResult = (int)Result.None;
        }

        /// <summary>No splash screen is shown.</summary>
        public void CloseSplashScreen()
        {
        }

        #endregion

        #region IBootstrapperEngine: requests

        public void Detect(IntPtr hwndParent)
        {
            Post(RunDetect);
        }

        public void Plan(LaunchAction action)
        {
            Post(() => RunPlan(action));
        }

        public void Apply(IntPtr hwndParent)
        {
            Post(RunApply);
        }

        /// <summary>The engine already runs with the rights it needs.</summary>
        public int Elevate(IntPtr hwndParent)
        {
            return S_OK;
        }

        /// <summary>The bundle approves no executable, so a launch fails with not found.</summary>
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout)
        {
            Post(() =>
                {
                    if (_application.OnLaunchApprovedExeBegin() == Result.Cancel)
                    {
                        _application.OnLaunchApprovedExeComplete(E_USEREXIT, 0);
                        return;
                    }
                    Log(LogLevel.Error, string.Format("Approved executable not found: {0}", wzApprovedExeForElevationId));
                    _application.OnLaunchApprovedExeComplete(E_NOTFOUND, 0);
                });
        }

        public void Quit(int dwExitCode)
        {
            Post(() =>
                {
                    _exitCode = dwExitCode;
                    _requests.CompleteAdding();
                });
        }

        /// <summary>Requests that arrive after Quit are dropped.</summary>
        private void Post(Action request)
        {
            try
            {
                _requests.Add(request);
            }
            catch (InvalidOperationException)
            {
            }
        }

        #endregion
    }
}
