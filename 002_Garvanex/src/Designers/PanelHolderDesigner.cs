/*
 * Lets a control that exposes an inner panel through IPanelHolder have that panel edited in the
 * designer, so child controls can be dropped onto it. Components without the interface, or with a
 * null Panel, get only the default ParentControlDesigner behaviour.
 */
using System.ComponentModel;
using System.Windows.Forms.Design;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Designers
{
    public class PanelHolderDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            var accessor = component as IPanelHolder;
            if (accessor == null)
                return;

            var panel = accessor.Panel;
            if (panel != null)
            {
                // The design-time name comes from ReflectionHelpers reading the h => h.Panel
                // lambda, not from a string literal.
                EnableDesignMode(
                    panel, ReflectionHelpers.GetPropertyName<IPanelHolder, System.Windows.Forms.Panel>(h => h.Panel));
            }
        }
    }
}
