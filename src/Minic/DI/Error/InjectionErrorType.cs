/*
 * Names the kinds of injection error, such as duplicate bindings, unassignable types, missing
 * bindings and a binding made after injection.
 */
namespace Minic.DI.Error
{
    
    public enum InjectionErrorType
    {
        AlreadyAddedBindingForType,
        AlreadyAddedTypeWithDifferentProvider,
        TypeNotAssignableToTarget,
        ValueNotAssignableToBindingType,
        CanNotFindBindingForType,
        BindingAfterInjection,
    }
}
