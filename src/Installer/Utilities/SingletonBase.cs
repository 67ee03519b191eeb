/*
 * Gives a type T one shared, lazily created instance: the first read of Instance builds it with
 * Activator.CreateInstance under a static lock, and later reads return the same object.
 * LoadAllProperties reads every public property of T on the current object through reflection,
 * running each getter and discarding the value.
 */
using System;
using System.Reflection;

namespace Installer.Utilities
{
    public class SingletonBase<T> where T : new()
    {
        private static readonly object Threadlock = new();
        private static T? _instance = default;

        public static T Instance
        {
            get
            {
                lock (Threadlock)
                {
                    // ReSharper disable once ConvertIfStatementToReturnStatement
                    if (_instance == null)
                    {
                        var instance = (T?)Activator.CreateInstance(typeof(T));
                        _instance = instance;
                        return instance!;
                    }
                    return _instance;
                }
            }
        }

        public virtual void LoadAllProperties()
        {
            var propertiesInfo = typeof(T).GetProperties();
            foreach (var propertyInfo in propertiesInfo)
            {
                propertyInfo.GetValue(this);
            }
        }
    }
}
