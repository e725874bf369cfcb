using System;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    public static class CommandViewModelExtensions
    {
        /// <summary>
        /// Puts the command into the model's command property and registers it with the model,
        /// unregistering the command the property held before.
        /// </summary>
        public static void SetCommand<TObject, TProperty>(this TObject model, Expression<Func<TObject, TProperty>> selectorExpression, TProperty command)
            where TObject : CommandViewModel
            where TProperty : ICommand
        {
            CommandViewModel.AssignCommand(model, selectorExpression, command);
        }
    }
}
