using System;
using System.Linq.Expressions;
using Garvanex.Controls.Grids.CustomGrid;

namespace Garvanex.Controls.Grids.Heplers
{
	/// <summary>
	/// Binder of a grid whose rows are of type T: columns are named by a selector on T alone, and
	/// AddColumn hands this typed binder to the column delegate.
	/// </summary>
	public class GridViewBinder<T> : GridViewBinder
	{
		public GridViewBinder(GarvanexGridView gridView)
			: base(gridView)
		{
		}

		public GridViewBinder<T> AddColumn(Func<GridViewBinder<T>, GridColumnBinder> column)
		{
			base.AddColumn(column(this));
			return this;
		}

		public new GridViewBinder<T> AddColumn(GridColumnBinder columnBinder)
		{
			base.AddColumn(columnBinder);
			return this;
		}

		public GridColumnBinder NewColumn<TProperty>(string caption, int width, Expression<Func<T, TProperty>> expression)
		{
			return NewColumn<T, TProperty>(caption, width, expression);
		}

		public GridColumnBinder NewColumn<TProperty>(Expression<Func<T, TProperty>> expression, string caption, int width)
		{
			return NewColumn<T, TProperty>(caption, width, expression);
		}

		public GridColumnBinder NewColumn<TProperty>(GridColumnType columnType, string caption, int width, Expression<Func<T, TProperty>> expression)
		{
			return NewColumn<T, TProperty>(columnType, caption, width, expression);
		}

		public GridColumnBinder NewTextColumn<TProperty>(string caption, int width, Expression<Func<T, TProperty>> expression)
		{
			return NewTextColumn<T, TProperty>(caption, width, expression);
		}

		public GridColumnBinder NewTextColumn<TProperty>(Expression<Func<T, TProperty>> expression, string caption, int width)
		{
			return NewTextColumn<T, TProperty>(caption, width, expression);
		}
	}
}
