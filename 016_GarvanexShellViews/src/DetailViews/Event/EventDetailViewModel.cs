/*
 * Abstract page view model for editing an event's type, title and source resource. Load casts the
 * object to Event, marks it new when its Id is negative, looks up the source in the session cache
 * by SourceId and takes the title. Save writes the event type, source id and title back onto the
 * Event. EventType is read and written through the parent EventViewModel rather than stored here.
 * The change-source command runs only while the event is new and replaces Source when
 * Utils.SelectEventSource returns true.
 */
namespace Garvanex.Shell.Views.DetailViews.Event
{
	using System.Drawing;
	using System.Linq.Expressions;
	using System.Runtime.CompilerServices;
	using Garvanex.Infrastructure.Annotations;
	using Garvanex.Infrastructure.Bindings;
	using Garvanex.Infrastructure.Bindings.Commands;
	using Garvanex.Shell.Helpers;
	using Garvanex.Shell.Properties;
	using Garvanex.Shell.Views.Common;
	using CentralServer;

	using Garvanex.Controls.Grids.Heplers;

	public abstract class EventDetailViewModel : TitleProviderResourcePageViewModel, ICSObjectPageViewModel
	{

		readonly HardCommand _changeTargetCommand;
		readonly Garvanex.Infrastructure.Validation.UseOption _sourceUse;

		protected readonly EventTypes _eventType;
		
		protected IResource _source;
		protected ICSObject Resource;

		protected EventDetailViewModel(EventTypes eventType, Garvanex.Infrastructure.Validation.UseOption targetUse)
		{
			_eventType = eventType;
			_sourceUse = targetUse;

			TrackChanges(() => _source);
			TrackChanges(() => ViewTitle);

			RegisterProperty<EventDetailViewModel, Image>(x => x.SourceImage);
			RegisterProperty<EventDetailViewModel, string>(x => x.SourceTitle);

			AddValidationRule(() => EventType, () => this, x => x.EventType != null, x => Resources.EventDetailViewModel_EventTtypeField_Error);
			AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => Resources.EventDetailViewModel_TitleField_Error);
			// The source rule is added only for Required, so an Optional source may stay empty.
			if (targetUse == Garvanex.Infrastructure.Validation.UseOption.Required)
				AddValidationRule(() => SourceTitle, () => this, x => x.Source != null, x => Resources.EventDetailViewModel_SourceField_Error);

			_changeTargetCommand = new HardCommand(ExecuteChangeTargetCommand, CanExecuteChangeTargetCommand);
		}

		public bool IsNew { get; protected set; }

		public object EventType
		{
			get
			{
				// Returns null while no parent is attached; otherwise the parent's value passes
				// through ConvertToObjectWithDefault with EventTypes.None.
				return ParentViewModel == null ? null : ((EventViewModel)ParentViewModel).EventType.ConvertToObjectWithDefault(EventTypes.None);
			}
			// A null value is stored as EventTypes.None; the setter casts ParentViewModel to
			// EventViewModel without a null check.
			[UsedImplicitly]
			set
			{
				((EventViewModel)ParentViewModel).EventType = (EventTypes)(value ?? EventTypes.None);
			}
		}

		public Image SourceImage
		{
			get { return _source == null ? null : _source.GetImage16(); }
		}

		public string SourceTitle
		{
			get { return _source == null ? Resources.EventDetailViewModel_SourcetTitle_Empty : _source.GetDisplayTitle(); }
		}

		public ICommand ChangeTargetCommand
		{
			get { return _changeTargetCommand; }
		}

		public IResource Source
		{
			get
			{
				return _source;
			}
			set
			{
				// With UseOption.None every assignment is ignored; OnSourceChanged and UpdateState
				// run only when SetProperty returns true.
				if (_sourceUse != Garvanex.Infrastructure.Validation.UseOption.None && SetProperty(ref _source, value))
				{
					OnSourceChanged();
					UpdateState();
				}
			}
		}

		protected virtual void OnSourceChanged()
		{

		}

		protected virtual bool CanExecuteChangeTargetCommand()
		{
			return IsNew;
		}

		protected virtual void ExecuteChangeTargetCommand()
		{
			IResource source = Source;
			// Works on a local copy so Source is assigned, through its setter, only when the call
			// returns true.
			var result = Utils.SelectEventSource(ref source, _eventType, _sourceUse);
			if (result)
			{
				Source = source;
			}
		}

		public virtual void Load(ICSObject resource, ObjectResult response)
		{
			Resource = resource;
			var eventT			=	(Event)Resource;

			// Example: Id -1 makes IsNew true, enabling the change-source command and auto title;
			// Id 5 leaves both off.
			IsNew				=	eventT.Id < 0;
			IsAutoTitle			=	IsNew;

			// Sets the field directly, so OnSourceChanged and UpdateState do not run during load;
			// SourceId 0 means no source.
			_source				=	eventT.SourceId != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<Resource>(eventT.SourceId) : null;


			ViewTitle			= eventT.Title;

			ResetChanges();
		}

		public virtual void Save(ICSObject resource, UpdateRequest request)
		{
			var eventT				= (Event)resource;
			eventT.EventType		= _eventType;
			// Writes 0 for no source, the same value Load reads as empty.
			eventT.SourceId			= _source == null ? 0 : _source.Id;
			eventT.Title			= ViewTitle;
		}

		protected override void OnActivating()
		{
			// Raises a change for EventType on activation because its value lives in the parent
			// view model.
			OnPropertyChanged(() => EventType);
			UpdateState();
		}
	}
}
