namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// USAGE EXMAPLE: 
    /// ViewDialog example = new ViewDialog();
    /// 
    /// void Process()
    /// {
    ///     using (ViewDialog dialog =  new ViewDialog())
    ///     {
    ///         dialog.ShowDialog();
    ///         dialog.IsSucces ...
    ///     }
    ///     // reset result
    ///     example.Reset(); 
    /// }
    /// </summary>
    public class ViewDialogResult
    {
        public ViewDialogResult(bool result = false)
        {
            IsSuccess = result;
        }

        public bool IsSuccess { get; set; }

        /// <summary>
        /// Clears success and calls OnReset so subclasses can clear their own state.
        /// </summary>
        public void Reset()
        {
            IsSuccess = false;
            OnReset();
        }

        protected virtual void OnReset()
        {

        }
        /// <summary>
        /// Lets a result be tested as a condition. Null converts to false instead of throwing.
        /// </summary>
        public static implicit operator bool(ViewDialogResult viewDialogResult)
        {
            return viewDialogResult != null && viewDialogResult.IsSuccess;
        }
    }
}
