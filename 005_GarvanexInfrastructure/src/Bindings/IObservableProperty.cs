using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>A value that announces its changes.</summary>
    public interface IObservableProperty : INotifyPropertyChanged
    {
        object Value { get; set; }
    }

    public interface IObservableProperty<T> : IObservableProperty
    {
        new T Value { get; set; }
    }

    /// <summary>A view model whose commands and state are updated together (CommandViewModel).</summary>
    public interface ICommandViewModel : INotifyPropertyChanged
    {
        event System.EventHandler StateChanged;

        bool IsUpdating { get; }

        void UpdateState();
    }

    /// <summary>One property a BindingProxy passes on: the source instance and its wrapped descriptor.</summary>
    public class BindingInfo
    {
        public object Instance { get; set; }
        public string Name { get; set; }
        public PropertyDescriptor PropertyDescriptor { get; set; }
    }
}

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>An entry of a lookup list: the stored key and the text shown for it.</summary>
    public interface ILookupEntry
    {
        object Key { get; }
        string Text { get; }
    }

    public interface ILookupEntryWithDescription : ILookupEntry
    {
        string Description { get; }
    }

    public class LookupEntry<T> : ILookupEntry
    {
        public LookupEntry(T key, string text)
        {
            Key = key;
            Text = text;
        }

        public T Key { get; private set; }
        public string Text { get; private set; }

        object ILookupEntry.Key
        {
            get { return Key; }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
