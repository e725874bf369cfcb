/*
 * A CheckedListBox that edits a flags enum value as one check box per enum member. Setting
 * EditValue rebuilds the items and checks each member whose bits are all present in the value.
 * When the user clicks an item, OnItemCheck works out the new combined value and re-checks every
 * item to match it. EditValue reads the result back by OR-ing the checked items. A guard flag
 * stops these programmatic check changes from re-entering OnItemCheck.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Garvanex.Designers
{
  public class FlagEnumCheckedListBox : CheckedListBox
  {
    /// <summary>
    /// The last value assigned through EditValue; it is used only to seed the check states when the
    /// items are rebuilt.
    /// </summary>
    private Enum _editValue;
    /// <summary>
    /// The enum type used to turn the combined integer back into an enum, so EditValue must be set
    /// before it is read.
    /// </summary>
    private Type _editValueType;
    /// <summary>
    /// True while UpdateCheckedItems runs, so the SetItemChecked calls it makes are ignored by
    /// OnItemCheck.
    /// </summary>
    private bool _isUpdatingCheckStates;

    public FlagEnumCheckedListBox()
    {
      CheckOnClick = true;
    }

    /// <summary>
    /// Kept out of designer serialization; the value is supplied at run time.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Enum EditValue
    {
      get { return (Enum)Enum.ToObject(_editValueType, GetCurrentValue()); }
      set
      {
        Items.Clear();
        _editValue = value;
        _editValueType = value.GetType();

        foreach (var enumValue in Enum.GetValues(_editValueType).Cast<Enum>())
          Items.Add(new EnumFlagCheckedListBoxItem(enumValue));

        UpdateCheckedItems(Convert.ToInt32(_editValue));
      }
    }

    protected override void OnItemCheck(ItemCheckEventArgs e)
    {
      base.OnItemCheck(e);

      if (_isUpdatingCheckStates) return;

      // ItemCheck is raised before the clicked item's state changes, so GetCurrentValue still
      // reflects the old selection and the clicked item receives e.NewValue after this method
      // returns. Example with None=0, A=1, B=2, AB=3 and only A checked: checking B gives 1|2=3,
      // so A, B and AB are checked and None is cleared.
      var item = ((EnumFlagCheckedListBoxItem)Items[e.Index]);
      var enumValue = item.GetIntValue();
      // Clicking the zero member first clears every flag, so the combined value becomes 0 and only
      // the zero item stays checked.
      if (enumValue == 0) UpdateCheckedItems(0);
      var currentValue = GetCurrentValue();
      if (e.NewValue == CheckState.Unchecked)
        currentValue = currentValue & (~enumValue);
      else
        currentValue = currentValue | enumValue;

      UpdateCheckedItems(currentValue);
    }

    private void UpdateCheckedItems(int value)
    {
      _isUpdatingCheckStates = true;

      // A member counts as checked only when all of its bits are in the value, so composite
      // members follow their parts. The zero member is checked only when the value is exactly 0.
      for (int i = 0; i < Items.Count; i++)
      {
        var item = ((EnumFlagCheckedListBoxItem)Items[i]);
        if (item.GetIntValue() == 0)
          SetItemChecked(i, value == 0);
        else if ((item.GetIntValue() & value) == item.GetIntValue() && item.GetIntValue() != 0)
          SetItemChecked(i, true);
        else
          SetItemChecked(i, false);
      }

      _isUpdatingCheckStates = false;
    }

    private int GetCurrentValue()
    {
      // Starts from 0, so an empty selection yields 0.
      return CheckedItems.Cast<EnumFlagCheckedListBoxItem>().Aggregate(0, (current, item) => current | item.GetIntValue());
    }

    private class EnumFlagCheckedListBoxItem
    {
      private readonly Enum _value;

      public EnumFlagCheckedListBoxItem(Enum value)
      {
        _value = value;
      }

      public override string ToString()
      {
        return _value.ToString();
      }

      public int GetIntValue()
      {
        return Convert.ToInt32(_value);
      }
    }
  }
}
