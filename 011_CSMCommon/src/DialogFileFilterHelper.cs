using System;
using System.Linq;
using System.Text;

namespace CSM.Common
{
	public static class DialogFileFilterHelper
	{
		// see also: http://msdn.microsoft.com/en-us/library/microsoft.win32.filedialog.filter.aspx

		/// <summary>
		/// Creates file filter for OpenFileDialog/SaveFileDialog from given argumens. Length of arguments must be even. For each
		/// couple of arguments first is filter description and second is file mask. For example:
		/// <code>
		///	var filter = DialogFileFilterHelper.CreateFilter(QQQ.JpegFiles, "*.jpe;*.jpeg", QQQ.BmpFiles, "*.bmp");
		/// var dlg = new SaveFileDialog {Filter = filter};
		/// if (dlg.ShowDialog() == true) ...
		/// </code>
		/// </summary>
		/// <param name="values">Filter descriptions and corresponding masks.</param>
		public static string CreateFilter(params string[] values)
		{
			// The arguments must come in description/mask pairs.
			if(values.Length % 2 != 0)
				throw new ArgumentOutOfRangeException();

			var sb = new StringBuilder();
			for(int i = 0; i < values.Length / 2; ++i)
			{
				if(i > 0)
					sb.Append('|');

				string description = values[i * 2];
				sb.Append(description);

				string masks = values[i * 2 + 1];
				if(string.IsNullOrWhiteSpace(masks))
					throw new ArgumentOutOfRangeException();

				// Each mask must contain a dot and no commas, because commas are used in the
				// displayed list. For example "*.jpe;*.jpeg" is shown as "(*.jpe,*.jpeg)".
				if(!masks.Contains('.') || masks.Contains(','))
					throw new ArgumentOutOfRangeException();

				sb.AppendFormat(" ({0})", masks.Replace(';', ','));
				sb.AppendFormat("|{0}", masks);
			}

			return sb.ToString();
		}
	}
}
