using System.Reflection;
using NUnit.Framework;

namespace UnitTests
{
    public static class InstanceComparer<T>
    {
        /// <summary>
        /// Fails when a field of the two instances differs.
        /// </summary>
        public static void Compare(T expected, T actual)
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Assert.That(field.GetValue(actual), Is.EqualTo(field.GetValue(expected)), field.Name);
            }
        }
    }
}
