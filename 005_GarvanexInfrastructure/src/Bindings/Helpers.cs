/*
 * Static helpers for WinForms binding code. They give a shortcut to per-list ListChanged
 * suspension and search the control tree by data binding, by focus, by point or cursor, and by
 * ancestor type. They also wrap SynchronizationContext Post and Send so that
 * InvalidAsynchronousStateException is swallowed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings
{
	public static class Helpers
	{
		public static IDisposable SuspendListChangedEvents<T>(this BindingList<T> bindingList, bool update = true)
		{
			return BindingListMonitorManager<T>.SuspendListChangedEvents(bindingList, update);
		}

		/// <summary>
		/// NOTE RELATED : http://stackoverflow.com/questions/14582871/are-the-binding-manager-and-the-bindingcollection-per-data-source-or-per-object
		/// </summary>
		/// <param name="controls"></param>
		/// <param name="dataSource">e.g. myWinformForm</param>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public static Control FindControlBoundToProperty(Control.ControlCollection controls, object dataSource, string propertyName)
		{
			foreach (Control uiControl in controls)
			{
				// Descendants are searched before the control itself, so the deepest matching
				// control is returned.
				var subControl = FindControlBoundToProperty(uiControl.Controls, dataSource, propertyName);
				if (subControl != null)
				{
					return subControl;
				}

				var bindings = uiControl.DataBindings.Cast<Binding>();

				// A match needs the binding manager's current item to be the same object as
				// dataSource and the bound field name to equal propertyName exactly.
				if (bindings.Any(b => b.BindingManagerBase != null
									  && b.BindingManagerBase.Current == dataSource
									  && b.BindingMemberInfo.BindingField == propertyName))
				{
					return uiControl;
				}
			}
			return null;
		}

		public static Control FindActiveControl(this IContainerControl container)
		{
			// Follows ActiveControl through nested containers until it reaches a non-container or
			// a container with none; returns null when the top container has no active control.
			var activeControl = container.ActiveControl;

			while (container.ActiveControl != null)
			{
				activeControl = container.ActiveControl;

				container = activeControl as IContainerControl;
				if (container == null)
				{
					break;
				}
			}

			return activeControl;
		}


		public static Control FindControlAtPoint(this Control container, System.Drawing.Point pos)
		{
			foreach (Control child in container.Controls)
			{
				if (child.Visible)
				{
					if (child.Bounds.Contains(pos))
					{
						// The point is shifted into the child's coordinates, so (50,40) over a
						// child at Left 10, Top 5 becomes (40,35). The first visible child in
						// Controls order that contains it wins, and the deepest hit is returned.
						return FindControlAtPoint(child, new System.Drawing.Point(pos.X - child.Left, pos.Y - child.Top))
							   ?? child;
					}
				}
			}

			return null;
		}

		public static Control FindControlAtCursor(this Form form)
		{
			var pos = Cursor.Position;
			if (!form.Bounds.Contains(pos))
			{
				return null;
			}

			// Cursor.Position is in screen coordinates, so it is converted to the form's client
			// coordinates before the search.
			return FindControlAtPoint(form, form.PointToClient(pos));
		}


		public static T FindParent<T>(this Control control) where T : class
		{
			// The control itself is never tested; the walk starts at its parent and returns null
			// past the top-level ancestor.
			while (true)
			{
				if (control.Parent == null)
				{
					return null;
				}

				var parent = control.Parent as T;
				if (parent != null)
				{
					return parent;
				}
				control = control.Parent;
			}
		}

		public static void Post(this SynchronizationContext synchronizationContext, Action action)
		{
			try
			{
				synchronizationContext.Post(x => action(), null);
			}
			catch (InvalidAsynchronousStateException)
			{
				// http://stackoverflow.com/questions/198569/why-obj-control-invokerequired-return-false
			}
		}

		public static void Send(this SynchronizationContext synchronizationContext, Action action)
		{
			try
			{
				synchronizationContext.Send(x => action(), null);
			}
			catch (InvalidAsynchronousStateException)
			{
				// http://stackoverflow.com/questions/198569/why-obj-control-invokerequired-return-false
			}
		}

		public static TResult Send<TResult>(this SynchronizationContext synchronizationContext, Func<TResult> func, TResult result = default(TResult))
		{
			try
			{
				// Send runs func synchronously, so result is assigned before the return; if the
				// context throws InvalidAsynchronousStateException the caller gets the supplied
				// default instead.
				synchronizationContext.Send(x => result = func(), null);
			}
			catch (InvalidAsynchronousStateException)
			{
				// http://stackoverflow.com/questions/198569/why-obj-control-invokerequired-return-false
			}

			return result;
		}
	}
}
