// Stand-in for the WiX Burn engine: Detect, Plan and Apply over the bundle's packages, calling the
// application back in the engine's order. Apply changes the packages' states only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    public partial class BurnEngine
    {
        const int ProgressSteps = 4;

        /// <summary>Time each progress step of a package's execution takes, so that progress can be watched.</summary>
        public int ProgressStepDelay { get; set; }

        private Version BundleVersion
        {
            get
            {
                object value;
                return TryGetVariable("WixBundleVersion", out value) && value is Version ? (Version)value : new Version(0, 0, 0, 0);
            }
        }

        private static RelatedOperation GetOperation(Version installed, Version current)
        {
            if (installed == null || current == null)
                return RelatedOperation.None;
            int order = installed.CompareTo(current);
            return order < 0 ? RelatedOperation.MajorUpgrade : order > 0 ? RelatedOperation.Downgrade : RelatedOperation.None;
        }

        #region Detect

        private void RunDetect()
        {
            int status = S_OK;
            if (_application.OnDetectBegin(BundleInstalled, Packages.Count) == Result.Cancel)
            {
                _application.OnDetectComplete(E_USEREXIT);
                return;
            }

            foreach (RelatedBundle related in RelatedBundles)
            {
                RelatedOperation operation = related.RelationType == RelationType.Upgrade ? GetOperation(related.Version, BundleVersion) : RelatedOperation.None;
                if (_application.OnDetectRelatedBundle(related.BundleId, related.RelationType, related.Tag, related.PerMachine, Engine.VersionToLong(related.Version), operation) == Result.Cancel)
                {
                    status = E_USEREXIT;
                    break;
                }
            }

            foreach (BundlePackage package in Packages)
            {
                if (status != S_OK)
                    break;
                if (_application.OnDetectPackageBegin(package.Id) == Result.Cancel)
                {
                    status = E_USEREXIT;
                    break;
                }
                foreach (RelatedMsiPackage related in package.RelatedMsiPackages)
                {
                    if (_application.OnDetectRelatedMsiPackage(package.Id, related.ProductCode, related.PerMachine, Engine.VersionToLong(related.Version), GetOperation(related.Version, package.Version)) == Result.Cancel)
                        status = E_USEREXIT;
                }
                foreach (BundleFeature feature in package.Features)
                {
                    if (status == S_OK && _application.OnDetectMsiFeature(package.Id, feature.Id, feature.State) == Result.Cancel)
                        status = E_USEREXIT;
                }
                _application.OnDetectPackageComplete(package.Id, status, package.State);
            }

            _application.OnDetectComplete(status);
        }

        #endregion

        #region Plan

        private void RunPlan(LaunchAction action)
        {
            SetVariableNumeric("WixBundleAction", (long)action);
            int status = S_OK;
            if (_application.OnPlanBegin(Packages.Count) == Result.Cancel)
            {
                _application.OnPlanComplete(E_USEREXIT);
                return;
            }

            // Installing, changing or repairing this bundle removes the older bundles it upgrades.
            bool keepsBundle = action == LaunchAction.Install || action == LaunchAction.Modify || action == LaunchAction.Repair;
            foreach (RelatedBundle related in RelatedBundles)
            {
                RequestState requested = keepsBundle && related.RelationType == RelationType.Upgrade && GetOperation(related.Version, BundleVersion) == RelatedOperation.MajorUpgrade
                                             ? RequestState.Absent
                                             : RequestState.None;
                if (_application.OnPlanRelatedBundle(related.BundleId, ref requested) == Result.Cancel)
                {
                    status = E_USEREXIT;
                    break;
                }
                related.RequestedState = requested;
            }

            foreach (BundlePackage package in Packages)
            {
                if (status != S_OK)
                    break;
                RequestState requested = GetDefaultRequest(action);
                if (_application.OnPlanPackageBegin(package.Id, ref requested) == Result.Cancel)
                {
                    status = E_USEREXIT;
                    break;
                }
                package.RequestedState = requested;

                foreach (BundleFeature feature in package.Features)
                {
                    FeatureState planned = GetDefaultFeatureState(package, feature, requested);
                    if (_application.OnPlanMsiFeature(package.Id, feature.Id, ref planned) == Result.Cancel)
                        status = E_USEREXIT;
                    feature.PlannedState = planned;
                }

                SetActions(package);
                _application.OnPlanPackageComplete(package.Id, status, package.State, package.RequestedState, package.ExecuteAction, package.RollbackAction);
            }

            if (status != S_OK)
            {
                foreach (BundlePackage package in Packages)
                    package.ExecuteAction = package.RollbackAction = ActionState.None;
            }
            _application.OnPlanComplete(status);
        }

        private static RequestState GetDefaultRequest(LaunchAction action)
        {
            switch (action)
            {
                case LaunchAction.Install:
                case LaunchAction.Modify:
                    return RequestState.Present;
                case LaunchAction.Repair:
                    return RequestState.Repair;
                case LaunchAction.Uninstall:
                    return RequestState.Absent;
                case LaunchAction.Cache:
                case LaunchAction.Layout:
                    return RequestState.Cache;
                default:
                    return RequestState.None;
            }
        }

        /// <summary>
        /// Removing a package removes its features; a package being installed gets all its
        /// features; otherwise each feature keeps its state.
        /// </summary>
        private static FeatureState GetDefaultFeatureState(BundlePackage package, BundleFeature feature, RequestState requested)
        {
            if (requested == RequestState.Absent || requested == RequestState.ForceAbsent)
                return FeatureState.Absent;
            if ((requested == RequestState.Present || requested == RequestState.Repair) && package.State != PackageState.Present)
                return FeatureState.Local;
            return feature.State;
        }

        private static void SetActions(BundlePackage package)
        {
            bool present = package.State == PackageState.Present;
            package.ExecuteAction = package.RollbackAction = ActionState.None;
            switch (package.RequestedState)
            {
                case RequestState.Present:
                case RequestState.Repair:
                    if (!present)
                    {
                        package.ExecuteAction = ActionState.Install;
                        package.RollbackAction = ActionState.Uninstall;
                    }
                    else if (package.RequestedState == RequestState.Repair)
                        package.ExecuteAction = ActionState.Repair;
                    else if (package.Features.Any(x => x.PlannedState != x.State))
                        package.ExecuteAction = package.RollbackAction = ActionState.Modify;
                    break;

                case RequestState.Absent:
                case RequestState.ForceAbsent:
                    if (present)
                    {
                        package.ExecuteAction = ActionState.Uninstall;
                        package.RollbackAction = ActionState.Install;
                    }
                    break;
            }
        }

        #endregion

        #region Apply

        private void RunApply()
        {
            var restart = ApplyRestart.None;
            List<BundlePackage> executing = Packages.Where(x => x.ExecuteAction != ActionState.None).ToList();
            List<BundlePackage> caching = executing.Where(x => x.ExecuteAction != ActionState.Uninstall).ToList();

            int status = _application.OnApplyBegin() == Result.Cancel ? E_USEREXIT : S_OK;
            if (status == S_OK)
            {
                _application.OnApplyPhaseCount(caching.Count > 0 ? 2 : 1);
                if (_application.OnElevate() == Result.Cancel)
                    status = E_USEREXIT;
            }

            if (status == S_OK)
            {
                if (_application.OnRegisterBegin() == Result.Cancel)
                    status = E_USEREXIT;
                _application.OnRegisterComplete(status);
            }

            if (status == S_OK)
                status = Cache(caching);

            if (status == S_OK)
                status = Execute(executing, ref restart);

            if (status == S_OK)
            {
                foreach (RelatedBundle related in RelatedBundles.Where(x => x.RequestedState == RequestState.Absent).ToList())
                    RelatedBundles.Remove(related);
            }

            // The bundle stays registered while any of its packages is on the machine.
            _application.OnUnregisterBegin();
            SetVariableNumeric("WixBundleInstalled", Packages.Any(x => x.State == PackageState.Present) ? 1 : 0);
            _application.OnUnregisterComplete(S_OK);

            Result result = _application.OnApplyComplete(status, restart);
            // The stub only records and logs the restart, whereas Burn restarts the machine when
            // the application answers Restart to a required restart.
            if (restart == ApplyRestart.RestartRequired && result == Result.Restart)
            {
                RestartInitiated = true;
                Log(LogLevel.Standard, "Restart initiated by the application.");
            }
        }

        private int Cache(List<BundlePackage> caching)
        {
            if (_application.OnCacheBegin() == Result.Cancel)
            {
                _application.OnCacheComplete(E_USEREXIT);
                return E_USEREXIT;
            }
            int status = S_OK;
            foreach (BundlePackage package in caching)
            {
                // The stub acquires and verifies nothing: each package is reported as a single
                // payload and complete straight away, whereas Burn also raises its cache acquire
                // and verify callbacks between these two calls.
                if (_application.OnCachePackageBegin(package.Id, 1, package.CacheSize) == Result.Cancel)
                {
                    status = E_USEREXIT;
                    break;
                }
                _application.OnCachePackageComplete(package.Id, S_OK, (int)Result.None);
            }
            _application.OnCacheComplete(status);
            return status;
        }

        private int Execute(List<BundlePackage> executing, ref ApplyRestart restart)
        {
            int status = _application.OnExecuteBegin(executing.Count) == Result.Cancel ? E_USEREXIT : S_OK;
            var done = new List<PackageSnapshot>();

            for (int i = 0; i < executing.Count && status == S_OK; i++)
            {
                var snapshot = new PackageSnapshot(executing[i]);
                status = ExecutePackage(executing[i], i, executing.Count, ref restart);
                if (status == S_OK)
                    done.Add(snapshot);
            }

            // A failed or cancelled execution takes the packages executed so far back.
            if (status != S_OK)
            {
                for (int i = done.Count - 1; i >= 0; i--)
                {
                    _application.OnExecutePackageBegin(done[i].Package.Id, false);
                    // Rollback here only puts back the recorded package and feature states,
                    // whereas Burn runs each package's rollback action.
                    done[i].Restore();
                    _application.OnExecutePackageComplete(done[i].Package.Id, S_OK, ApplyRestart.None, (int)Result.None);
                }
            }

            _application.OnExecuteComplete(status);
            return status;
        }

        private int ExecutePackage(BundlePackage package, int index, int count, ref ApplyRestart restart)
        {
            if (_application.OnExecutePackageBegin(package.Id, true) == Result.Cancel)
            {
                _application.OnExecutePackageComplete(package.Id, E_USEREXIT, ApplyRestart.None, (int)Result.None);
                return E_USEREXIT;
            }

            int status = S_OK;
            var packageRestart = ApplyRestart.None;
            // Progress here comes from a fixed number of timed steps, whereas Burn reports
            // progress as the package's installer sends it.
            for (int step = 0; step <= ProgressSteps && status == S_OK; step++)
            {
                if (ProgressStepDelay > 0)
                    Thread.Sleep(ProgressStepDelay);

                int percentage = step * 100 / ProgressSteps;
                int overall = (index * 100 + percentage) / count;
                if (_application.OnExecuteProgress(package.Id, percentage, overall) == Result.Cancel || _application.OnProgress(percentage, overall) == Result.Cancel)
                    status = E_USEREXIT;

                // Half way through, the files the package replaces must be free.
                if (status == S_OK && step == ProgressSteps / 2)
                    status = CheckFilesInUse(package, ref packageRestart);
            }

            if (status == S_OK && package.ExecuteStatus != S_OK)
            {
                status = package.ExecuteStatus;
                // The value the application returns from OnError is ignored here, so the package
                // simply fails, whereas Burn acts on an answer such as retry or ignore.
                _application.OnError(ErrorType.WindowsInstaller, package.Id, status, GetErrorText(status), 0, 0, new string[0], (int)Result.None);
            }

            if (status == S_OK)
            {
                bool removing = package.ExecuteAction == ActionState.Uninstall;
                package.State = removing ? PackageState.Absent : PackageState.Present;
                foreach (BundleFeature feature in package.Features)
                    feature.State = removing ? FeatureState.Absent : feature.PlannedState;
                if (package.RequiresRestart)
                    packageRestart = ApplyRestart.RestartRequired;
                if (packageRestart > restart)
                    restart = packageRestart;
            }

            _application.OnExecutePackageComplete(package.Id, status, status == S_OK ? packageRestart : ApplyRestart.None, (int)Result.None);
            return status;
        }

        /// <summary>
        /// Retry looks again; Ignore goes on and leaves the files to be replaced at the next
        /// restart; Abort or Cancel stops the installation.
        /// </summary>
        private int CheckFilesInUse(BundlePackage package, ref ApplyRestart packageRestart)
        {
            while (package.FilesInUse.Count > 0)
            {
                Result result = _application.OnExecuteFilesInUse(package.Id, package.FilesInUse.Count, package.FilesInUse.ToArray());
                switch (result)
                {
                    case Result.Retry:
                        continue;
                    case Result.Abort:
                    case Result.Cancel:
                        return E_USEREXIT;
                    default:
                        packageRestart = ApplyRestart.RestartRequired;
                        return S_OK;
                }
            }
            return S_OK;
        }

        private static string GetErrorText(int status)
        {
            Exception exception = Marshal.GetExceptionForHR(status);
            return exception == null ? string.Empty : exception.Message;
        }

        private class PackageSnapshot
        {
            private readonly PackageState _state;
            private readonly Dictionary<BundleFeature, FeatureState> _features;

            public PackageSnapshot(BundlePackage package)
            {
                Package = package;
                _state = package.State;
                _features = package.Features.ToDictionary(x => x, x => x.State);
            }

            public BundlePackage Package { get; private set; }

            public void Restore()
            {
                Package.State = _state;
                foreach (KeyValuePair<BundleFeature, FeatureState> feature in _features)
                    feature.Key.State = feature.Value;
            }
        }

        #endregion
    }
}
