using System;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews
{
    public class ViewInfo
    {
        public System.Drawing.Image Image { get; set; }
        public string Text { get; set; }
        public Func<IView> Activator { get; set; }
        /// <summary>
        /// Without an Activator an empty GarvanexXtraView is used. View stays null until this runs.
        /// </summary>
        public void CreateView()
        {
            View = Activator != null ? Activator() : new GarvanexXtraView();
            
        }
        public IView View { get; private set; }
        
        public Func<bool> IsVisibleDelegate { get; set; }
        public Func<bool> IsEnabledDelegate { get; set; }
    }
}
