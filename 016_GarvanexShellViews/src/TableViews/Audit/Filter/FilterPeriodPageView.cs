/*
 * Lays out a period filter page and, once loaded at runtime, binds its date editors, check boxes
 * and preset buttons to a FilterPeriodPageViewModel the view creates itself. Checking "From
 * beginning" or "Until now" disables the matching date editor through an action binding, and the
 * four preset buttons all run the same ApplyPeriodCommand, each with its own Period value as the
 * parameter.
 */
using System;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
	public partial class FilterPeriodPageView : GarvanexXtraUserControl, IView
	{
		public FilterPeriodPageView()
		{
			InitializeComponent();
			ViewModel = new FilterPeriodPageViewModel();
		}

		public FilterPeriodPageViewModel ViewModel { get; set; }
		
		/// <summary>
		/// Through the non-generic IView interface, assignments are ignored, so the view model can
		/// only be replaced through the typed property.
		/// </summary>
		object IView.ViewModel
		{
			get { return ViewModel; }
			set { }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// In the designer, OnLoad returns before any binding, so only the laid-out controls
			// are shown.
			if (DesignMode)
				return;

			BindViewModel();
		}

		private void BindViewModel()
		{
			ControlBindings.AddBinding(_from.DateTimeEdit, vm => vm.DateTime, ViewModel, vm => vm.From);
			ControlBindings.AddBinding(_isFromBeginning.CheckEdit, vm => vm.Checked, ViewModel, vm => vm.IsFromBeginning);

			ControlBindings.AddActionBinding(_from, ViewModel, vm => vm.IsFromBeginning,
				(c, m) =>
				{
					c.Enabled = !m.IsFromBeginning;
				});

			ControlBindings.AddBinding(_to.DateTimeEdit, vm => vm.DateTime, ViewModel, vm => vm.To);
			ControlBindings.AddBinding(_isTillNow.CheckEdit, vm => vm.Checked, ViewModel, vm => vm.IsTillNow);

			ControlBindings.AddActionBinding(_to, ViewModel, vm => vm.IsTillNow,
				(c, m) =>
				{
					c.Enabled = !m.IsTillNow;
				});

			ControlBindings.AddCommandBinding(_allTime, ViewModel.ApplyPeriodCommand, BindingOptions.WithConverterParameter, Period.AllTime);
			ControlBindings.AddCommandBinding(_lastDay, ViewModel.ApplyPeriodCommand, BindingOptions.WithConverterParameter, Period.LastDay);
			ControlBindings.AddCommandBinding(_lastWeek, ViewModel.ApplyPeriodCommand, BindingOptions.WithConverterParameter, Period.LastWeek);
			ControlBindings.AddCommandBinding(_lastMonth, ViewModel.ApplyPeriodCommand, BindingOptions.WithConverterParameter, Period.LastMonth);
		}
	}
}
