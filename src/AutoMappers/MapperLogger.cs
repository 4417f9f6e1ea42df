/*
 * Static logger factory that falls back to the no-op NullLoggerFactory when no factory has been
 * set.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Galbenia.AutoMappers;
public class MapperLogger
{
    private static ILoggerFactory? _logger;
    public static ILoggerFactory Logger
    {
        get
        {
            _logger ??= NullLoggerFactory.Instance;
            return _logger;
        }
    }
}
