/*
 * Registers a single Details page for a recording schedule and adds the RecordingSchedule type to
 * the object request after the base class fills it.
 */
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
	/// <summary>
	/// Модель представления расписания записи
	/// </summary>
	public class RecordingScheduleViewModel : ResourceViewModel<CentralServer.RecordingSchedule>
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public RecordingScheduleViewModel()
		{
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
		}

		protected override void FillObjectRequestEx(ObjectRequestEx request)
		{
            base.FillObjectRequestEx(request);
            // Adds the type after the base call has populated the request.
            request.ObjectTypes.Add(CSObjectTypes.RecordingSchedule);
		}
	}
}
