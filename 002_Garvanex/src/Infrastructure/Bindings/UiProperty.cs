/*
 * A BaseProperty with a caption and a visibility flag for the UI.
 */
namespace Garvanex.Infrastructure.Bindings
{
  public class UiProperty : BaseProperty
  {
    private string _caption;

    [NotifyPropertyChanged(false)]
    public string Caption
    {
      get { return _caption; }
      set 
      { 
        _caption = value; 
        // Mapping "Value" to the caption makes {FieldName} in this property's validation messages
        // read as the caption.
        FieldNames["Value"] = value; 
      }
    }
    
    [NotifyPropertyChanged(false)]
    public bool IsVisible { get; set; }


    public UiProperty(object @default): base(@default)
    {
    }
  }
}
