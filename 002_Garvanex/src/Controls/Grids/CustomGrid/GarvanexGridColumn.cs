/*
 * Extends the DevExpress grid column with settings for custom sorting, display and search
 * formatting, searchability and a cap on best-fit width. Each setter stores its value and then
 * calls OnChanged, so the column reports every change. Search settings fall back to display
 * settings: SearchFormatter returns DisplayFormatter when no search formatter is set.
 */
namespace Garvanex.Controls.Grids.CustomGrid
{
  using System.Collections;
  using Garvanex.Infrastructure.Tools.Formatters;

  using DevExpress.XtraGrid;
  using DevExpress.XtraGrid.Columns;
  using ICustomFormatter = System.ICustomFormatter;

  public class GarvanexGridColumn : GridColumn
  {
    private IComparer _customComparer;
    private ColumnSortMode _customSortMode = ColumnSortMode.Value;
    /// <summary>
    /// Columns start with a DefaultFormatter, so DisplayFormatter is non-null until a caller
    /// assigns null.
    /// </summary>
    private ICustomFormatter _displayFormatter = new DefaultFormatter();
    private bool _isSearchable = true;
    /// <summary>
    /// Each new column copies the static default that holds when it is constructed. Later changes
    /// to DefaultMaxBestFitWidth do not reach existing columns.
    /// </summary>
    private int _maxBestFitWidth = DefaultMaxBestFitWidth;
    private string _searchFormat;
    private ICustomFormatter _searchFormatter;

    public static int DefaultMaxBestFitWidth
    {
      get;
      set;
    }

    public IComparer CustomComparer
    {
      get { return _customComparer; }
      set
      {
        _customComparer = value;
        OnChanged();
      }
    }

    public ColumnSortMode CustomSortMode
    {
      get { return _customSortMode; }
      set
      {
        _customSortMode = value;
        OnChanged();
      }
    }

    public ICustomFormatter DisplayFormatter
    {
      get { return _displayFormatter; }
      set
      {
        _displayFormatter = value;
        OnChanged();
      }
    }

    public bool IsSearchable
    {
      get { return _isSearchable; }
      set
      {
        _isSearchable = value;
        OnChanged();
      }
    }

    public int MaxBestFitWidth
    {
      get { return _maxBestFitWidth; }
      set
      {
        _maxBestFitWidth = value;
        OnChanged();
      }
    }

    public string SearchFormat
    {
      get
      {
        // SearchFormat is returned only while a search formatter is set. Otherwise the display
        // format string is returned if it is non-empty, and null if not. For example, with no
        // search formatter and a FormatString of "N2", the result is "N2" even if SearchFormat was
        // assigned.
        if (_searchFormatter != null) return _searchFormat;
        if (!string.IsNullOrEmpty(DisplayFormat.FormatString)) return DisplayFormat.FormatString;
        return null;
      }
      set
      {
        _searchFormat = value;
        OnChanged();
      }
    }

    public ICustomFormatter SearchFormatter
    {
      get { return _searchFormatter ?? _displayFormatter; }
      set
      {
        _searchFormatter = value;
        OnChanged();
      }
    }
  }
}
