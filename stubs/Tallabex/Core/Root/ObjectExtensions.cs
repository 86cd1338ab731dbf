// Stand-in for the Tallabex framework: general object helpers (With, CloneJson).
using System;
using Newtonsoft.Json;

namespace Tallabex;

public static class ObjectExtensions
{
    /// <summary>Runs the action on the object and hands the same object back.</summary>
    public static T With<T>(this T obj, Action<T> action)
    {
        action(obj);
        return obj;
    }

    /// <summary>Deep copy through a Newtonsoft JSON round trip, keeping the runtime type.</summary>
    public static T CloneJson<T>(this T obj)
    {
        if (obj is null)
            return obj;
        string json = JsonConvert.SerializeObject(obj);
        return (T)JsonConvert.DeserializeObject(json, obj.GetType())!;
    }
}
