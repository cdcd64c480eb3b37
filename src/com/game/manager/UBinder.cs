/*
 * Resolves serialized type names only against the executing assembly and ignores the recorded
 * assembly name; it returns null when no type matches.
 */
namespace com.game.manager
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;

    public class UBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            return executingAssembly.GetType(typeName);
        }
    }
}
