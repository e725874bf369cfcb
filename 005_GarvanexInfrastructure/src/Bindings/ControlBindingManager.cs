/*
 * Keeps, per thread, a registry from each Control to its ControlBindings, creating the entry on
 * first lookup and disposing it when the control's handle is destroyed. The indexer is the only
 * place entries are added and HandleDestroyed is subscribed, once per new entry, and
 * OwnerHandleDestroyed undoes both.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Bindings
{
    public class ControlBindingManager
    {
        private readonly Dictionary<Control, ControlBindings> _bindingManagers = new Dictionary<Control, ControlBindings>(); 

        /// <summary>
        /// Each thread gets its own manager, so Default read on another thread returns a different
        /// registry that does not see these bindings.
        /// </summary>
        private static readonly ThreadLocal<ControlBindingManager> BindingManagerThreadLocal = new ThreadLocal<ControlBindingManager>(() =>
            new ControlBindingManager());


        public static ControlBindingManager Default
        {
            get
            {
                return BindingManagerThreadLocal.Value;
            }
        }

        public ControlBindings this[Control owner]
        {
            get
            {
                ControlBindings bindings;
                if (!_bindingManagers.TryGetValue(owner, out bindings))
                {
                    bindings = new ControlBindings(owner);
                    _bindingManagers.Add(owner, bindings);
                    bindings.Control.HandleDestroyed += OwnerHandleDestroyed;
                }

                return bindings;
            }
        }

        private void OwnerHandleDestroyed(object sender, EventArgs e)
        {
            var owner = (Control)sender;
            // Removing the entry and the handler before Dispose means a later lookup for the same
            // control builds a fresh ControlBindings instead of returning the disposed one.
            var bindings = _bindingManagers[owner];
            _bindingManagers.Remove(owner);
            owner.HandleDestroyed-=OwnerHandleDestroyed;

            bindings.Dispose();
        }
    }
}
