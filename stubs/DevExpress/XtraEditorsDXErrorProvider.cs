// Stand-in for the DevExpress WinForms suite: DevExpress.XtraEditors.DXErrorProvider (error icons driven by the bound object's IDXDataErrorInfo).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>
    /// Imitates the DevExpress error provider and keeps one error per control. Error text goes to
    /// BaseEdit.ErrorText, or else to a WinForms ErrorProvider. RefreshControls reads
    /// IDXDataErrorInfo from the object that DataSource and DataMember resolve to, and it runs
    /// again whenever that object raises PropertyChanged.
    /// </summary>
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9, Empty }

    public class ErrorInfo
    {
        public ErrorInfo() { }
        public ErrorInfo(string errorText, ErrorType errorType) { ErrorText = errorText; ErrorType = errorType; }
        public string ErrorText { get; set; } = string.Empty;
        public ErrorType ErrorType { get; set; }
    }

    public interface IDXDataErrorInfo
    {
        void GetPropertyError(string propertyName, ErrorInfo info);
        void GetError(ErrorInfo info);
    }

    public class DXErrorProvider : Component
    {
        private readonly Dictionary<Control, ErrorInfo> _errors = new Dictionary<Control, ErrorInfo>();
        private readonly ErrorProvider _provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        public DXErrorProvider() { }
        public DXErrorProvider(ContainerControl parentControl) { ContainerControl = parentControl; }
        public DXErrorProvider(IContainer container) { container?.Add(this); }

        public ContainerControl ContainerControl { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; } = string.Empty;
        public bool HasErrors { get { return _errors.Count > 0; } }

        public void SetError(Control control, string errorText)
        {
            SetError(control, errorText, string.IsNullOrEmpty(errorText) ? ErrorType.None : ErrorType.Default);
        }

        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None)
            {
                _errors.Remove(control);
                ShowError(control, string.Empty);
                return;
            }
            _errors[control] = new ErrorInfo(errorText, errorType);
            ShowError(control, errorText);
        }

        public string GetError(Control control)
        {
            ErrorInfo info;
            return control != null && _errors.TryGetValue(control, out info) ? info.ErrorText : string.Empty;
        }

        public ErrorType GetErrorType(Control control)
        {
            ErrorInfo info;
            return control != null && _errors.TryGetValue(control, out info) ? info.ErrorType : ErrorType.None;
        }

        public IEnumerable<Control> GetControlsWithError()
        {
            return new List<Control>(_errors.Keys);
        }

        public IEnumerable<Control> GetControlsWithError(ErrorType errorType)
        {
            var result = new List<Control>();
            foreach (var pair in _errors) if (pair.Value.ErrorType == errorType) result.Add(pair.Key);
            return result;
        }

        public void ClearErrors()
        {
            foreach (var control in new List<Control>(_errors.Keys)) ShowError(control, string.Empty);
            _errors.Clear();
        }

        public void UpdateBinding() { RefreshControls(); }

        public void RefreshControls()
        {
            if (ContainerControl == null) return;
            var dataObject = ResolveDataObject();
            Watch(dataObject as INotifyPropertyChanged);
            var errorInfo = dataObject as IDXDataErrorInfo;
            foreach (var control in AllControls(ContainerControl))
            {
                foreach (Binding binding in control.DataBindings)
                {
                    if (!IsOurBinding(binding)) continue;
                    var info = new ErrorInfo();
                    if (errorInfo != null) errorInfo.GetPropertyError(binding.BindingMemberInfo.BindingField, info);
                    SetError(control, info.ErrorText, string.IsNullOrEmpty(info.ErrorText) ? ErrorType.None : info.ErrorType == ErrorType.None ? ErrorType.Default : info.ErrorType);
                }
            }
        }

        // The icons follow the bound object: a changed property (a value the user typed, written back) shows or clears its error.
        private INotifyPropertyChanged _watched;

        private void Watch(INotifyPropertyChanged dataObject)
        {
            if (ReferenceEquals(_watched, dataObject)) return;
            if (_watched != null) _watched.PropertyChanged -= DataObjectPropertyChanged;
            _watched = dataObject;
            if (_watched != null) _watched.PropertyChanged += DataObjectPropertyChanged;
        }

        private void DataObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ContainerControl == null || ContainerControl.IsDisposed) return;
            if (ContainerControl.InvokeRequired) ContainerControl.BeginInvoke(new Action(RefreshControls));
            else RefreshControls();
        }

        private bool IsOurBinding(Binding binding)
        {
            if (!ReferenceEquals(binding.DataSource, DataSource))
            {
                var bs = binding.DataSource as BindingSource;
                if (bs == null || !ReferenceEquals(bs.DataSource, DataSource)) return false;
            }
            var path = binding.BindingMemberInfo.BindingPath ?? string.Empty;
            return string.Equals(path, DataMember ?? string.Empty, StringComparison.Ordinal);
        }

        private object ResolveDataObject()
        {
            object current = DataSource;
            var bs = current as BindingSource;
            if (bs != null) current = bs.Current;
            if (!string.IsNullOrEmpty(DataMember))
            {
                foreach (var part in DataMember.Split('.'))
                {
                    if (current == null) return null;
                    var prop = TypeDescriptor.GetProperties(current).Find(part, false);
                    current = prop?.GetValue(current);
                }
            }
            return current;
        }

        private static IEnumerable<Control> AllControls(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (var child in AllControls(c)) yield return child;
            }
        }

        private void ShowError(Control control, string text)
        {
            var edit = control as BaseEdit;
            if (edit != null) edit.ErrorText = text;
            else _provider.SetError(control, text ?? string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Watch(null);
                ClearErrors();
                _provider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
