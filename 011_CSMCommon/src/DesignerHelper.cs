/*
 * Reports whether code runs inside a visual designer, asking WPF once through a throwaway
 * DependencyObject and caching the answer for later reads.
 */
using System.ComponentModel;
using System.Windows;

namespace CSM.Common
{
    public static class DesignerHelper
    {
        private static bool? _designMode;

        public static bool IsDesignMode
        {
            get
            {
                if (_designMode == null)
                    _designMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());

                return _designMode.Value;
            }
        }
    }
}
