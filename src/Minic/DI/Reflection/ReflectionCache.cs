/*
 * Builds, for one type, the lists of fields and properties that carry InjectAttribute, so
 * injection can reuse them without reflecting again. The constructor fills both lists at once by
 * walking the type and then each base type in turn, most derived first, stopping before object.
 * Non-public members are included, which is how private [Inject] fields on commands are found.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Minic.DI.Reflection
{
    public class ReflectionCache
    {
        public readonly Type ReflectedType;


        public ReflectionCache(Type reflectedType)
        {
            ReflectedType = reflectedType;
            Fields = new LinkedList<FieldInfo>();
            Properties = new LinkedList<PropertyInfo>();

            AddFields(ReflectedType);
            AddProperties(ReflectedType);
        }


        public LinkedList<FieldInfo> Fields { get; private set; }
        public LinkedList<PropertyInfo> Properties { get; private set; }


        private void AddFields( Type reflectedType )
        {
            // Includes non-public instance members declared by this type only; each base type is
            // walked separately, so an inherited member is found once, from the type declaring it.
            MemberInfo [] members = reflectedType.FindMembers(MemberTypes.Field, BindingFlags.SetProperty | BindingFlags.SetField | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, null);

            foreach (var member in members)
            {
                // Any member marked with the attribute counts; the attribute allows only one
                // instance per member.
                var attributes = member.GetCustomAttributes(typeof(InjectAttribute), true);

                // Contains is a linear scan of the list and keeps a member from being added twice.
                if (attributes.Length > 0 && Fields.Contains((FieldInfo)member) == false)
                {
                    Fields.AddLast((FieldInfo)member);
                }
            }

            // Recursion goes up one base type per call and ends at a type deriving directly from
            // object, so object itself is never scanned.
            if (reflectedType.BaseType != typeof(object))
            {
                AddFields(reflectedType.BaseType);
            }
        }

        private void AddProperties( Type reflectedType )
        {
            MemberInfo [] members = reflectedType.FindMembers(MemberTypes.Property, BindingFlags.SetProperty | BindingFlags.SetField | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, null);

            foreach (var member in members)
            {
                var attributes = member.GetCustomAttributes(typeof(InjectAttribute), true);

                if (attributes.Length > 0 && Properties.Contains((PropertyInfo)member) == false)
                {
                    Properties.AddLast((PropertyInfo)member);
                }
            }

            // Same walk as for fields, so properties also come out most derived type first.
            if (reflectedType.BaseType != typeof(object))
            {
                AddProperties(reflectedType.BaseType);
            }
        }
    }
}
