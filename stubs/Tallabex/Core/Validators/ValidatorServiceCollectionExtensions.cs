// Stand-in for the Tallabex framework: validator registration by assembly scan.
using System.Reflection;
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;

namespace Tallabex.Validators;

public static class ValidatorServiceCollectionExtensions
{
    public static IServiceCollection AddValidators(this IServiceCollection services, Assembly assembly)
        => services.AddValidatorsFromAssembly(assembly);
}
