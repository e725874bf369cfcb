/*
 * Lists the view model's features as checkboxes under the page text and sends the user's check
 * changes back to the view model. While bound, the page listens to FeaturesChanged and refreshes
 * on each change. A refresh rebuilds the list only when its items differ, then sets every check
 * from the feature's planned state.
 */
using System.Linq;
using System.Windows.Forms;

using Garvanex.Controls.Controls;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper.Views
{
    /// <summary>The visible features of the product, checked when they are to be installed.</summary>
    public class ComponentSelectionPageView : SetupPageView
    {
        private readonly Label _text;
        private readonly CheckedListBox _features;

        public ComponentSelectionPageView()
        {
            _features = new CheckedListBox {Name = "_features", Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Text"};
            _text = new Label {Name = "_text", Dock = DockStyle.Top, Height = 32};
            Content.Controls.Add(_features);
            Content.Controls.Add(_text);

            // A feature that is not editable keeps its check.
            _features.ItemCheck += (s, e) =>
                {
                    // Ignores changes while the page is refreshing or unbound, so checks set by
                    // code are not sent back as user choices.
                    if (IsRefreshing || ViewModel == null) return;
                    var item = (ITreeListItem)_features.Items[e.Index];
                    if (!item.IsEnabled)
                    {
                        e.NewValue = e.CurrentValue;
                        return;
                    }
                    // ItemCheck fires before the list applies the change, so NewValue is the state
                    // to report.
                    SetupWizardViewModel.UpdateFeature((string)item.Id, e.NewValue == CheckState.Checked);
                };
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            SetupWizardViewModel.FeaturesChanged += ViewModel_FeaturesChanged;
        }

        protected override void UnbindViewModel()
        {
            SetupWizardViewModel.FeaturesChanged -= ViewModel_FeaturesChanged;
            base.UnbindViewModel();
        }

        protected override void RefreshContent()
        {
            _text.Text = GetPageText("Text");
            // SequenceEqual compares in order, so the same features in another order still cause a
            // rebuild.
            if (!_features.Items.Cast<ITreeListItem>().SequenceEqual(SetupWizardViewModel.Features))
            {
                _features.Items.Clear();
                foreach (ITreeListItem item in SetupWizardViewModel.Features)
                    _features.Items.Add(item);
            }
            // Checks are reset on every refresh, even when the list was kept. Local means checked;
            // any other state, or an unknown id, means unchecked.
            for (int i = 0; i < _features.Items.Count; i++)
            {
                Feature feature = SetupWizardViewModel.GetFeature((string)((ITreeListItem)_features.Items[i]).Id);
                _features.SetItemChecked(i, feature != null && feature.PlannedState == FeatureState.Local);
            }
        }

        private void ViewModel_FeaturesChanged(object sender, FeatureEventArgs e)
        {
            // Any feature change redraws the whole page.
            RefreshPage();
        }
    }
}
