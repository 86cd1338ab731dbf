// Stand-in for the Tallabex framework: object helpers and the API operation result.
using Newtonsoft.Json;

namespace Tallabex;

public static class ObjectExtensions
{
    public static T With<T>(this T obj, Action<T> action)
    {
        action(obj);
        return obj;
    }

    public static T CloneJson<T>(this T obj)
        => obj is null ? obj : (T)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(obj), obj.GetType())!;
}

public class OperationResult<T>
{
    public bool Succeeded { get; set; }
    public T? Value { get; set; }
    public string? Error { get; set; }
}
