/*
 * Exercises the helper types through their public calls alone. It covers GUID ordering per
 * database type, AsyncLock and AsyncSemaphore queuing, and the Locking and dispose-action helpers.
 * It also covers date formatting and truncation, MD5 text in hex and Base64, the reflection member
 * cache and GetMethod. Result messages, AppLanguage over a registered IGalbeniaLanguageBase, and
 * the exception and logger types are checked last. The assertions record edge cases such as null
 * input, undefined enum values, repeated Dispose and text that does not parse back.
 */
using System.Data.SqlTypes;
using System.Globalization;
using Galbenia.AutoMappers;
using Galbenia.Common;
using Galbenia.Dependency;
using Galbenia.Exceptions;
using Galbenia.Language;
using Galbenia.Reflection;
using Xunit;

namespace Galbenia.Tests;

public class GuidTests
{
    // Values made in the same millisecond sort randomly, so each pair is made apart.
    private static (Guid, Guid) TwoApart(Func<Guid> create)
    {
        var first = create();
        // Sleep blocks the test thread for at least 5 ms, so the two values come from different
        // milliseconds.
        Thread.Sleep(5);
        return (first, create());
    }

    [Fact]
    public void SqlServerGuidsSortAsSqlServerComparesThem()
    {
        var (first, second) = TwoApart(() => SequentialGuidGenerator.Instance.Create());

        // SqlGuid compares in SQL Server's order, so Create with no argument must put the time
        // where SQL Server compares first.
        Assert.True(new SqlGuid(first).CompareTo(new SqlGuid(second)) < 0);
    }

    [Fact]
    public void OracleGuidsSortAsBytes()
    {
        var (first, second) = TwoApart(() => SequentialGuidGenerator.Instance.Create(SequentialGuidDatabaseType.Oracle));

        var a = first.ToByteArray();
        var b = second.ToByteArray();
        // Compares the raw bytes from ToByteArray in order, so the Oracle layout must put the time
        // first in byte order.
        Assert.True(a.AsSpan().SequenceCompareTo(b) < 0);
    }

    [Fact]
    public void MySqlGuidsSortAsText()
    {
        var (first, second) = TwoApart(() => SequentialGuidGenerator.Instance.Create(SequentialGuidDatabaseType.MySql));

        // Ordinal compare of the text form, so the MySql layout must put the time where ToString
        // prints it first.
        Assert.True(string.CompareOrdinal(first.ToString(), second.ToString()) < 0);
    }

    [Fact]
    public void UndefinedDatabaseTypeThrowsAndRegularGuidsDiffer()
    {
        // An undefined SequentialGuidDatabaseType value is rejected with InvalidOperationException
        // rather than given a default layout.
        Assert.Throws<InvalidOperationException>(() => SequentialGuidGenerator.Instance.Create((SequentialGuidDatabaseType)99));

        IGuidGenerator regular = new RegularGuidGenerator();
        // Checks only that each call makes a new value; two random GUIDs are equal only with
        // negligible chance.
        Assert.NotEqual(regular.Create(), regular.Create());
    }
}

public class LockTests
{
    [Fact]
    public async Task AsyncLockWaitsForTheHolder()
    {
        var asyncLock = new AsyncLock();
        var first = await asyncLock.LockAsync();

        // The lock is held, so the second LockAsync stays pending until the first holder is
        // disposed.
        var second = asyncLock.LockAsync();
        Assert.False(second.IsCompleted);
        first.Dispose();
        (await second.WaitAsync(TimeSpan.FromSeconds(5))).Dispose();
        // Once both holders are disposed, a new LockAsync completes synchronously.
        Assert.True(asyncLock.LockAsync().IsCompleted);
    }

    [Fact]
    public void AsyncSemaphoreHandsSlotsToWaitersInOrder()
    {
        // A negative starting count is rejected at construction.
        Assert.Throws<ArgumentOutOfRangeException>(() => new AsyncSemaphore(-1));
        var semaphore = new AsyncSemaphore(1);

        // Count 1 is taken at once, so the next two calls queue in call order.
        Assert.True(semaphore.WaitAsync().IsCompleted);
        var firstWaiter = semaphore.WaitAsync();
        var secondWaiter = semaphore.WaitAsync();
        // A Release with waiters completes the oldest waiter instead of raising the count.
        semaphore.Release();
        Assert.True(firstWaiter.IsCompleted);
        Assert.False(secondWaiter.IsCompleted);
        semaphore.Release();
        Assert.True(secondWaiter.IsCompleted);
        // With no waiters a release raises the count.
        semaphore.Release();
        Assert.True(semaphore.WaitAsync().IsCompleted);
        Assert.False(semaphore.WaitAsync().IsCompleted);
    }

    [Fact]
    public void LockingRunsInsideTheLock()
    {
        var gate = new object();
        var list = new List<int>();

        // Locking runs the delegate while holding the monitor of the object it is called on.
        gate.Locking(() => Assert.True(Monitor.IsEntered(gate)));
        list.Locking(l => l.Add(1));
        Assert.Equal(2, gate.Locking(() => Monitor.IsEntered(gate) ? 2 : 0));
        Assert.Equal(1, list.Locking(l => l.Count));
        // The delegate's exception propagates, and the next assertion shows the monitor was
        // released anyway.
        Assert.Throws<InvalidOperationException>(() => gate.Locking(() => throw new InvalidOperationException()));
        Assert.False(Monitor.IsEntered(gate));
    }

    [Fact]
    public void DisposeActionsRunOnEveryDispose()
    {
        var count = 0;
        // DisposableAction runs its action again on each Dispose, with no once-only guard.
        var disposable = new DisposableAction(() => count++);
        disposable.Dispose();
        disposable.Dispose();
        Assert.Equal(2, count);
        // DisposableAction rejects a null action at construction.
        Assert.Throws<ArgumentNullException>(() => new DisposableAction(null));

        // DisposeAction accepts null and then does nothing on Dispose, unlike DisposableAction.
        new DisposeAction(() => count++).Dispose();
        Assert.Equal(3, count);
        new DisposeAction(null).Dispose();
    }
}

public class DateTests
{
    /// <summary>
    /// A leap-year February moment with 750 ms, so month-end and time-keeping checks have a 29th
    /// and a fraction of a second to preserve.
    /// </summary>
    private static readonly DateTime Moment = new DateTime(2024, 2, 10, 14, 20, 33, 750);

    [Fact]
    public void Formats()
    {
        // LongDataFormatCN drops the 750 ms; FormatCN defaults to yyyy-MM-dd and accepts any other
        // format string.
        Assert.Equal("2024-02-10 14:20:33", Moment.LongDataFormatCN());
        Assert.Equal("2024-02-10", Moment.FormatCN());
        Assert.Equal("10/02/2024", Moment.FormatCN("dd/MM/yyyy"));
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), DateTimeExtensions.GetCruDate());
        Assert.Equal(DateTime.Now.ToString("yyyy-MM") + "-01", DateTimeExtensions.FirstOfNow());
    }

    [Fact]
    public void FirstAndLastDayOfMonthKeepTheTime()
    {
        Assert.Equal(new DateTime(2024, 2, 1, 14, 20, 33, 750), Moment.FirstDayOfMonth());
        // 2024 is a leap year, so February ends on the 29th, and the time of day carries over
        // unchanged.
        Assert.Equal(new DateTime(2024, 2, 29, 14, 20, 33, 750), Moment.LastDayOfMonth());
        // A date already on the last day of its month stays as it is.
        Assert.Equal(new DateTime(2023, 4, 30), new DateTime(2023, 4, 30).LastDayOfMonth());
        // AddMonths clamps 31 January to 28 February 2023, and the last day of that month is the
        // same day.
        Assert.Equal(new DateTime(2023, 2, 28), new DateTime(2023, 1, 31).AddMonths(1).LastDayOfMonth());
        Assert.Equal("2024-02-01", Moment.FirstDayOfMonth_String());
        Assert.Equal("2024/02/29", Moment.LastDayOfMonth_String("yyyy/MM/dd"));
    }

    [Fact]
    public void Truncation()
    {
        Assert.Equal(new DateTime(2024, 2, 10), Moment.ConverterDate());
        Assert.Equal(new DateTime(2024, 2, 10, 14, 20, 33), Moment.ConvertLongDate());
        // The value is formatted and parsed back, so HH:00 zeroes the minutes and seconds:
        // 14:20:33 becomes 14:00:00.
        Assert.Equal(new DateTime(2024, 2, 10, 14, 0, 0), Moment.ConverterDate("yyyy-MM-dd HH:00"));
        // Text that does not parse back gives the default.
        Assert.Equal(DateTime.MinValue, Moment.ConverterDate("yyyy#MM"));
        // ConverterDateFormat with an unparsable format returns the value it was given, here
        // Moment itself, rather than MinValue.
        Assert.Equal(Moment, Moment.ConverterDateFormat(Moment, "#"));
        // Only the date part is fixed; the time comes from the clock, so only Date is compared.
        Assert.Equal(new DateTime(2024, 2, 10), Moment.ToDayAppendNowTime().Date);
    }
}

public class Md5Tests
{
    [Fact]
    public void ComputesAndVerifies()
    {
        // MD5 of "abc" as lower-case hex; passing true gives the same digest in Base64.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5HashUtility.ComputeMd5("abc"));
        Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", Md5HashUtility.ComputeMd5("abc", true));
        // UTF-8 with no byte order mark.
        Assert.Equal("a7bac2239fcdcb3a067903d8077c4a07", Md5HashUtility.ComputeMd5("中文"));
        // Hex verification ignores case, while the upper-cased Base64 check below fails, so Base64
        // is compared exactly.
        Assert.True(Md5HashUtility.VerifyMd5("abc", "900150983CD24FB0D6963F7D28E17F72"));
        Assert.True(Md5HashUtility.VerifyMd5("abc", "kAFQmDzST7DWlj99KOF/cg==", true));
        Assert.False(Md5HashUtility.VerifyMd5("abc", "KAFQMDZST7DWLJ99KOF/CG==", true));
        Assert.False(Md5HashUtility.VerifyMd5("abd", "900150983cd24fb0d6963f7d28e17f72"));
    }

    [Fact]
    public void EmptyInputGivesEmptyText()
    {
        // Null text and an empty span both give an empty string rather than the digest of zero
        // bytes.
        Assert.Equal(string.Empty, Md5HashUtility.ComputeMd5((string)null));
        Assert.Equal(string.Empty, Md5HashUtility.ComputeMd5(ReadOnlySpan<byte>.Empty));
        // Empty text hashes to an empty string, which matches a null expected value; it never
        // matches a real digest, and real text never matches an empty one.
        Assert.True(Md5HashUtility.VerifyMd5("", null));
        Assert.False(Md5HashUtility.VerifyMd5("abc", ""));
        Assert.False(Md5HashUtility.VerifyMd5("", "900150983cd24fb0d6963f7d28e17f72"));
    }
}

public class ReflectionTests
{
    public class Sample
    {
        public string Name { get; set; }
        public event EventHandler Changed { add { } remove { } }
        public void Run() { }
        public void Run(int times) { }
        public void Run<T>(T value) { }
        public void Run(int times, string why) { }
    }

    [Fact]
    public void MemberCacheFindsPropertiesAndEvents()
    {
        // The cache is per type: the same type returns the same object, and a different type a
        // different one.
        var cache = ReflectionMemberCache.GetMemberCache(typeof(Sample));

        Assert.Same(cache, ReflectionMemberCache.GetMemberCache(typeof(Sample)));
        Assert.NotSame(cache, ReflectionMemberCache.GetMemberCache(typeof(ReflectionTests)));
        Assert.Equal(typeof(Sample).GetProperty("Name"), ReflectionMemberCache.GetMemberInfo(cache, typeof(Sample), "Name"));
        Assert.Equal(typeof(Sample).GetEvent("Changed"), ReflectionMemberCache.GetMemberInfo(cache, typeof(Sample), "Changed"));
        // GetMemberInfo returns the entry stored under the name, and null for an unknown name.
        Assert.Same(cache["Name"], ReflectionMemberCache.GetMemberInfo(cache, typeof(Sample), "Name"));
        Assert.Null(ReflectionMemberCache.GetMemberInfo(cache, typeof(Sample), "Missing"));
    }

    [Fact]
    public void GetMethodMatchesParameterAndGenericCounts()
    {
        // With a parameter count alone the call returns Run(Int32), not the generic Run<T>(T); a
        // third argument also fixes the generic parameter count.
        Assert.Equal("Void Run(Int32)", typeof(Sample).GetMethod("Run", 1).ToString());
        Assert.Equal("Void Run[T](T)", typeof(Sample).GetMethod("Run", 1, 1).ToString());
        Assert.Equal("Void Run(Int32, System.String)", typeof(Sample).GetMethod("Run", 2, 0).ToString());
        // No Run overload has three parameters, and that miss throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => typeof(Sample).GetMethod("Run", 3, 0));
        Assert.Same(typeof(Sample).Assembly, typeof(Sample).GetAssembly());
    }
}

public class ResultTests
{
    [Fact]
    public void ResultMessagesInBothNamespaces()
    {
        // A new ResultMessage counts as success; Error with an exception takes its Message, and
        // Success resets Msg to empty.
        var result = new ResultMessage();
        Assert.True(result.IsSuccess());
        Assert.False(result.Error(new Exception("broken")).IsSuccess());
        Assert.Equal("broken", result.Msg);
        Assert.True(result.Success().IsSuccess());
        Assert.Equal("", result.Msg);
        Assert.Equal("ERROR", result.Error("bad").Code);
        // Passing the text Success as the code does not make a success.
        Assert.False(new ResultMessage("Success", "").IsSuccess());

        // The ResultInfo types behave the same through static extension calls; Error and Success
        // leave Data at 5.
        var info = new Galbenia.ResultInfo.ResultMessageData { Data = 5 };
        Assert.Equal("ERROR", Galbenia.ResultInfo.ResultMessageExtension.Error(info, "bad").Code);
        Assert.False(info.IsSuccess());
        Assert.True(Galbenia.ResultInfo.ResultMessageExtension.Success(info).IsSuccess());
        Assert.Equal("gone", Galbenia.ResultInfo.ResultMessageExtension.Error(info, new Exception("gone")).Msg);
        Assert.Equal(5, info.Data);
        Assert.False(new Galbenia.ResultInfo.ResultMessage("Success", "").IsSuccess());
        // The unqualified ResultMessageData starts with Data null.
        Assert.Null(new ResultMessageData().Data);
    }
}

public class LanguageTests
{
    public class DictionaryLanguage : IGalbeniaLanguageBase
    {
        private string lang;

        public void InitLang(string langKey) { lang = langKey; }

        public string GetLangStr(string langId)
        {
            // Texts exist only for hello in EN and CN; every other id or key gives null.
            return lang == "EN" && langId == "hello" ? "Hello" : lang == "CN" && langId == "hello" ? "你好" : null;
        }
    }

    [Fact]
    public void TextsByLanguageWithDefault()
    {
        // The AppLanguage calls below go through this registered language type.
        App.Register<IGalbeniaLanguageBase, DictionaryLanguage>();

        // InitLang with no argument gives the CN text, so CN is the default key.
        AppLanguage.InitLang();
        Assert.Equal("你好", AppLanguage.GetText("hello"));
        AppLanguage.InitLang("EN");
        Assert.Equal("Hello", AppLanguage.GetText("hello"));
        Assert.Equal("fallback", AppLanguage.GetText("missing", "fallback"));
        // Without a fallback, a missing text becomes an empty string, not null.
        Assert.Equal("", AppLanguage.GetText("missing"));
    }
}

public class ErrorTests
{
    [Fact]
    public void ExceptionsCarryCodeAndMessage()
    {
        var inner = new Exception("inner");
        // The message-and-inner constructor sets Code to ERROR and keeps the inner exception.
        var withInner = new NotRegServiceException("lost", inner);
        Assert.Equal("ERROR", withInner.Code);
        Assert.Equal("lost", withInner.Msg);
        Assert.Same(inner, withInner.InnerException);

        var byObject = new NotRegServiceException(new ReflectionTests.Sample());
        Assert.Equal("ERROR", byObject.Code);
        // The object constructor builds Msg from the object's full type name.
        Assert.Equal("服务:" + typeof(ReflectionTests.Sample).FullName + "未注册", byObject.Msg);

        var byCode = new NotRegServiceException("E42", "missing");
        Assert.Equal("E42", byCode.Code);
        // Message from the base Exception equals the text passed next to an explicit code.
        Assert.Equal("missing", byCode.Message);
        Assert.IsAssignableFrom<GalbeniaException>(byCode);

        Assert.Equal("plain", new GalbeniaException("plain").Msg);
    }

    [Fact]
    public void MapperLoggerIsNeverNull()
    {
        // Logger returns the same non-null instance on every read, and that instance creates named
        // loggers.
        Assert.NotNull(MapperLogger.Logger);
        Assert.Same(MapperLogger.Logger, MapperLogger.Logger);
        Assert.NotNull(MapperLogger.Logger.CreateLogger("mapper"));
    }
}
