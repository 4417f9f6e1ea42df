/*
 * Runs a few library features in turn and prints each result. It registers and resolves a service
 * through App, and maps a form whose text Age becomes an int and whose Nick fills Name. It reads
 * texts through a registered IGalbeniaLanguageBase and makes a sequential GUID.
 */
using Galbenia;
using Galbenia.AutoMappers;
using Galbenia.Language;

// A service through App.
App.Register<IClock, FixedClock>();
Console.WriteLine($"Service: {App.Resolve<IClock>().Now()}");

// Mapping: text to int, and a [MapFrom] rename.
var user = Mapper.Map<User>(new UserForm { Age = "42", Nick = "Neo" });
Console.WriteLine($"Mapped: Age={user.Age} (int), Name={user.Name}");

// Texts through the caller's own IGalbeniaLanguageBase.
App.Register<IGalbeniaLanguageBase, Texts>();
AppLanguage.InitLang("EN");
Console.WriteLine($"Text: {AppLanguage.GetText("greeting")} / {AppLanguage.GetText("unknown", "(default)")}");

Console.WriteLine($"Sequential GUID: {SequentialGuidGenerator.Instance.Create()}");

public interface IClock
{
    string Now();
}

public class FixedClock : IClock
{
    public string Now()
    {
        // Fixed moment, so the printed service value is the same on every run; LongDataFormatCN
        // gives yyyy-MM-dd HH:mm:ss, here 2020-03-05 14:07:09.
        return new DateTime(2020, 3, 5, 14, 7, 9).LongDataFormatCN();
    }
}

public class UserForm
{
    public string Age { get; set; }
    public string Nick { get; set; }
}

public class User
{
    public int Age { get; set; }

    [MapFrom("Nick")]
    public string Name { get; set; }
}

public class Texts : IGalbeniaLanguageBase
{
    private string lang = "CN";

    public void InitLang(string langKey)
    {
        lang = langKey;
    }

    public string GetLangStr(string langId)
    {
        // Only greeting has a text: EN gives Hello and any other key, including the starting CN,
        // gives the Chinese one; every other id gives null.
        return langId == "greeting" ? (lang == "EN" ? "Hello" : "你好") : null;
    }
}
