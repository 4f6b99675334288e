namespace System.Runtime.CompilerServices
{
    using System;

    /// <summary>
    /// Same as System.Runtime.CompilerServices.ExtensionAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class ExtensionAttribute : Attribute
    {
        public ExtensionAttribute()
        {
        }
    }
}
