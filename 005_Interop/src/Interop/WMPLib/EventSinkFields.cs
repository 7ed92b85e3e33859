using System;
using System.Reflection;

namespace Interop.WMPLib
{
    /// <summary>
    /// Shared by the event providers: the current values of a sink's fields, so a removal that
    /// changed no handler can be seen by comparing them before and after.
    /// </summary>
    internal static class EventSinkFields
    {
        internal static object[] Of(object sink)
        {
            return Array.ConvertAll(sink.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), f => f.GetValue(sink));
        }
    }
}
