/*
 * Pairs one manage-archive request with the grid row it concerns, and re-raises each progress
 * callback it receives as the ManageArchiveProgress event.
 */
using System;
using Clt;
using Clt.DomainResources;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
	/// <summary>
	/// Handler used to delete the protected intervals.
	/// </summary>
	public class ManagedManageArchiveHandler : IManagedManageArchiveHandler
	{
		public readonly ManageArchiveRequest Request;
		public readonly ProtectedIntervalGridItem SourceItem;

		public ManagedManageArchiveHandler(ProtectedIntervalGridItem sourceItem, ManageArchiveRequest request)
		{
			SourceItem = sourceItem;
			Request = request;
		}

		public void OnManageArchiveProgress(ManageArchiveHandlerArgs args)
		{
			// The delegate is copied first so that a subscriber removed between the null check and
			// the call cannot make the invocation fail.
			var temp = ManageArchiveProgress;
			if (temp != null)
			{
				temp(this, args);
			}
		}

		public event EventHandler<ManageArchiveHandlerArgs> ManageArchiveProgress;
	}
}
