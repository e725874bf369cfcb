/*
 * Contract for a view model that holds a bindable list of resources and add and remove commands.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings.Commands;
using CentralServer;

namespace Garvanex.Shell.Views.Common
{
    public interface IResourceSelectorViewModel
    {
        BindingList<IResource> Resources { get; }
        ICommand AddCommand { get; }
        ICommand RemoveCommand { get; }

        bool GetIsSelected(int index);

        /// <summary>
        /// Selections for both sides are passed as lists of integer indexes.
        /// </summary>
        void SelectLeft(IList<int> indexes);
        void SelectRight(IList<int> indexes);
    }
}
