using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using System.ComponentModel;

namespace Garvanex.Controls.BaseUserControls
{
	/// <summary>
	/// Стандартный лейбл, который выводит надпись и описание к ней.
	/// </summary>
	public partial class DetailedLabel : XtraUserControl
	{
		#region Constructor
		
		/// <summary>
		/// Creates new instance of <see cref="DetailedLabel"/>.
		/// </summary>
		public DetailedLabel()
		{
			// Both labels dock to Top and the caption is added last, so it sits above the
			// description; swapping the Controls.Add calls swaps them.
			InitializeComponent();
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Получает или устанавливает описание лейбла.
		/// </summary>
		[UsedImplicitly]
		[Localizable(true)]
		public string Description
		{
			get { return _descriptionLabel.Text; }
			// The description label auto-sizes vertically, so longer text makes it taller.
			set { _descriptionLabel.Text = value; }
		}

		/// <summary>
		/// Получает или устанавливает заголовок лейбла.
		/// </summary>
		[UsedImplicitly]
		[Localizable(true)]
		public string Caption
		{
			get { return _captionLabel.Text; }
			set { _captionLabel.Text = value; }
		}

		/// <summary>
		/// Получает описательный лейбл.
		/// </summary>
		public LabelControl DescriptionLabel
		{
			get { return _descriptionLabel; }
		}

		/// <summary>
		/// Получает заголовочный лейбл.
		/// </summary>
		public LabelControl CaptionLabel
		{
			get { return _captionLabel; }
		}

		/// <summary>
		/// Получает или устанавливает значение определяющее видимость описательного лейбла.
		/// </summary>
		[UsedImplicitly]
		[DefaultValue(true)]
		public bool IsDescriptionVisible
		{
			// Visible reads false while this control or a parent is hidden, so this can differ
			// from the last value set.
			get { return _descriptionLabel.Visible; }
			set { _descriptionLabel.Visible = value; }
		}

		/// <summary>
		/// Получает или устанавливает значение определяющее видимость заголовка.
		/// </summary>
		[UsedImplicitly]
		[DefaultValue(true)]
		public bool IsCaptionVisible
		{
			get { return _captionLabel.Visible; }
			set { _captionLabel.Visible = value; }
		}

		#endregion
	}
}
