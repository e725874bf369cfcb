/*
 * Marks a property or field for change tracking, and can be applied more than once to the same
 * member. It carries either an optional comparer type or a detection option, plus a Name and a
 * Category for the tracked value. Detection defaults to Compare unless the options constructor or
 * the DetectionOptions setter changes it.
 */
using System;
using System.ComponentModel;
using Garvanex.Infrastructure.Extensions;
using DevExpress.Data.Linq.Helpers;

namespace Garvanex.Infrastructure.Bindings
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public class TrackChangesAttribute : Attribute
	{
		readonly Type _comparerType;
		TrackChangesDetectionOptions _detectionOptions = TrackChangesDetectionOptions.Compare;

		public TrackChangesAttribute()
		{
		}

		/// <summary>
		/// Keeps the Compare default for DetectionOptions and records only the comparer type.
		/// </summary>
		public TrackChangesAttribute(Type comparerType)
		{
			_comparerType = comparerType;
		}

        /// <summary>
        /// Using this constructor always leaves ComparerType null, so a comparer and a custom
        /// detection option cannot both be set through constructors.
        /// </summary>
        public TrackChangesAttribute(TrackChangesDetectionOptions detectionOptions)
        {
            _detectionOptions = detectionOptions;
            _comparerType = null;
        }

		/// <summary>
		/// Read-only after construction; only the Type constructor sets it.
		/// </summary>
		public Type ComparerType
		{
			get { return _comparerType; }
		}

		/// <summary>
		/// Writable, so it can also be given as a named argument alongside the comparer-type
		/// constructor.
		/// </summary>
		public TrackChangesDetectionOptions DetectionOptions
		{
			get { return _detectionOptions; }
			set { _detectionOptions = value; }
		}

        /// <summary>
        /// Name of the tracked property.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Category of the tracked property.
        /// </summary>
        public string Category { get; set; }
	}
}
