using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.AggregatedProperties;
using Garvanex.Infrastructure.Utililities;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's shared core: styles, grid columns, view model updates and edited values.
    /// </summary>
    public class ConsoleCoreTests
    {
        private class Item
        {
            public string Title { get; set; }
        }

        private class Editor : CommandViewModel
        {
            private int _count;

            public Editor()
            {
                RegisterProperty((Editor x) => x.Count);
                TitleProperty = new ChildProperty<Editor, string>(
                    PropertyWrapperFactory.CreatePropertyWrapper<Item, string>(x => x.Title, false), this, x => x.Title);
            }

            public ChildProperty<Editor, string> TitleProperty { get; private set; }

            public string Title
            {
                get { return TitleProperty.Value; }
            }

            public int Count
            {
                get { return _count; }
                set { _count = value; }
            }
        }

        [Fact]
        public void EveryStyleKindHasAStyle()
        {
            // A view that names a kind without settings of its own gets the default look.
            var controlStyles = new ControlStyles();
            foreach (ControlStyleKind kind in Enum.GetValues(typeof(ControlStyleKind)).Cast<ControlStyleKind>().Where(x => x != ControlStyleKind.None))
            {
                Assert.NotNull(controlStyles[kind]);
            }

            var styleControllers = new StyleControllers();
            foreach (StyleControllers.Style style in Enum.GetValues(typeof(StyleControllers.Style)).Cast<StyleControllers.Style>().Where(x => x != StyleControllers.Style.None))
            {
                Assert.NotNull(styleControllers[style]);
            }
        }

        [Fact]
        public void EveryGridColumnTypeGetsItsEditor()
        {
            foreach (GridColumnType columnType in Enum.GetValues(typeof(GridColumnType)))
            {
                var column = new DevExpress.XtraGrid.Columns.GridColumn();
                GridColumnBinder.AssignColumnEdit(column, columnType);
                Assert.Equal(columnType == GridColumnType.ReadOnly, column.OptionsColumn.ReadOnly);
            }
        }

        [Fact]
        public void UpdateAnnouncesRegisteredPropertiesThatChanged()
        {
            var editor = new Editor();
            var changed = new List<string>();
            editor.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            editor.UpdateState();
            changed.Clear();
            editor.UpdateState();
            Assert.DoesNotContain("Count", changed);

            editor.Count = 5;
            editor.UpdateState();
            Assert.Contains("Count", changed);
        }

        [Fact]
        public void EditedValueIsReadAndSavedBack()
        {
            var editor = new Editor();
            var item = new Item { Title = "Camera 1" };

            editor.TitleProperty.Read(item);
            Assert.Equal("Camera 1", editor.Title);
            Assert.False(editor.TitleProperty.IsChanged);

            editor.TitleProperty.Value = "Camera 2";
            Assert.True(editor.TitleProperty.IsChanged);
            Assert.Equal("Camera 1", item.Title);

            editor.TitleProperty.Save(item);
            Assert.Equal("Camera 2", item.Title);
            Assert.False(editor.TitleProperty.IsChanged);
        }
    }
}
