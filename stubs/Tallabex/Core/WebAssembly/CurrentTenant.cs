// Stand-in for the Tallabex framework: the current tenant's values (configuration section "Tenant").
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;

namespace Tallabex.AspNetCore.WebAssembly.MultiTenancy;

public interface ICurrentTenant
{
    IDictionary<string, string> Values { get; }
}

public class CurrentTenant : ICurrentTenant
{
    private readonly IConfiguration _configuration;

    public CurrentTenant(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public IDictionary<string, string> Values
    {
        get
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (IConfigurationSection section in _configuration.GetSection("Tenant").GetChildren())
            {
                if (section.Value is not null)
                    values[section.Key] = section.Value;
            }
            return values;
        }
    }
}
