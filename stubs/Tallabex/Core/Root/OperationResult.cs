// Stand-in for the Tallabex framework: the result wrapper of an API operation.
namespace Tallabex;

public class OperationResult<T>
{
    public bool Succeeded { get; set; }

    public T? Value { get; set; }

    public string? Error { get; set; }
}
