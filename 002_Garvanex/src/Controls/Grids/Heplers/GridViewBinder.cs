/*
 * Wraps an existing GarvanexGridView so that columns and row filters can be set up on it from
 * code. A family of factory overloads builds GridColumnBinder objects. Each copies the binder-wide
 * header alignment, and some right-align the headers of numeric columns. AddColumn is the step
 * that scales a binder's column, inserts it into the view ahead of any auto-fill columns and
 * records it in Columns. Row visibility works by attaching CustomRowFilter handlers: a predicate
 * on the data item, a predicate on the list source index, or the default word search, which
 * SetSearchString feeds. ResetVisibility detaches these handlers, keyed on the state the Set
 * methods left behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Grids.Heplers
{
	/// <summary>
	/// Хелпер для работы с уже созданной таблицей
	/// Используется при работе с настраиваеными таблицами
	/// </summary>
	public class GridViewBinder
	{
		#region Fields

		/// <summary>
		/// Binders added through AddColumn(GridColumnBinder), exposed as Columns; check-mark
		/// binders passed to the other AddColumn overload are not recorded here.
		/// </summary>
		private readonly List<GridColumnBinder> _columnManagers = new List<GridColumnBinder>();

		/// <summary>
		/// Backs GetDefaultColumnName and only ever grows, so generated names stay unique within
		/// one binder.
		/// </summary>
		private int _columnCount;

		/// <summary>
		/// Item predicate read by GridView_CustomRowFilter; set by SetRowVisibility.
		/// </summary>
		private Func<object, bool> _getIsVisibleFunc;

		/// <summary>
		/// Index predicate read by GridView_CustomRowFilterByIndex; set by
		/// SetRowVisibilityByDataSourceRowIndex.
		/// </summary>
		private Func<int, bool> _getIsVisibleFuncByIndex;

		/// <summary>
		/// Records that the default search handler was attached, so ResetVisibility knows it must
		/// detach it.
		/// </summary>
		private bool _isSetDefaultRowVisibility;

		/// <summary>
		/// Lower-cased search words from SetSearchString; starts empty until a search string is
		/// given.
		/// </summary>
		private string[] _words = new string[] {};

		#endregion Fields

		#region C-tors

		public GridViewBinder(GarvanexGridView gridView)
		{
			GridView = gridView;

			//По умолчанию выравнивание по центру
			OverrideHorzAlignment = HorzAlignment.Center;
		}

		#endregion C-tors

		#region Properties

		/// <summary>
		/// По умолчанию у всех заголовков будет установлен такое выравнивание
		/// </summary>
		public HorzAlignment OverrideHorzAlignment { get; set; }

		public GarvanexGridView GridView { get; private set; }

		public IList<GridColumnBinder> Columns
		{
			get { return _columnManagers; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Добавление заполнительной колонки с минимальной шириной
		/// </summary>
		/// <param name="minWidth">Минимальная ширина колонки</param>
		/// <param name="propertyName">Имя привязанного свойства</param>
		public GridColumnBinder NewFillerColumn(int minWidth = 0, [Localizable(false)] string propertyName = null)
		{
			// A null propertyName is replaced by a generated column_N name, and that advances the
			// shared counter.
			return GridColumnBinder.NewFillerColumn(minWidth, propertyName ?? GetDefaultColumnName());
		}

		/// <summary>
		/// Добавление колонки
		/// </summary>
		/// <param name="columnType">Тип колонки</param>
		/// <param name="caption">Заголовок колонки</param>
		/// <param name="width">Ширина колонки</param>
		/// <param name="propertyName">Имя привязанного свойства</param>
		public GridColumnBinder NewColumn(GridColumnType columnType, string caption, int width,
			[Localizable(false)] string propertyName)
		{
			// The current OverrideHorzAlignment is copied at creation, so changing it later does
			// not affect binders already built.
			return new GridColumnBinder(columnType, caption, width, propertyName, propertyName)
			{
				OverrideHorzAlignment = OverrideHorzAlignment
			};
		}

		public GridColumnBinder UseColumn(GarvanexAutoFillGridColumn gridColumn, GridColumnType columnType,
			[Localizable(false)] string propertyName)
		{
			return new GridColumnBinder(gridColumn, columnType, propertyName)
			{
				OverrideHorzAlignment = OverrideHorzAlignment
			};
		}

		/// <summary>
		/// Wraps the typed accessor and mutator into object-based delegates; the casts run when a
		/// delegate is called and throw InvalidCastException if the row or value is not a T or
		/// TProperty. With no mutator, a null mutator is passed on.
		/// </summary>
		public GridColumnBinder NewColumn<T, TProperty>(GridColumnType columnType, string caption, int width,
			UnboundColumnType unboundColumnType,
			Func<T, TProperty> accessor, Action<T, TProperty> mutator = null)
		{
			Func<object, object> accessor2 = o => accessor((T)o);
			Action<object, object> mutator2 = mutator != null ? (o, p) => mutator((T)o, (TProperty)p) : null;

			var columnBindder = new GridColumnBinder(columnType, caption, width, unboundColumnType, GetDefaultColumnName(), accessor2, mutator2)
			{
				OverrideHorzAlignment = OverrideHorzAlignment
			};

			//Если это числовое поле, сделаем выравнивание по правой стороне заголовка
			ApplyDefaultHeaderAlignment(columnBindder, typeof(TProperty));

			return columnBindder;
		}

		/// <summary>
		/// The field name is taken from the expression through ReflectionHelpers.GetPropertyPath,
		/// so the column binds to that path.
		/// </summary>
		public GridColumnBinder NewColumn<T, TProperty>(GridColumnType columnType, string caption, int width,
			Expression<Func<T, TProperty>> propertySelector)
		{
			string fieldName = ReflectionHelpers.GetPropertyPath(propertySelector);

			var columnBinder = NewColumn(columnType, caption, width, fieldName);

			//Если это числовое поле, сделаем выравнивание по правой стороне заголовка
			ApplyDefaultHeaderAlignment(columnBinder, typeof(TProperty));

			return columnBinder;
		}

		public GridColumnBinder NewColumn(GridColumnType columnType, string caption, int width,
			UnboundColumnType unboundColumnType, string name)
		{
			return new GridColumnBinder(columnType, caption, width, unboundColumnType, name)
			{
				OverrideHorzAlignment = OverrideHorzAlignment
			};
		}

		public GridColumnBinder NewColumn(GridColumnType columnType, string caption, int width,
			UnboundColumnType unboundColumnType)
		{
			return NewColumn(columnType, caption, width, unboundColumnType, GetDefaultColumnName());
		}

		public GridColumnBinder NewColumn<TProperty>(GridColumnType columnType, string caption, int width,
			UnboundColumnType unboundColumnType)
		{
			var columnBinder = NewColumn(columnType, caption, width, unboundColumnType, GetDefaultColumnName());

			//Если это числовое поле, сделаем выравнивание по правой стороне заголовка
			ApplyDefaultHeaderAlignment(columnBinder, typeof(TProperty));

			return columnBinder;
		}

		public GridColumnBinder NewColumn<T, TProperty>(string caption, int width,
			Expression<Func<T, TProperty>> propertySelector)
		{
			string propertyName = ReflectionHelpers.GetPropertyPath(propertySelector);

			var columnBinder = NewColumn(caption, width, propertyName);

			//Если это числовое поле, сделаем выравнивание по правой стороне заголовка
			ApplyDefaultHeaderAlignment(columnBinder, typeof(TProperty));

			return columnBinder;
		}

		public GridColumnBinder UseColumn<T, TProperty>(GarvanexAutoFillGridColumn gridColumn, GridColumnType gridColumnType,
			Expression<Func<T, TProperty>> propertySelector)
		{
			string fieldName = ReflectionHelpers.GetPropertyPath(propertySelector);

			GridColumnBinder nameColumn = UseColumn(gridColumn, gridColumnType, fieldName);

			return nameColumn;
		}

		/// <summary>
		/// A text column captioned with the property's name, 200 wide.
		/// </summary>
		public GridColumnBinder NewTextColumn<T, TProperty>(Expression<Func<T, TProperty>> propertySelector)
		{
			return NewTextColumn(ReflectionHelpers.GetPropertyName(propertySelector), 200, propertySelector);
		}

		public GridColumnBinder NewTextColumn<T, TProperty>(string caption, int width,
			Expression<Func<T, TProperty>> propertySelector)
		{
			string fieldName = ReflectionHelpers.GetPropertyPath(propertySelector);

			GridColumnBinder nameColumn = NewTextColumn(caption, width, fieldName);

			return nameColumn;
		}
		/// <summary>
		/// Only int, long, short, double and float move the header to Far; decimal and nullable
		/// types such as int? do not match and keep OverrideHorzAlignment.
		/// </summary>
		private void ApplyDefaultHeaderAlignment(GridColumnBinder columnBinder, Type dataType)
		{
			if (dataType == typeof(int) || dataType == typeof(long) || dataType == typeof(short) || dataType == typeof(double) ||
				 dataType == typeof(float))
			{
				columnBinder.AlignHeaderText(HorzAlignment.Far);
			}
		}

		/// <summary>
		/// Добавление текстовой колонки
		/// </summary>
		/// <param name="caption">Заголовок колонки</param>
		/// <param name="width">Ширина колонки</param>
		/// <param name="fieldName">Имя привязанного свойства</param>
		public GridColumnBinder NewTextColumn(string caption, int width, [Localizable(false)] string fieldName)
		{
			// Text columns align both the cell and the header to Near, overriding the binder-wide
			// header default.
			return NewColumn(GridColumnType.Text, caption, width, fieldName).AlignText(HorzAlignment.Near, alignHeader: true);
		}

		/// <summary>
		/// Добавление динамической колонки
		/// Если в данной заруске управления колонки требуется текстовый вид колонки. Следует использовать
		/// AddColumnText
		/// </summary>
		/// <param name="caption">Заголовок колонки</param>
		/// <param name="width">Ширина колонки</param>
		/// <param name="fieldName">Имя привязанного свойства</param>
		public GridColumnBinder NewColumn(string caption, int width, [Localizable(false)] string fieldName)
		{
			return NewColumn(GridColumnType.Auto, caption, width, fieldName);
		}

		public GridViewBinder AddColumn(Func<GridViewBinder, GridColumnBinder> column)
		{
			// Lets a caller build and add a column in one call, e.g. AddColumn(b =>
			// b.NewTextColumn("Name", 150, "Name")).
			return AddColumn(column(this));
		}

		/// <summary>
		/// Добавление колонки в таблицу
		/// </summary>
		/// <param name="columnBinder">Колонка для добавления в таблицу</param>
		public GridViewBinder AddColumn(GridColumnBinder columnBinder)
		{
			// The width is scaled by the control's DPI factor, e.g. 200 at a factor of 1.5 becomes
			// 300; it is scaled again each time this runs.
			columnBinder.GridColumn.Width = (int)Math.Round(columnBinder.GridColumn.Width*
															GridView.GridControl.ScaleFactor.Width);

			// Counts the columns that are not auto-fill. If all of them qualify, the new column is
			// appended. Otherwise it is inserted at that count, e.g. with 3 columns whose last is
			// auto-fill, the count is 2 and the new column goes in before the filler.
			int visableCount = GridView.Columns.Count(x =>
			{
				var casted = x as GarvanexAutoFillGridColumn;
				return casted == null || !casted.IsAutoFill;
			});

			if (visableCount >= GridView.Columns.Count)
				GridView.Columns.Add(columnBinder.GridColumn);
			else
				GridView.Columns.Insert(visableCount, columnBinder.GridColumn);

			// Обновляем индексы всех колонок
			for (int i = 0; i < GridView.Columns.Count; i++)
			{
				// Each visible column gets its collection position as its VisibleIndex, so the
				// display order follows the order set by the insert above.
				DevExpress.XtraGrid.Columns.GridColumn column = GridView.Columns[i];
				if (column.Visible) column.VisibleIndex = i;
			}

			_columnManagers.Add(columnBinder);

			return this;
		}

		/// <summary>
		/// Добавление колонки в таблицу
		/// </summary>
		/// <param name="column">Колонка для добавления в таблицу</param>
		public GridViewBinder AddColumn(Func<GridViewBinder, GridCheckMarkColumnBinder> column)
		{
			// The check-mark binder is only given the view; it is neither inserted into
			// GridView.Columns nor recorded in Columns here.
			GridCheckMarkColumnBinder columnBinder = column(this);
			columnBinder.View = GridView;

			return this;
		}

		public GridCheckMarkColumnBinder NewCheckedColumn<T, TProperty>(Expression<Func<T, TProperty>> propertySelector)
		{
			string fieldName = ReflectionHelpers.GetPropertyPath(propertySelector);

			// Only the field name is set; the view is assigned later by AddColumn.
			var manager = new GridCheckMarkColumnBinder {FieldName = fieldName};

			return manager;
		}

		[Localizable(false)]
		private string GetDefaultColumnName()
		{
			// Pre-increment makes the first generated name column_1.
			return string.Format("column_{0}", ++_columnCount);
		}

		/// <summary>
		/// Установить функция определения видимости строки таблицы
		/// Используется для фильтров
		/// </summary>
		/// <param name="getIsVisibleFunc">Функция определения видимости строки</param>
		public GridViewBinder SetRowVisibility(Func<object, bool> getIsVisibleFunc)
		{
			// The handler is subscribed again on each call while the field holds only the latest
			// predicate, so repeated calls run the handler more than once per row.
			_getIsVisibleFunc = getIsVisibleFunc;
			GridView.CustomRowFilter += GridView_CustomRowFilter;

			return this;
		}

		public GridViewBinder SetRowVisibilityByDataSourceRowIndex(Func<int, bool> getIsVisibleFuncByIndex)
		{
			// Same pattern as SetRowVisibility, but the predicate receives the list source row
			// index instead of the item.
			_getIsVisibleFuncByIndex = getIsVisibleFuncByIndex;
			GridView.CustomRowFilter += GridView_CustomRowFilterByIndex;

			return this;
		}

		/// <summary>
		/// Установить поведение отображения строк по умолчанию
		/// </summary>
		public GridViewBinder SetDefaultRowVisibility()
		{
			_isSetDefaultRowVisibility = true;
			GridView.CustomRowFilter += GridView_CustomRowFilterDefault;

			return this;
		}

		public GridViewBinder ResetVisibility()
		{
			// Each handler is detached only if the state its Set method left shows it was
			// attached; only the index predicate is cleared to null here.
			if (_isSetDefaultRowVisibility)
				GridView.CustomRowFilter -= GridView_CustomRowFilterDefault;
			if (_getIsVisibleFuncByIndex != null)
				GridView.CustomRowFilter -= GridView_CustomRowFilterByIndex;
			_getIsVisibleFuncByIndex = null;
			if (_getIsVisibleFunc != null)
				GridView.CustomRowFilter -= GridView_CustomRowFilter;

			return this;
		}

		private void GridView_CustomRowFilterDefault(object sender, RowFilterEventArgs e)
		{
			// A row already hidden stays hidden, so this handler can only narrow what is shown.
			if (!e.Visible) return;
			e.Visible = GetIsVisible(e.ListSourceRow);
			// Handled is set only when the row is hidden, leaving visible rows to the grid's other
			// filtering.
			e.Handled = !e.Visible;
		}

		private bool GetIsVisible(int index)
		{
			// Converts the list source index to a row handle, because display text is read by
			// handle.
			int rowHandle = GridView.GetRowHandle(index);

			// Collects the display text of every visible column for the row and leaves the
			// matching against _words to SearchHelpers.GetIsVisibleAll.
			return SearchHelpers.GetIsVisibleAll(
				GridView.Columns
					.Where(x => x.Visible)
					.Select(column => GridView.GetRowCellDisplayText(rowHandle, column)).ToList(),
				_words);
		}

		private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
		{
			if(!e.Visible) return;
			// The view's DataSource must implement IList, otherwise this cast throws
			// InvalidCastException.
			var arg1 = (GridView)sender;
			System.Collections.IList gridList = (System.Collections.IList)arg1.DataSource;
			object item = gridList[e.ListSourceRow];

			e.Visible = _getIsVisibleFunc(item);
			e.Handled = !e.Visible;
		}

		public IList<string> SearchWords
		{
			get { return _words; }
		}

		public void SetSearchString(string searchString)
		{
			// Trimmed, lower-cased and split on single spaces; e.g. " Foo  Bar " becomes "foo",
			// "", "bar", because a double space leaves an empty word. A null string throws.
			_words = searchString.Trim().ToLower().Split(' ');
			// Refreshing the data source makes the grid run its row filters again with the new
			// words.
			GridView.GridControl.SafeInvoke(() => GridView.GridControl.RefreshDataSource());
		}

		private void GridView_CustomRowFilterByIndex(object sender, RowFilterEventArgs e)
		{
			if (!e.Visible)
				return;

			e.Visible = _getIsVisibleFuncByIndex(e.ListSourceRow);
			e.Handled = !e.Visible;
		}

		public GridColumn GetColumn<T, TProperty>(Expression<Func<T, TProperty>> propertySelector)
		{
			string propertyName = ReflectionHelpers.GetPropertyPath(propertySelector);

			// Finds only a column whose field name matches the path built from the expression.
			GridColumn column = GridView.Columns[propertyName];

			return column;
		}

		public GridColumn GetColumn([Localizable(false)] string propertyName)
		{
			GridColumn column = GridView.Columns[propertyName];

			return column;
		}



		public IEnumerable<Func<object, string>> GetSearchableColumnTextDelegates()
		{
			// Returns an empty sequence while the data controller has no columns, e.g. before a
			// data source is bound. Otherwise it yields lazily, in VisibleIndex order, one
			// formatter per visible searchable column that has a SearchFormatter. Each reads the
			// item's value through the column's property descriptor and formats it with
			// SearchFormat.
			if (GridView.DataController.Columns.Count > 0)
				return Columns.Where(c => c.GridColumn.Visible && c.GridColumn.IsSearchable && c.GridColumn.SearchFormatter != null)
					.OrderBy(c => c.GridColumn.VisibleIndex)
					.Select(c => new Func<object, string>(x => c.GridColumn.SearchFormatter.Format(c.GridColumn.SearchFormat, GridView.DataController.Columns[c.GridColumn.FieldName].PropertyDescriptor.GetValue(x))));
			return Enumerable.Empty<Func<object, string>>();
		}

		#endregion Methods
	}
}
