// Stand-in for the Tallabex framework: country list options (bound from shared/countries.json).
using System.Collections.Generic;
namespace Tallabex.Ordering;

public class CountriesDto
{
    public List<CountryDto> Countries { get; set; } = new();
}

public class CountryDto
{
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
}
