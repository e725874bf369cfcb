using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Views;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
	/// <summary>
	/// Представление расписания записи
	/// </summary>
	public class RecordingScheduleView : CsObjectView
	{
		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Конструктор
		/// </summary>
		public RecordingScheduleView()
		{
			InitializeComponent();
			ViewInfos.Add(PageViewType.Details, new ViewInfo
			{
                Text = Properties.Resources.RecordingScheduleView_Text,
				Image = ImageHelper.GetImage16(ImageType.Folder),
				Activator = () => new ViewWrapper { View = new RecordingScheduleDetailView(), Caption = Properties.Resources.RecordingScheduleView_Caption }
			});

			ViewModel = new RecordingScheduleViewModel();
		}

		/// <summary>
		/// Освобождает все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingScheduleView));
            this.SuspendLayout();
            // 
            // RecordingScheduleView
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "RecordingScheduleView";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
