namespace Garvanex.Infrastructure.Bindings
{
  using System;
  using System.Linq.Expressions;

  public static class ValidatableViewModelExtensions
  {
    /// <summary>
    /// Puts the submodel into the model's property and registers it under the property's name,
    /// detaching the submodel the property held before.
    /// </summary>
    public static void AssignSubmodel<TObject, TProperty>(this TObject model, Expression<Func<TObject, TProperty>> selectorExpression, TProperty submodel)
      where TObject : ValidatableViewModel
      where TProperty : ValidatableViewModel
    {
      ValidatableViewModel.AssignSubmodelOf(model, selectorExpression, submodel);
    }
  }
}
