/*
 * Looks up a public property by name once, then reads it from any object passed in. If no property
 * has that name, property stays null and Get throws.
 */
using System;
using System.Reflection;

namespace ZalsaTia.Scouting
{
    internal class PropertyAccessor
    {
        private PropertyInfo property;

        public PropertyAccessor(Type targetType, string propertyName)
        {
            property = targetType.GetProperty(propertyName);
        }

        public object Get(object target)
        {
            return property.GetValue(target, null);
        }
    }
}
