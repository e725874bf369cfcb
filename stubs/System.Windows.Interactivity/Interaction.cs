// Stand-in for System.Windows.Interactivity: the behaviors of an object, kept in an attached property.
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
	/// <summary>
	/// A plain Collection here, while the library's collection is freezable, so this one can't be
	/// frozen or cloned.
	/// </summary>
	public sealed class BehaviorCollection : Collection<Behavior>
	{
		readonly DependencyObject _owner;

		internal BehaviorCollection(DependencyObject owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, Behavior item)
		{
			item.Attach(_owner);
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].Detach();
			base.RemoveItem(index);
		}

		protected override void SetItem(int index, Behavior item)
		{
			this[index].Detach();
			item.Attach(_owner);
			base.SetItem(index, item);
		}

		protected override void ClearItems()
		{
			foreach(var behavior in this)
				behavior.Detach();
			base.ClearItems();
		}
	}

	public static class Interaction
	{
		static readonly DependencyProperty BehaviorsProperty =
			DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

		public static BehaviorCollection GetBehaviors(DependencyObject obj)
		{
			if(obj == null)
				throw new ArgumentNullException("obj");

			var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
			if(behaviors == null)
			{
				behaviors = new BehaviorCollection(obj);
				obj.SetValue(BehaviorsProperty, behaviors);
			}
			return behaviors;
		}
	}
}
