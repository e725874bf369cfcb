/*
 * Lets a behavior of type TBehavior be attached or detached from XAML by setting the boolean
 * attached property IsAttached. A change to that property reaches OnIsAttachedChanged, which
 * searches the element's behavior collection for an instance of exactly TBehavior. It then adds a
 * new instance or removes the one it found.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;

namespace CSM.Common
{
	public class AttachableBehavior<TDependencyObject, TBehavior>: Behavior<TDependencyObject> where TDependencyObject: DependencyObject where TBehavior: Behavior<TDependencyObject>, new()
	{
		public static DependencyProperty IsAttachedProperty = DependencyProperty.RegisterAttached("IsAttached", typeof(bool), typeof(AttachableBehavior<TDependencyObject, TBehavior>),
																								   new FrameworkPropertyMetadata(false, OnIsAttachedChanged));

		public static bool GetIsAttached(TDependencyObject obj)
		{
			return (bool)obj.GetValue(IsAttachedProperty);
		}

		public static void SetIsAttached(TDependencyObject obj, bool value)
		{
			obj.SetValue(IsAttachedProperty, value);
		}

		public bool IsAttached
		{
			get { return (bool)GetValue(IsAttachedProperty); }
			set { SetValue(IsAttachedProperty, value); }
		}

		static void OnIsAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var behaviors = Interaction.GetBehaviors(d);
			// Compares the exact runtime type, so a subclass of TBehavior does not count as
			// already attached.
			var typedBehavior = behaviors.FirstOrDefault(b => b.GetType() == typeof(TBehavior));

			if((bool)e.NewValue)
			{
				// Throws when an instance was already added by other means, for example directly
				// in the behaviors collection.
				if(typedBehavior != null)
					throw new InvalidOperationException(string.Format("Behavior of type {0} already attached", typeof(TBehavior).FullName));

				behaviors.Add(new TBehavior());
			}
			else
			{
				if(typedBehavior != null)
					behaviors.Remove(typedBehavior);
			}
		}
	}
}
