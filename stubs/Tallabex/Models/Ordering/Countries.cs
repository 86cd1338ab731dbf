// Stand-in for the Tallabex framework: the country options bound from shared/countries.json.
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
