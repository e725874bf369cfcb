/*
 * Base for map items with a title, warning and blink end times, and lazily created UI properties.
 * Derived items override the virtual members for bitmaps, handles and placement; the defaults here
 * supply no bitmaps, no handles, and a zero-size placement at X, Y.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.Maps
{
    public abstract class MapItem : SceneItem, IUiPropertiesProvider
    {
        #region Ui Property

        public DateTime? BlinkEndTime { get; set; }

        public bool IsTitleVisible { get; set; }

        public string Title { get; set; }

        public Color? TitleColor { get; set; }

        public DateTime? WarnEndTime { get; set; }

        private readonly Lazy<IUiProperties> _uiProperties;

        public IUiProperties GetUiProperties(object context)
        {
            // The context argument is ignored. Every call returns the same object, created on
            // first use.
            return _uiProperties.Value;
        }

        #endregion

        #region Constructor

        protected MapItem()
        {
            // Lazy defers the virtual CreateUiProperties call until first use, so it does not run
            // inside this constructor before derived fields are set.
            _uiProperties = new Lazy<IUiProperties>(CreateUiProperties);
        }

        /// <summary>
        /// The copy constructor does not create UI properties, so a copy made this way returns null
        /// from GetUiProperties.
        /// </summary>
        protected MapItem(MapItem other)
            : base(other)
        {
            _uiProperties = new Lazy<IUiProperties>(() => null);
            IsTitleVisible = other.IsTitleVisible;
            WarnEndTime = other.WarnEndTime;
            BlinkEndTime = other.BlinkEndTime;
            Title = other.Title;
            TitleColor = other.TitleColor;
        }

        #endregion

        #region Method

        public virtual IEnumerable<BitmapInfo> EnumerateBitmaps(MapResources resources)
        {
            yield break;
        }

        public virtual HandleType GetHandleTypeByPoint(ISceneData sceneData, Point point)
        {
            return HandleType.None;
        }

        public override Rect GetPlacementBounds(ISceneData sceneData)
        {
            // Placement is a single point at the item's position, with zero width and height.
            return new Rect(X, Y, 0, 0);
        }

        public virtual void SetHandleLoction(ISceneData sceneData, HandleType handleType, Point point)
        {
        }

        protected virtual IUiProperties CreateUiProperties()
        {
            return null;
        }

        #endregion
    }
}
