/*
 * View model for a settings dialog with one navigation group and one item, both pointing at a
 * single general page. Each property change on a page calls UpdateState on the dialog. Apply saves
 * the application settings, the dialog settings and the update notification settings, then raises
 * a refresh request; Cancel reloads the same three stores. The general page fills itself from
 * stored settings, tracks edits, and writes them back on Save. A locale change is written only
 * when it was edited, and Validate then shows a restart warning.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.MainView.Settings
{
  public class SettingsViewModel : MultiPageViewModel
  {
    private readonly GeneralSettignsPageViewModel _generalSettignsPageViewModel;

    public SettingsViewModel()
    {
      Groups.Add(new NavBarGroupViewModel
      {
        Image = ImageHelper.GetImage16(ImageType.Settings),
        Text = Resources.SettingsViewModel_Caption
      });
      Items.Add(new NavBarItemViewModel
      {
        Text = Resources.SettingsPageViewModel_Text,
        Image = UiGlobals.ImageStore16[ImageType.Settings],
        Group = Groups[0],
        Value = 0
      });

      // The typed field lets Validate query this page directly, and Items[0] binds it to the only
      // navigation item added above.
      Pages.Add(_generalSettignsPageViewModel = new GeneralSettignsPageViewModel(this) { NavBarItem = Items[0], });

      // Without this subscription, edits on a page would not re-run UpdateState.
      foreach (var viewModel in Pages) viewModel.PropertyChanged += pageViewModel_PropertyChanged;
    }

    private void pageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      UpdateState();
    }

    /// <summary>
    /// Always reports success; the refresh event is raised only after all three stores are saved.
    /// </summary>
    public override Boolean Apply()
    {
      Garvanex.Shell.Properties.Settings.Default.Save();
      Globals.ConsoleApplication.DialogSettings.Save();
      Globals.ConsoleApplication.UpdateNotificationSettings.Save();
      Globals.Events.OnRefreshRequested();
      return true;
    }

    /// <summary>
    /// Reloading undoes in-memory changes to the same three stores that Apply saves.
    /// </summary>
    public override void Cancel()
    {
      Garvanex.Shell.Properties.Settings.Default.Reload();
      Globals.ConsoleApplication.DialogSettings.Reload();
      Globals.ConsoleApplication.UpdateNotificationSettings.Reload();
    }

    public override Boolean Validate()
    {
      var result = base.Validate();

      // The warning only informs the user: the returned result still comes from base.Validate, so
      // a locale change never fails validation.
      if (_generalSettignsPageViewModel.IsRestartRequired())
        DialogUtils.ShowWarning(Resources.SettingsViewModel_Validate_Language_has_been_changed, Resources.SettingsViewModel_Validate_Application_restart_is_reqired_to_apply_the_changes, "Warning");

      return result;
    }
  }

  [View(typeof(GeneralSettignsPageView))]
  public class GeneralSettignsPageViewModel : PageViewModel
  {
    public GeneralSettignsPageViewModel(SettingsViewModel parent)
    {
      Parent = parent;
      TrackChanges(() => _showRestrictedFeatures);
      TrackChanges(() => _showIds);
      // Only the locale tracker's key is kept, because Save and IsRestartRequired must ask about
      // that one field alone.
      _lcidFunc = TrackChanges(() => _lcid);

      var cultures = CultureInfoConfiguration.GetAvailableCultureInfos();

      // Entries are sorted by display name and keyed by LCID, so setting Lcid picks the matching
      // entry.
      foreach (var c in cultures.OrderBy(x => x.DisplayName))
      {
        var entry = new LookupEntry<Int32>(c.LCID, c.DisplayName);
        _locales.Add(entry);
      }

      ICommand resetNeverShowAgainCommand = new HardCommand(ExecuteResetNeverShowAgainCommand, CanExecuteResetNeverShowAgainCommand);
      ResetNeverShowAgainCommand = resetNeverShowAgainCommand;
      RegisterCommand(resetNeverShowAgainCommand);
    }

    private Boolean CanExecuteResetNeverShowAgainCommand()
    {
      return true;
    }

    /// <summary>
    /// Resets both stores that Apply later saves and Cancel reloads.
    /// </summary>
    private void ExecuteResetNeverShowAgainCommand()
    {
      Globals.ConsoleApplication.DialogSettings.Reset();
      Globals.ConsoleApplication.UpdateNotificationSettings.Reset();
    }

    public SettingsViewModel Parent { get; private set; }

    public ICommand ResetNeverShowAgainCommand { get; private set; }

    private bool _showRestrictedFeatures;

    public Boolean ShowRestrictedFeatures
    {
      get { return _showRestrictedFeatures; }
      set { SetProperty2(ref _showRestrictedFeatures, value, "ShowRestrictedFeatures"); }
    }

    private bool _showIds;

    public Boolean ShowIds
    {
      get { return _showIds; }
      set { SetProperty2(ref _showIds, value, "ShowIds"); }
    }

    private Int32 _lcid;
    private readonly Object _lcidFunc;

    public Int32 Lcid
    {
      get { return _lcid; }
      set { SetProperty2(ref _lcid, value, "Lcid"); }
    }

    private readonly BindingList<ILookupEntry> _locales = new BindingList<ILookupEntry>();

    public BindingList<ILookupEntry> Locales
    {
      get { return _locales; }
    }

    public override void Load()
    {
      ShowRestrictedFeatures = Garvanex.Shell.Properties.Settings.Default.ShowRestrictedFeatures;
      ShowIds = Garvanex.Shell.Properties.Settings.Default.ShowIds;
      Lcid = CultureInfoConfiguration.GetPreferredCultureInfo().LCID;
      // Tracked changes are cleared after the loaded values are assigned, so loading itself does
      // not count as an edit and a restart warning is not raised just by opening the page.
      ResetChanges();
      OnLoaded();
    }

    public override void Save()
    {
      Garvanex.Shell.Properties.Settings.Default.ShowRestrictedFeatures = ShowRestrictedFeatures;
      Garvanex.Shell.Properties.Settings.Default.ShowIds = ShowIds;

      // The preferred culture is written only when Lcid was edited, while the two flags are copied
      // every time.
      if (GetHasChangesByKey(_lcidFunc))
        CultureInfoConfiguration.SetPreferredCultureInfo(_lcid);
    }

    public Boolean IsRestartRequired()
    {
      return GetHasChangesByKey(_lcidFunc);
    }

    protected virtual void OnLoaded()
    {
      // Copying the handler to a local keeps a subscriber removed between the null check and the
      // call from causing a null invocation.
      var handler = Loaded;
      if (handler != null)
        handler(this, EventArgs.Empty);
    }

    public event EventHandler Loaded;
  }
}
