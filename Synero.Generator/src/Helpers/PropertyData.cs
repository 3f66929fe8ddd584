using System;

namespace Synero.Generator.Helpers
{
    /// <summary>
    /// A value handed to a T4 template as a parameter, with the type the template declares.
    /// </summary>
    public class PropertyData
    {
        public object Value { get; private set; }
        public Type Type { get; private set; }

        public PropertyData(object value, Type type)
        {
            Value = value;
            Type = type;
        }
    }
}
