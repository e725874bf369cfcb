/*
 * Wraps each Migration as a grid row whose properties read live from the migration, and gives the
 * grid view model its overall validity. Every item shares one static validator with a single rule
 * that runs the migration's own validator, if it has one, and reports its error messages. The grid
 * view model refreshes whenever the migration context raises Refreshed, and it counts as valid
 * only when each item either validates or is unselected.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Garvanex.Controls;
using Garvanex.Data.Properties;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Validation.Generic;
using Garvanex.Views.Grids;

namespace Garvanex.Migration.Views
{
  public class MigrationObjectGridItem : ValidatableGridItem
  {
    private static readonly Validator<MigrationObjectGridItem> MigrationObjectGridItemValidator;

    static MigrationObjectGridItem()
    {
      MigrationObjectGridItemValidator = new Validator<MigrationObjectGridItem>();
      // The rule and the message function share this one captured variable across all items, so
      // the message is only meaningful right after the rule has run for the same item.
      string message = null;
      // The rule is registered against SourceText, so its failure is reported for that property.
      MigrationObjectGridItemValidator.AddRule(x => x.SourceText,
                                               x =>
                                               {
                                                 var validator = x.Migration.GetValidator();
                                                 // A migration without a validator always passes and
                                                 // clears any earlier message.
                                                 if(validator == null)
                                                 {
                                                   message = null;
                                                   return true;
                                                 }
                                                 var result = validator.Validate(x.Migration);
                                                 // Multiple errors are joined one per line; errors
                                                 // "A" and "B" give "A", a newline, then "B".
                                                 message = result.IsValid ? null : string.Join(Environment.NewLine, result.ValidationErrors.Select(e => e.Message));
                                                  return result.IsValid;
                                               },
                                               x => message);
    }

    public MigrationObjectGridItem(Migrations.Migration migration)
      : base(MigrationObjectGridItemValidator)
    {
      Migration = migration;
    }

    /// <summary>
    /// The properties below keep no copies; each read goes back to this migration, so rows show its
    /// current state.
    /// </summary>
    public readonly Migrations.Migration Migration;

    public ImageType ImageType
    {
      get { return Migration.ImageType; }
    }

    public string ObjectTypeName
    {
      get { return Migration.ObjectType; }
    }

    public string SourceText
    {
      get { return Migration.GetSourceText(); }
    }

    public string TargetText
    {
      get { return Migration.GetTargetText(); }
    }

    public string SourceReferencesText
    {
      get { return Migration.GetSourceReferencesText(); }
    }

    public string TargetReferencesText
    {
      get { return Migration.GetTargetReferencesText(); }
    }


    public int SourceId
    {
      get { return Migration.Source.Id; }
    }

    public int TargetId
    {
      get { return Migration.Target.Id; }
    }

    public bool IsValid
    {
      get { return Migration.IsValid; }
    }

    public bool IsSelected
    {
      get { return Migration.IsSelected; }
      // Ticking a row forwards the value to Migration.Select, passing it twice plus true.
      set { Migration.Select(value, value, true); }
    }

    public MigrationAction? MigrationAction
    {
      get { return Migration.MigrationAction; }
    }

    /// <summary>
    /// Id and ParentId return migration objects themselves rather than numeric keys.
    /// </summary>
    public object Id
    {
      get { return Migration; }
    }

    public object ParentId
    {
      get { return Migration.ParentMigration; }
    }

    public int RefreshCount
    {
      get { return Migration.RefreshCount; }
    }

    public bool IsSelectable
    {
      get { return Migration.IsSelectable; }
    }

    public bool IsUserSelected
    {
      get { return Migration.IsUserSelected; }
    }

    /// <summary>
    /// Reads the same flag as IsValid.
    /// </summary>
    public bool IsParentsOK
    {
      get { return Migration.IsValid; }
    }

    /// <summary>
    /// Declared nullable but always holds true or false here: selected and valid.
    /// </summary>
    public bool? IsImport
    {
      get { return this.IsSelected && this.IsValid; }
    }
  }


  public class MigrationObjectsGridViewModel : GridViewModel<MigrationObjectGridItem>
  {
    public readonly MigrationContext MigrationContext;

    public MigrationObjectsGridViewModel(BindingList<MigrationObjectGridItem> items, MigrationContext context)
      : base(items)
    {
      MigrationContext = context;
      // Subscribes to the context, so any refresh of the context triggers a refresh of this grid
      // model.
      context.Refreshed += context_Refreshed;
    }

    void context_Refreshed(object sender, System.EventArgs e)
    {
      base.Refresh();
    }

    protected override bool GetIsValid()
    {
      // Validate is the left operand, so it runs for every item, selected or not; an invalid
      // unselected item still passes because of the second check.
      return Items.All(x => x.Validate() || !x.IsSelected);
    }
  }
}
