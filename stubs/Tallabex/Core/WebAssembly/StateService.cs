// Stand-in for the Tallabex framework: hand-over of values stored ahead for a key.
using System;
using System.Threading.Tasks;

namespace Tallabex.AspNetCore.WebAssembly;

public interface IStateService
{
    Task<T> GetOrAddValue<T>(string key, Func<Task<T>> factory);
}

/// <summary>
/// Hands out a value stored ahead for the key, else awaits the factory. This client stores no
/// values ahead, so every call reaches the factory (it is not a session cache).
/// </summary>
public class StateService : IStateService
{
    public Task<T> GetOrAddValue<T>(string key, Func<Task<T>> factory) => factory();
}
