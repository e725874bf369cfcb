using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Garvanex.Data;
using Garvanex.Data.AuditRecords;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews.Shared.Audit;
using CentralServer;
using CentralServer.Audit;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// Audit policy view model
    /// </summary>
    public class AuditPolicyViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, IEventFilterViewModel
    {
        private CentralServer.Server _resource;
        private Policies _policies;
        private int _maxDays;
        private int _maxRecords;
        private SortedSet<EventType> _originalEventTypes;

        /// <summary>
        /// Initialize new instance of the <see cref="AuditPolicyViewModel" /> class.
        /// </summary>
        public AuditPolicyViewModel()
        {
            // Only these four classes are offered to the shared event filter, since ShowClasses is
            // always true.
            Classes = new List<EventClass> { EventClass.ApplicationEvents, EventClass.ConsoleEvents, EventClass.ServerEvents, EventClass.ClientEvents };
            Events = new BindingList<EventType>();
            Events.ListChanged += Events_ListChanged;

            // Zero is allowed; the form's own description treats 0 days as unlimited.
            AddValidationRule(() => MaxDays, () => this, x => ValidationHelpers.IsInRange(x.MaxDays, 0, Int32.MaxValue), x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, Int32.MaxValue));
            AddValidationRule(() => MaxRecords, () => this, x => ValidationHelpers.IsInRange(x.MaxRecords, ServerAuditPolicy.LimitMinRecordsToHold, ServerAuditPolicy.LimitMaxRecordsToHold), x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, ServerAuditPolicy.LimitMinRecordsToHold, ServerAuditPolicy.LimitMaxRecordsToHold));

            // The event list has no TrackChanges attribute, so its changes are detected by
            // comparing ignored sets in GetIsSelectionChanged.
            RegisterGetIsChangedDelegate(GetIsSelectionChanged);
        }

        /// <summary>
        /// Gets value indicating whether resource has policies.
        /// </summary>
        public bool HasPolicies { get { return _policies != null; } }

        /// <summary>
        /// Gets the list of event classes
        /// </summary>
        public IList<EventClass> Classes { get; private set; }

        /// <summary>
        /// Gets the list of events
        /// </summary>
        public BindingList<EventType> Events { get; private set; }

        /// <summary>
        /// Gets or sets the maximum days to store.
        /// </summary>
        [TrackChanges]
        public int MaxDays
        {
            get { return _maxDays; }
            set { SetProperty2(ref _maxDays, value); }
        }

        /// <summary>
        /// Gets or sets the maximum records to store.
        /// </summary>
        [TrackChanges]
        public int MaxRecords
        {
            get { return _maxRecords; }
            set { SetProperty2(ref _maxRecords, value); }
        }

        /// <summary>
        /// Gets value indicating whether events filter should display classes
        /// </summary>
        public bool ShowClasses { get { return true; } }

        /// <summary>
        /// Set the object that will be bound.
        /// </summary>
        /// <param name="resource">Resource which policies should be loaded.</param>
        /// <param name="response">The response object or null if none is available.</param>
        public void Load(ICSObject resource, ObjectResult response)
        {
            // Save compares its argument with this clone by reference, never with the instance
            // passed in here.
            _resource = (CentralServer.Server)((ICloneable)resource).Clone();
            // Reuses the parent's Policies object so every page edits one shared instance.
            // SingleOrDefault throws if the parent holds more than one.
            Policies policies = (Policies)ParentViewModel.Objects.SingleOrDefault(x => x.ObjectType == CSObjectTypes.Policies);

            if (policies != null)
            {
                // Policies object exists in the parent's object list.
                _policies = policies;
            }
            else if (response != null)
            {
                _policies = response.GetCsObjects<Policies>().FirstOrDefault();

                if (_policies != null)
                {
                    // Add the new object to the parent's updates list.
                    ParentViewModel.Objects.Add(_policies);
                }
            }

            // Clear and Add raise no per-item ListChanged, so UpdateState runs once at the end.
            using (Events.SuspendListChangedEvents(true))
            {
                Events.Clear();

                // Events holds the recorded types: every known type except Application, minus
                // those the policy ignores. Without policies, all of them are listed and the
                // limits keep their previous values.
                SortedSet<EventType> events = new SortedSet<EventType>(AuditEventHelpers.EventInfoMap.Keys);
                events.Remove(EventType.Application);

                // Snapshot of the ignored set at load. It is sorted so that SequenceEqual can
                // compare it by order.
                _originalEventTypes = new SortedSet<EventType>();
                if (_policies != null)
                {
                    ServerAuditPolicy policy = _policies.GetAuditPolicy();
                    foreach (EventType eventType in policy.IgnoredEvents)
                    {
                        _originalEventTypes.Add(eventType);
                        events.Remove(eventType);
                    }

                    MaxDays = policy.MaxDaysToHold;
                    MaxRecords = policy.MaxRecordsToHold;
                }

                foreach (EventType e in events)
                {
                    Events.Add(e);
                }
            }
            
            // Must follow the property sets above, or the loaded values would count as user edits.
            ResetChanges();

            UpdateState();
        }

        /// <summary>
        /// Update the object that's bound.
        /// </summary>
        /// <param name="resource">Resource which policies should be saved.</param>
        /// <param name="request">The request that results will be saved to.</param>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            // Do not save being changed resource, not the resource we were loaded from.
            if (ReferenceEquals(resource, _resource))
            {
                return;
            }

            if (_policies != null)
            {
                ServerAuditPolicy auditPolicy = _policies.GetAuditPolicy();
                // The ignored list is rebuilt as the complement of Events. Types outside
                // EventInfoMap are dropped, and Application is never stored.
                auditPolicy.IgnoredEvents.Clear();

                SortedSet<EventType> events = new SortedSet<EventType>(Events);
                foreach (EventType eventType in AuditEventHelpers.EventInfoMap.Keys)
                {
                    if (eventType != EventType.Application && !events.Contains(eventType))
                    {
                        auditPolicy.IgnoredEvents.Add(eventType);
                    }
                }

                auditPolicy.MaxDaysToHold = MaxDays;
                auditPolicy.MaxRecordsToHold = MaxRecords;

                _policies.SetAuditPolicy(auditPolicy);

                // Another page sharing the same Policies object may already have added it, so it
                // is added only once.
                UpdateRequestObject policies = request.UpdateRequestObjects.FirstOrDefault(x => ReferenceEquals(x.CSObject, _policies));
                if (policies == null)
                {
                    request.UpdateRequestObjects.Add(_policies.ToUpdateRequestObject());
                }
            }
        }

        /// <summary>
        /// Checking or unchecking an event in the filter refreshes validity and change state.
        /// </summary>
        private void Events_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Gets value indicating whether selected events changed.
        /// </summary>
        /// <returns>True if changed, otherwise false</returns>
        private bool GetIsSelectionChanged()
        {
            // Builds the current ignored set the same way Load does. Example: known types A, B, C,
            // initially ignored {B}, Events {A, C}. Removing C gives {B, C}, which differs from
            // {B}, so the page is changed.
            SortedSet<EventType> selectedEvents = new SortedSet<EventType>(AuditEventHelpers.EventInfoMap.Keys);
            selectedEvents.Remove(EventType.Application);
            foreach (EventType eventType in Events)
            {
                selectedEvents.Remove(eventType);
            }

            return !_originalEventTypes.SequenceEqual(selectedEvents);
        }
    }
}
