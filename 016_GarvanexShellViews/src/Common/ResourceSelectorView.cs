/*
 * Splits the resources of a bound view model into two list boxes by their selected state: selected
 * on the left, the rest on the right, both filtered by the search words. FillLists builds a list
 * of Resources indexes for each side and rebuilds the boxes only when those lists differ from what
 * is shown. _leftIndexes and _rightIndexes map each list row back to its Resources index, which is
 * how highlighted rows are reported through SelectLeft and SelectRight. Binding subscribes to list
 * and state changes and wires the buttons to AddCommand and RemoveCommand. Unbinding undoes this
 * and empties both boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Two lists over the resources of an IResourceSelectorViewModel: the selected ones on the left,
    /// the available ones on the right, and buttons that move the highlighted rows across. Search
    /// hides the rows whose title, id and type do not match.
    /// </summary>
    public class ResourceSelectorView : GarvanexXtraView, ISearchable
    {
        /// <summary>
        /// Entry k is the Resources index shown in row k of the left box. Fill keeps it in step
        /// with the box's items.
        /// </summary>
        private readonly List<int> _leftIndexes = new List<int>();
        private readonly List<int> _rightIndexes = new List<int>();
        /// <summary>
        /// An empty array means no filter, so every resource is shown.
        /// </summary>
        private string[] _searchWords = new string[0];
        private IResourceSelectorViewModel _viewModel;

        private GarvanexLabel _leftHeading;
        private GarvanexLabel _rightHeading;
        private ListBox _left;
        private ListBox _right;
        private GarvanexSimpleButton _add;
        private GarvanexSimpleButton _remove;
        private TableLayoutPanel _table;
        private FlowLayoutPanel _buttons;

        public ResourceSelectorView()
        {
            InitializeComponent();

            _add.Text = "<< Add";
            _remove.Text = "Remove >>";

            _left.SelectedIndexChanged += _left_SelectedIndexChanged;
            _right.SelectedIndexChanged += _right_SelectedIndexChanged;
            ViewModelBinding += ResourceSelectorView_ViewModelBinding;
            ViewModelUnbinding += ResourceSelectorView_ViewModelUnbinding;
        }

        [DefaultValue(null)]
        public string LeftHeadingText
        {
            get { return _leftHeading.Text; }
            set { _leftHeading.Text = value; }
        }

        [DefaultValue(null)]
        public string RightHeadingText
        {
            get { return _rightHeading.Text; }
            set { _rightHeading.Text = value; }
        }

        public void Search(string criteria)
        {
            // Outer spaces are trimmed and the words are split on single spaces, so "gate 12"
            // gives two words. FillLists re-filters at once.
            _searchWords = string.IsNullOrWhiteSpace(criteria) ? new string[0] : criteria.Trim().Split(' ');
            FillLists();
        }

        private void ResourceSelectorView_ViewModelBinding(object sender, EventArgs e)
        {
            // The cast throws if the bound view model is not an IResourceSelectorViewModel.
            _viewModel = (IResourceSelectorViewModel)ViewModel;
            _viewModel.Resources.ListChanged += Resources_ListChanged;
            var commandViewModel = _viewModel as ICommandViewModel;
            // A state change can move resources between sides, so it triggers a refill just as
            // list changes do.
            if (commandViewModel != null)
                commandViewModel.StateChanged += ViewModel_StateChanged;

            ControlBindings.AddCommandBinding(_add, _viewModel.AddCommand);
            ControlBindings.AddCommandBinding(_remove, _viewModel.RemoveCommand);
            FillLists();
        }

        private void ResourceSelectorView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // The handlers are removed before _viewModel is cleared, because they read it.
            _viewModel.Resources.ListChanged -= Resources_ListChanged;
            var commandViewModel = _viewModel as ICommandViewModel;
            if (commandViewModel != null)
                commandViewModel.StateChanged -= ViewModel_StateChanged;

            ControlBindings.Clear();
            _viewModel = null;
            _left.Items.Clear();
            _right.Items.Clear();
        }

        private void Resources_ListChanged(object sender, ListChangedEventArgs e)
        {
            FillLists();
        }

        private void ViewModel_StateChanged(object sender, EventArgs e)
        {
            FillLists();
        }

        /// <summary>
        /// Rebuilds both lists when the selection differs from what they show.
        /// </summary>
        private void FillLists()
        {
            // Before binding there is nothing to show, so a Search call only stores the words.
            if (_viewModel == null)
                return;

            var left = new List<int>();
            var right = new List<int>();
            for (var i = 0; i < _viewModel.Resources.Count; i++)
            {
                // A hidden resource appears in neither box, so it cannot be highlighted or moved.
                if (!GetIsVisible(_viewModel.Resources[i]))
                    continue;

                if (_viewModel.GetIsSelected(i))
                    left.Add(i);
                else
                    right.Add(i);
            }

            // Rebuilding clears each box and its highlight. Returning early when nothing moved
            // keeps the user's highlight, for example after a state change that leaves every
            // resource on its side.
            if (left.SequenceEqual(_leftIndexes) && right.SequenceEqual(_rightIndexes))
                return;

            Fill(_left, _leftIndexes, left);
            Fill(_right, _rightIndexes, right);
            // After a rebuild no row is highlighted, so the view model's highlight sets are
            // emptied to match.
            _viewModel.SelectLeft(new List<int>());
            _viewModel.SelectRight(new List<int>());
        }

        private void Fill(ListBox listBox, List<int> shown, List<int> indexes)
        {
            listBox.BeginUpdate();
            listBox.Items.Clear();
            // The map and the items are filled in the same order, so row k always shows
            // Resources[shown[k]].
            shown.Clear();
            foreach (var index in indexes)
            {
                shown.Add(index);
                listBox.Items.Add(GetText(_viewModel.Resources[index]));
            }
            listBox.EndUpdate();
        }

        private static string GetText(IResource resource)
        {
            // A resource titled "Gate" with Id 7 shows as "Gate (7)".
            return string.Format("{0} ({1})", resource.Title, resource.Id);
        }

        private bool GetIsVisible(IResource resource)
        {
            if (_searchWords.Length == 0)
                return true;

            // Title, id and type are each matched as text. For example, the search word "7" is
            // checked against "Gate", "7" and the type's name.
            var values = new List<string> { resource.Title, resource.Id.ToString(), resource.Type.ToString() };
            return SearchHelpers.GetIsVisibleAll(values, _searchWords);
        }

        private void _left_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_viewModel != null)
                _viewModel.SelectLeft(_left.SelectedIndices.Cast<int>().Select(x => _leftIndexes[x]).ToList());
        }

        private void _right_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_viewModel != null)
                _viewModel.SelectRight(_right.SelectedIndices.Cast<int>().Select(x => _rightIndexes[x]).ToList());
        }

        private void InitializeComponent()
        {
            _table = new TableLayoutPanel();
            _leftHeading = new GarvanexLabel();
            _rightHeading = new GarvanexLabel();
            _left = new ListBox();
            _right = new ListBox();
            _buttons = new FlowLayoutPanel();
            _add = new GarvanexSimpleButton();
            _remove = new GarvanexSimpleButton();
            _table.SuspendLayout();
            _buttons.SuspendLayout();
            SuspendLayout();

            _table.ColumnCount = 3;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _table.RowCount = 2;
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _table.Dock = DockStyle.Fill;
            _table.Name = "_table";
            _table.Controls.Add(_leftHeading, 0, 0);
            _table.Controls.Add(_rightHeading, 2, 0);
            _table.Controls.Add(_left, 0, 1);
            _table.Controls.Add(_buttons, 1, 1);
            _table.Controls.Add(_right, 2, 1);

            _leftHeading.Name = "_leftHeading";
            _rightHeading.Name = "_rightHeading";

            _left.Dock = DockStyle.Fill;
            _left.IntegralHeight = false;
            _left.Name = "_left";
            _left.SelectionMode = SelectionMode.MultiExtended;

            _right.Dock = DockStyle.Fill;
            _right.IntegralHeight = false;
            _right.Name = "_right";
            _right.SelectionMode = SelectionMode.MultiExtended;

            _buttons.AutoSize = true;
            _buttons.FlowDirection = FlowDirection.TopDown;
            _buttons.Name = "_buttons";
            _buttons.Controls.Add(_add);
            _buttons.Controls.Add(_remove);

            _add.Name = "_add";
            _remove.Name = "_remove";

            Controls.Add(_table);
            Name = "ResourceSelectorView";
            Size = new System.Drawing.Size(480, 300);

            _buttons.ResumeLayout(false);
            _buttons.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
