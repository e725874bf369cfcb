/*
 * A view model for choosing a password: a flag saying whether a password is set, plus two entry
 * fields. Turning the flag off resets both entries to null; turning it on gives any entry without
 * a value an empty string. Only IsPasswordSet is marked for change tracking.
 */
namespace Garvanex.Infrastructure.Bindings
{
  using System.ComponentModel;

  public class PasswordBlockProperty : ChangeableViewModel
  {
    public PasswordBlockProperty()
    {
      AssignSubmodel(this, x => x.IsPasswordSet, new BaseProperty<bool>(false));
      AssignSubmodel(this, x => x.Password1, new BaseProperty<string>(null));
      AssignSubmodel(this, x => x.Password2, new BaseProperty<string>(null));

      IsPasswordSet.PropertyChanged += IsPasswordSet_PropertyChanged;
    }

    public BaseProperty<string> Password1 { get; private set; }

    public BaseProperty<string> Password2 { get; private set; }

    [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
    public BaseProperty<bool> IsPasswordSet { get; private set; }

    private void IsPasswordSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only changes to the flag's Value trigger this handler.
      if (e.PropertyName != "Value") return;

      if (!Equals(IsPasswordSet.Value, true))
      {
        Password1.Reset(null);
        Password2.Reset(null);
        return;
      }

      if (!Password1.HasValue) Password1.Value = string.Empty;
      if (!Password2.HasValue) Password2.Value = string.Empty;
    }

    public void Reset(object value)
    {
      // The entries are reset after the flag, so they end up null whatever the flag's change
      // handler set.
      IsPasswordSet.Reset(value);
      Password1.Reset(null);
      Password2.Reset(null);
    }
  }
}
