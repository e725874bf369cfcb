/*
 * Looks up a named element inside a control template applied to a given parent and casts it to the
 * requested type, throwing when the name is absent.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CSM.Common.Extensions
{
    public static class ControlTemplateExtensions
    {
        public static T GetByName<T>(this ControlTemplate template, string name, FrameworkElement templateParent) where T : UIElement
        {
            var uiElement = template.FindName(name, templateParent);
            if (uiElement == null)
                throw new Exception(string.Format("Template child {0} not found", name));
            return (T)uiElement;
        }
    }
}
