/*
 * Checks the mapping layer over AutoMapper: the static Mapper's conversions between text, numbers
 * and dates, and attribute-driven renames, ignores and create-maps. It also checks mappers built
 * from a caller's configuration through ICreateMapper, the MapTo extension overloads and their
 * null handling, and the null object mapper. Form and AssertPerson give one source and its
 * expected Person for several tests.
 */
using AutoMapper;
using Galbenia.AutoMappers;
using Galbenia.Dependency;
using Galbenia.Exceptions;
using Galbenia.Reflection;
using Xunit;

namespace Galbenia.Tests;

public class PersonForm
{
    public string Age { get; set; }
    public string Height { get; set; }
    public string Salary { get; set; }
    public string Birthday { get; set; }
    public DateTime Created { get; set; }
    public string Nick { get; set; }
    /// <summary>
    /// Caption's value lands in Person.Title.
    /// </summary>
    [Galbenia.AutoMappers.MapTo("Title")]
    public string Caption { get; set; }
}

public class Person
{
    public int Age { get; set; }
    public double Height { get; set; }
    public decimal Salary { get; set; }
    public DateTime Birthday { get; set; }
    public string Created { get; set; }
    /// <summary>
    /// Name is filled from PersonForm.Nick, not from a member called Name.
    /// </summary>
    [MapFrom("Nick")]
    public string Name { get; set; }
    public string Title { get; set; }
}

public class Note
{
    public string Text { get; set; }
    public string Secret { get; set; }
}

/// <summary>
/// The map from Note to NoteDto comes from this attribute; IgnoreMap below keeps Secret out of it.
/// </summary>
[CreateMapFrom(typeof(Note))]
public class NoteDto
{
    public string Text { get; set; }
    [Galbenia.AutoMappers.IgnoreMap]
    public string Secret { get; set; }
}

public class MappingTests
{
    private static PersonForm Form()
    {
        return new PersonForm
        {
            Age = "42", Height = "1.5", Salary = "3.5", Birthday = "2001-02-03",
            Created = new DateTime(2020, 3, 5, 14, 7, 9), Nick = "Neo", Caption = "Mr"
        };
    }

    private static void AssertPerson(Person person)
    {
        Assert.Equal(42, person.Age);
        Assert.Equal(1.5, person.Height);
        Assert.Equal(3.5m, person.Salary);
        Assert.Equal(new DateTime(2001, 2, 3), person.Birthday);
        // new DateTime(2020, 3, 5, 14, 7, 9) is written as "2020-03-05 14:07:09", year-month-day
        // with a 24-hour clock.
        Assert.Equal("2020-03-05 14:07:09", person.Created);
        Assert.Equal("Neo", person.Name);
        Assert.Equal("Mr", person.Title);
    }

    [Fact]
    public void MapperMapsWithConversionsAndRenames()
    {
        AssertPerson(Mapper.Map<Person>(Form()));
    }

    [Fact]
    public void MapperMapsByTypesAndIntoADestination()
    {
        AssertPerson((Person)Mapper.Map(Form(), typeof(PersonForm), typeof(Person)));

        var destination = new Person();
        Assert.Same(destination, Mapper.Map(Form(), destination));
        AssertPerson(destination);
    }

    [Fact]
    public void TextThatIsEmptyOrNotANumberBecomesZero()
    {
        // "abc", "" and "1e999x" all give zero and a blank Birthday gives DateTime.MinValue, but
        // non-blank text that is not a date throws AutoMapperMappingException.
        var person = Mapper.Map<Person>(new PersonForm { Age = "abc", Height = "", Salary = "1e999x", Birthday = " " });

        Assert.Equal(0, person.Age);
        Assert.Equal(0, person.Height);
        Assert.Equal(0m, person.Salary);
        Assert.Equal(DateTime.MinValue, person.Birthday);
        Assert.Throws<AutoMapperMappingException>(() => Mapper.Map<Person>(new PersonForm { Birthday = "not a date" }));
    }

    [Fact]
    public void NullSourceGivesTheDefault()
    {
        // A null source gives null through both the generic and the Type overloads.
        Assert.Null(Mapper.Map<Person>(null));
        Assert.Null(Mapper.Map(null, typeof(PersonForm), typeof(Person)));
    }

    [Fact]
    public void CreateMapperTakesTheCallersExpression()
    {
        var createMapper = App.Resolve<ICreateMapper>();

        // The caller's rule for Name replaces the Nick rename, while Age still converts from "42"
        // to 42.
        var mapper = createMapper.CreateMappings(cfg =>
            cfg.CreateMap<PersonForm, Person>().ForMember(p => p.Name, opt => opt.MapFrom(f => f.Nick + "!")));
        Assert.Equal("Neo!", mapper.Map<Person>(Form()).Name);
        Assert.Equal(42, mapper.Map<Person>(Form()).Age);

        // With destination validation, every Person member needs a rule; ignoring Title lets the
        // map run, leaving Title null while Name still comes from Nick.
        var validated = createMapper.Map<PersonForm, Person>(Form(), MapperValidation.Destination,
            cfg => cfg.CreateMap<PersonForm, Person>(MemberList.Destination).ForMember(p => p.Title, opt => opt.Ignore()));
        Assert.Null(validated.Title);
        Assert.Equal("Neo", validated.Name);
    }

    [Fact]
    public void MapToExtensions()
    {
        AssertPerson(Form().MapTo<PersonForm, Person>());

        var destination = new Person();
        Assert.Same(destination, Form().MapTo(destination));
        AssertPerson(destination);

        Assert.Equal("Neo?", Form().MapTo<PersonForm, Person>(cfg =>
            cfg.CreateMap<PersonForm, Person>().ForMember(p => p.Name, opt => opt.MapFrom(f => f.Nick + "?"))).Name);

        AssertPerson(Form().MapTo<PersonForm, Person>(MapperValidation.None));
        // The MapperValidation overload maps by the plain map alone, without the attribute maps.
        var note = new Note { Text = "t", Secret = "s" };
        // The plain overload uses the CreateMapFrom map, where IgnoreMap leaves Secret null.
        Assert.Null(note.MapTo<Note, NoteDto>().Secret);
        Assert.Equal("s", note.MapTo<Note, NoteDto>(MapperValidation.None).Secret);

        PersonForm none = null;
        // A null source leaves the given destination untouched and returns it; the other overloads
        // return null.
        Assert.Same(destination, none.MapTo(destination));
        Assert.Null(none.MapTo<PersonForm, Person>());
        Assert.Null(none.MapTo<PersonForm, Person>(MapperValidation.Source));
    }

    [Fact]
    public void NullObjectMapperThrows()
    {
        // NullObjectMapper throws a GalbeniaException whose message names IGalbeniaObjectMapper.
        var ex = Assert.Throws<GalbeniaException>(() => NullObjectMapper.Instance.Map<Person>(Form()));
        Assert.Contains("IGalbeniaObjectMapper", ex.Msg);
    }
}
