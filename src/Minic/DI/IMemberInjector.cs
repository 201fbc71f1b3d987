/*
 * Declares injection into one field or one property of a container, each returning a bool.
 */
namespace Minic.DI
{
    using System.Reflection;
    
    public interface IMemberInjector
    {
        bool InjectIntoField(FieldInfo fieldInfo, object container);
        bool InjectIntoProperty(PropertyInfo propertyInfo, object container);
    }
}
