/*
 * Checks the attribute-driven maps and the shared mapper. Line, Order and Product carry
 * CreateMapTo or CreateMapFrom, Tag carries AutoMapper's own AutoMap, IgnoredLine is marked to be
 * skipped, and TestAutoProfile supplies profile maps. One test builds a mapper through
 * LoadAssemblyMapper on its own IocManager with an extra configurator. The others use Mapper and
 * the mappers that App resolves.
 */
using AutoMapper;
using Galbenia.AutoMappers;
using Galbenia.Dependency;
using Galbenia.Reflection;
using Xunit;

namespace Galbenia.Tests;

public class LineDto
{
    public string Sku { get; set; }
    public int Quantity { get; set; }
}

[CreateMapTo(typeof(LineDto))]
public class Line
{
    public string Sku { get; set; }
    /// <summary>
    /// Text here but int in LineDto, so mapping Quantity relies on AutoMapper converting "2" to 2.
    /// </summary>
    public string Quantity { get; set; }
}

public class OrderDto
{
    public string Number { get; set; }
    public List<LineDto> Lines { get; set; }
    /// <summary>
    /// Reads Order.Buyer; the lookup of the named source member ignores case.
    /// </summary>
    [MapFrom("Buyer")]
    public string Customer { get; set; }
    /// <summary>
    /// This Galbenia attribute is the one CreateAutoAttributeMaps checks to ignore a member, so
    /// Secret stays null after mapping.
    /// </summary>
    [Galbenia.AutoMappers.IgnoreMap]
    public string Secret { get; set; }
    /// <summary>
    /// Order.Previous maps through the same Order to OrderDto map, so the nested order needs no
    /// extra map.
    /// </summary>
    public OrderDto Previous { get; set; }
}

// Scans its member types: Line gets its own map, and the member of its own type does not recurse.
[CreateMapTo(typeof(OrderDto))]
public class Order
{
    public string Number { get; set; }
    public List<Line> Lines { get; set; }
    public string Buyer { get; set; }
    public string Secret { get; set; }
    public Order Previous { get; set; }
}

public class ProductRow
{
    public string Code { get; set; }
    public string Price { get; set; }
}

[CreateMapFrom(typeof(ProductRow))]
public class Product
{
    [MapFrom("Code")]
    public string Id { get; set; }
    /// <summary>
    /// decimal against the row's text Price, so "9.5" must arrive as 9.5m.
    /// </summary>
    public decimal Price { get; set; }
}

public class TagSource
{
    public string Label { get; set; }
}

/// <summary>
/// ReverseMap also creates the Tag to TagSource map, which the first test checks in both
/// directions.
/// </summary>
[AutoMap(typeof(TagSource), ReverseMap = true)]
public class Tag
{
    public string Label { get; set; }
}

/// <summary>
/// Its CreateMapTo is never applied because of IgnoreMap, so mapping an IgnoredLine throws for lack
/// of a map.
/// </summary>
[Galbenia.AutoMappers.IgnoreMap]
[CreateMapTo(typeof(LineDto))]
public class IgnoredLine
{
    public string Sku { get; set; }
}

public class AttributeMappingTests
{
    private static Order NewOrder()
    {
        return new Order
        {
            Number = "A1",
            Buyer = "Ann",
            Secret = "s3cret",
            Lines = new List<Line> { new Line { Sku = "x", Quantity = "2" } },
            Previous = new Order { Number = "A0" }
        };
    }

    private static void AssertOrder(OrderDto dto)
    {
        Assert.Equal("A1", dto.Number);
        Assert.Equal("Ann", dto.Customer);
        Assert.Null(dto.Secret);
        // Assert.Single fails unless exactly one line was mapped, and that line's text Quantity
        // "2" must be the int 2.
        Assert.Equal(2, Assert.Single(dto.Lines).Quantity);
        Assert.Equal("A0", dto.Previous.Number);
    }

    [Fact]
    public void LoadAssemblyMapperMapsTheAttributeTypesAndConfigurators()
    {
        var configurators = App.Resolve<IAutoMapperConfiguration>().Configurators;
        // Adds a TagSource to LineDto map that no attribute declares, checked later by mapping a
        // TagSource to LineDto.
        configurators.Add(cfg => cfg.CreateMap<TagSource, LineDto>().ForMember(d => d.Sku, opt => opt.MapFrom(s => s.Label)));
        // A separate manager, disposed at the end of the test; the type finder still comes from
        // App.
        using var ioc = new IocManager();
        var loader = new LoadAssemblyMapper(ioc, App.Resolve<ITypeFinder>());

        var mapper = loader.Initialize(configurators);

        AssertOrder(mapper.Map<OrderDto>(NewOrder()));
        var product = mapper.Map<Product>(new ProductRow { Code = "P7", Price = "9.5" });
        Assert.Equal("P7", product.Id);
        Assert.Equal(9.5m, product.Price);
        Assert.Equal("t", mapper.Map<Tag>(new TagSource { Label = "t" }).Label);
        Assert.Equal("t", mapper.Map<TagSource>(new Tag { Label = "t" }).Label);
        Assert.Equal("t", mapper.Map<LineDto>(new TagSource { Label = "t" }).Sku);
        // A class marked [IgnoreMap] gets no attribute maps.
        Assert.Throws<AutoMapperMappingException>(() => mapper.Map<LineDto>(new IgnoredLine { Sku = "x" }));
        // A second call keeps the first mapper and ignores the new list.
        Assert.Same(mapper, loader.Initialize(null));
    }

    [Fact]
    public void MapperScansMemberTypesOfAttributeMaps()
    {
        // No Initialize call: Mapper maps Order together with its nested lines, so the scan of
        // member types must have reached Line.
        AssertOrder(Mapper.Map<OrderDto>(NewOrder()));
        Assert.Equal(9.5m, Mapper.Map<Product>(new ProductRow { Code = "P7", Price = "9.5" }).Price);
    }
}

public class ProfileSource
{
    public string Count { get; set; }
}

public class ProfileTarget
{
    public int Total { get; set; }
}

public class ProfileRow
{
    public string Count { get; set; }
}

// Found by LoadAssemblyAutoMapper because this test assembly is named TelriDor.Web.*.
public class TestAutoProfile : AutoProfile
{
    public TestAutoProfile()
    {
        // Count is text and Total is an int, so "12" becomes 12 through AutoMapper's conversion.
        CreateMap<ProfileSource, ProfileTarget>().ForMember(d => d.Total, opt => opt.MapFrom(s => s.Count));
        // Count copies across by name as text; the ProjectTo check relies on this map.
        CreateMap<ProfileSource, ProfileRow>();
    }
}

public class SharedMapperTests
{
    [Fact]
    public void SharedMapperMapsByAutoProfile()
    {
        // Both tests in this class call Initialize first, so each passes whichever runs first.
        App.Resolve<ILoadAssemblyMapper>().Initialize();

        Assert.Equal(12, App.Resolve<IMapper>().Map<ProfileTarget>(new ProfileSource { Count = "12" }).Total);
    }

    [Fact]
    public void ObjectMapperMapsThroughTheSharedMapper()
    {
        App.Resolve<ILoadAssemblyMapper>().Initialize();
        var objectMapper = App.Resolve<IGalbeniaObjectMapper>();
        var source = new ProfileSource { Count = "5" };

        Assert.IsType<AutoMapperObjectMapper>(objectMapper);
        Assert.Equal(5, objectMapper.Map<ProfileTarget>(source).Total);
        Assert.Equal(5, ((ProfileTarget)objectMapper.Map(source, typeof(ProfileSource), typeof(ProfileTarget))).Total);
        var destination = new ProfileTarget();
        // Mapping onto an existing object returns that same object, filled in.
        Assert.Same(destination, objectMapper.Map(source, destination));
        Assert.Equal(5, destination.Total);
        // The same destination is overwritten, with Total going from 5 to 7.
        Assert.Equal(7, ((ProfileTarget)objectMapper.Map(new ProfileSource { Count = "7" }, destination, typeof(ProfileSource), typeof(ProfileTarget))).Total);
        Assert.Equal(new[] { "1", "2" }, objectMapper.ProjectTo<ProfileRow>(
            new[] { new ProfileSource { Count = "1" }, new ProfileSource { Count = "2" } }.AsQueryable()).Select(r => r.Count));
    }
}
