/*
 * Tracks whether a view model differs from its last reset by combining two sources: values
 * registered with a ChangeDetector, and delegates that report changes in nested IChangeable
 * objects. The constructor scans the type's fields and properties for TrackChangesAttribute and
 * registers them. Each Updating event runs DetectChanges, which first recurses into
 * ChangeableViewModel submodels and then sets IsChanged. ResetChanges re-captures the detector's
 * baseline and runs the registered reset delegates. Subclasses add tracking through
 * RegisterProperty, TrackChanges and the Register delegate methods.
 */
namespace Garvanex.Infrastructure.Bindings
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Garvanex.Infrastructure.Extensions;
  using Garvanex.Infrastructure.Utililities;

  public class ChangeableViewModel : ValidatableViewModel,IChangeable
  {
    private readonly ChangeDetector _changeDetector;
    /// <summary>
    /// Each entry holds a priority, a delegate and a category. RegisterGetIsChangedDelegate keeps
    /// the entries ordered so that higher priorities are checked first.
    /// </summary>
    private  readonly IList<Tuple<int,Func<bool>,string>> _isChangedDelegates;
    private readonly IList<Action> _resetChangesDelegates;
    private bool _isChanged;


    public ChangeableViewModel()
    {
      _changeDetector = new ChangeDetector();
      _isChangedDelegates = new List<Tuple<int, Func<bool>, string>>();
      _resetChangesDelegates = new List<Action>();

      // This runs inside the base constructor, so GetType() already returns the derived type, and
      // attribute-driven tracking is registered before any derived constructor body runs.
      InitializeTrackChanges();
      Updating += (o, e) => DetectChanges();
    }



    [NotifyPropertyChanged(false)]
    public bool IsChanged {
      get => _isChanged;
      private set {
        // When SetField reports that the value did not change, IsChangedChanged is not raised.
        if (!SetField(ref _isChanged, value)) return;
        OnIsChangedChanged();
      }
    }

    public event EventHandler IsChangedChanged;

    
    public void ResetChanges()
    {
      // IsChanged is not recalculated here; it is refreshed on the next DetectChanges.
      _changeDetector.Initialize(this);

      foreach (var resetAction in _resetChangesDelegates)
      {
        resetAction();
      }
    }

    public void RevertChanges()
    {}

    public void DetectChanges()
    {
      // Children are refreshed first, so any delegate that reads a child's IsChanged sees a
      // current value.
      var changableChildren = Submodels.Values.OfType<ChangeableViewModel>();
      foreach (var changable in changableChildren)
      {
        changable.DetectChanges();
      }

      IsChanged = GetHasChanges();
    }

    protected bool GetHasChangesByKey(object key) => _changeDetector.GetHasChangesByKey(this, key);

    public bool GetHasChanges(string category = null)
    {
      // Detector results are checked first. Delegates then run in list order and stop at the first
      // one that reports a change. A null category matches every delegate; any other category
      // matches only delegates registered with that exact category, so "A" skips a delegate
      // registered with null.
      if (_changeDetector.GetHasChanges(this , category )) return true;
       
      foreach (var x in _isChangedDelegates)
      {
        if (category != null && x.Item3 != category) continue;

        if (x.Item2())
        {
          return true;
        }
      }
      
      return false;
    }

    protected void RegisterGetIsChangedDelegate(Func<bool> isChangedDelegate, string category = null , int priority = 0)
    {
      // Inserts right after the last entry with a higher priority. For example, priorities [5, 3,
      // 0] plus a new 3 give [5, new 3, 3, 0], so among equal priorities the newest entry runs
      // first.
      var index = _isChangedDelegates.IndexOfLast(x => priority < x.Item1);
      _isChangedDelegates.Insert(index + 1 , new Tuple<int, Func<bool> ,string>(priority , isChangedDelegate , category));
    }

    /// <summary>
    /// Registers a property of this view model; with trackChanges its value takes part in
    /// IsChanged, compared with the value at the last reset.
    /// </summary>
    protected void RegisterProperty<TObject, TProperty>(System.Linq.Expressions.Expression<Func<TObject, TProperty>> selector, bool trackChanges = true)
      where TObject : ChangeableViewModel
    {
      if (!trackChanges)
        return;

      // The wrapper's getter is registered under the wrapper's name, with no comparer and no
      // category.
      var wrapper = new PropertyWrapper<TObject, TProperty>(selector, true);
      TrackChanges(() => wrapper.Get((TObject)this), null, null, wrapper.Name);
    }

    protected void RegisterResetChangesDelegate(Action resetChangesDelegate)
    {
      _resetChangesDelegates.Add(resetChangesDelegate);
    }

    protected object TrackChanges<TA>(Func<TA> accessor, string category = null) => _changeDetector.RegisterDelegate(accessor, null, category);

    protected object TrackChanges<TA>(Func<TA> accessor, System.Collections.IEqualityComparer comparer, string category = null, string name = null) => _changeDetector.RegisterDelegate(accessor, comparer, category, name);

    private void InitializeTrackChanges()
    {
      var t = GetType();
      // Without DeclaredOnly, inherited public and protected instance members are included, but
      // private members of base classes are not.
      var fields = t.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);

      for (int i = 0; i < fields.Length; i++)
      {
        var info = fields[i];

        var fieldAttributes = info.GetCustomAttributes(typeof(TrackChangesAttribute), false).OfType<TrackChangesAttribute>().ToList();
        if (fieldAttributes.Count == 0) continue;

        foreach (var a in fieldAttributes)
        {
          // One attribute can set both options. ComparerType must have a parameterless constructor
          // for Activator.CreateInstance to build the comparer.
          if (a.DetectionOptions.HasFlag(TrackChangesDetectionOptions.Compare))
          {
            var comp = a.ComparerType == null ? null : (System.Collections.IEqualityComparer)Activator.CreateInstance(a.ComparerType);
            // info is declared inside the loop body, so each closure reads its own member.
            TrackChanges(()=> info.GetValue(this), comp, a.Category, a.Name);
          }

          if (a.DetectionOptions.HasFlag(TrackChangesDetectionOptions.DetectChangable))
          {
            // The member is read each time the delegate runs, so an object that was replaced later
            // is the one checked.
            RegisterGetIsChangedDelegate(() => (info.GetValue(this) as IChangeable).Get(x => x.IsChanged,false), a.Category);
            // The ?. operator makes the reset do nothing when the member is null or is not
            // IChangeable.
            RegisterResetChangesDelegate(() => (info.GetValue(this) as IChangeable)?.ResetChanges());
          }
        }
      }


      var properties = t.GetProperties(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);

      for (int i = 0; i < properties.Length; i++)
      {
        var info = properties[i];

        var fieldAttributes = info.GetCustomAttributes(typeof(TrackChangesAttribute), false).OfType<TrackChangesAttribute>().ToList();
        if (fieldAttributes.Count == 0) continue;

        foreach (var a in fieldAttributes)
        {
          if (a.DetectionOptions.HasFlag(TrackChangesDetectionOptions.Compare))
          {
            var comp = a.ComparerType != null ? (System.Collections.IEqualityComparer)Activator.CreateInstance(a.ComparerType) : null;
            TrackChanges(()=> info.GetValue(this), comp,a.Category, a.Name);
          }

          if (a.DetectionOptions.HasFlag(TrackChangesDetectionOptions.DetectChangable))
          {
            RegisterGetIsChangedDelegate(() => (info.GetValue(this) as IChangeable).Get(x => x.IsChanged, false), a.Category);
            RegisterResetChangesDelegate(() => (info.GetValue(this) as IChangeable)?.ResetChanges());
          }
        }
      }
    }

    protected virtual void OnIsChangedChanged()
    {
      IsChangedChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
