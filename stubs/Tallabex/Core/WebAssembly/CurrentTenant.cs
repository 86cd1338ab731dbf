// Stand-in for the Tallabex framework: the current tenant (configuration section "Tenant").
using Microsoft.Extensions.Configuration;

namespace Tallabex.AspNetCore.WebAssembly.MultiTenancy;

public interface ICurrentTenant { IDictionary<string, string> Values { get; } }

public class CurrentTenant(IConfiguration configuration) : ICurrentTenant
{
    public IDictionary<string, string> Values => configuration.GetSection("Tenant").GetChildren()
        .Where(s => s.Value is not null).ToDictionary(s => s.Key, s => s.Value!, StringComparer.OrdinalIgnoreCase);
}
