// Stand-in for System.Windows.Interactivity: a behavior attached to one dependency object.
namespace System.Windows.Interactivity
{
	public abstract class Behavior : DependencyObject
	{
		public DependencyObject AssociatedObject { get; private set; }

		internal void Attach(DependencyObject dependencyObject)
		{
			// Reattaching to its own object throws here; the library ignores it.
			if(AssociatedObject != null)
				throw new InvalidOperationException();

			AssociatedObject = dependencyObject;
			OnAttached();
		}

		internal void Detach()
		{
			OnDetaching();
			AssociatedObject = null;
		}

		protected virtual void OnAttached() { }

		protected virtual void OnDetaching() { }
	}

	public abstract class Behavior<T> : Behavior where T : DependencyObject
	{
		public new T AssociatedObject
		{
			get { return (T)base.AssociatedObject; }
		}
	}
}
