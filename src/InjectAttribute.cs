using System;

/// <summary>
/// Marks a field or property for injection.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
public class InjectAttribute : Attribute 
{
}
