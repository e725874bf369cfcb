/*
 * Walks the WPF visual tree. FindAncestor climbs parent links until a node of the requested type
 * appears, returning null at the top. FindChild searches descendants for the first node of a type,
 * optionally with a given Name.
 */
using System.Windows;
using System.Windows.Media;

namespace CSM.Common.Extensions {
	public static class VisualTreeExtensions {
		public static T FindAncestor<T>( DependencyObject dependencyObject ) where T : DependencyObject {
			var target = VisualTreeHelper.GetParent( dependencyObject );

			if( target == null )
				return null;

			var parent = target as T;
			return parent ?? FindAncestor<T>( target );
		}

		public static T FindChild<T>( this DependencyObject parent, string childName = null ) where T : DependencyObject {
			if( parent == null ) {
				return null;
			}

			T foundChild = null;

			var childrenCount = VisualTreeHelper.GetChildrenCount( parent );
			for( var i = 0; i < childrenCount; i++ ) {
				var child = VisualTreeHelper.GetChild( parent, i );
				var childType = child as T;
				if( childType == null ) {
					// A child of another type is searched recursively, so the search is
					// depth-first and a match deep inside an earlier child wins over a later
					// sibling.
					foundChild = FindChild<T>( child, childName );

					if( foundChild != null )
						break;
				} else if( !string.IsNullOrEmpty( childName ) ) {
					// When a name is given, a child of the right type that has another name or is
					// not a FrameworkElement is skipped, and its descendants are not searched.
					if( !(child is FrameworkElement frameworkElement) || frameworkElement.Name != childName )
						continue;

					foundChild = childType;
					break;
				} else {
					foundChild = childType;
					break;
				}
			}

			return foundChild;
		}
	}
}
