using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.D2D
{
	/// <summary>
	/// Describes the base arbitrary layer.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <typeparam name="TOut">The type of the out.</typeparam>
	/// <seealso cref="Garvanex.D2D.ILayer" />
	public class EnumLayer<T, TOut> : ILayer where TOut : EnumLayer<T, TOut>, new()
	{
		#region Methods

		/// <summary>
		/// Creates the layers.
		/// </summary>
		/// <returns></returns>
		public static IList<TOut> CreateLayers()
		{
			// One layer per enum value, in the order of the underlying values, so the order of the
			// ExclusionGridLayerType values sets the layer order.
			return Enum.GetValues( typeof( T ) )
				.Cast<T>()
				.Select( value =>
					{
						TOut layer = new TOut();
						// Works because CreateLayers is a member of EnumLayer, which is allowed to
						// use the private setter.
						layer.LayerType = value;

						return layer;
					} )
				.ToList();
		} // CreateLayers

		#endregion Methods

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EnumLayer{T, TOut}"/> class.
		/// </summary>
		public EnumLayer()
		{
			// New layers are visible unless the caller hides them.
			IsVisible = true;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the type of the layer.
		/// </summary>
		/// <value>
		/// The type of the layer.
		/// </value>
		public T LayerType { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is visible.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is visible; otherwise, <c>false</c>.
		/// </value>
		public bool IsVisible { get; set; }

		#endregion Properties
	} // EnumLayer
} // Garvanex.D2D
