using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Garvanex.Designers
{
    /// <summary>
    /// Property-grid editor for a flags enum: a drop-down list where each flag is checked on or off.
    /// </summary>
    public class EnumUiEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            var enumValue = value as Enum;
            if (service == null || enumValue == null)
                return value;

            using (var list = new FlagEnumCheckedListBox { BorderStyle = BorderStyle.None })
            {
                list.EditValue = enumValue;
                service.DropDownControl(list);
                return list.EditValue;
            }
        }
    }
}
