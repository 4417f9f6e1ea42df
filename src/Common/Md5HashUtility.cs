using System.Buffers;
using System.Security.Cryptography;
using System.Text;

namespace Galbenia.Common;

/// <summary>
/// MD5 哈希计算工具类（完全对标 Java/.NET Framework 实现）
/// 特性：
/// 1. 使用线程安全的静态哈希方法（高并发安全）
/// 2. UTF8 NoBOM 编码（.NET 默认 Encoding 是 UTF8 WithBOM，Java/.NET 框架默认 UTF8 NoBOM）
/// 3. 默认返回 **小写** MD5 字符串（匹配 Java 默认格式）
/// 4. 支持 Base64/十六进制格式
/// 5. 低 GC 开销（ArrayPool）
/// 6. 时间恒定比较（防时序攻击）
/// 7. 空输入逻辑完全对标 Java
/// </summary>
public static class Md5HashUtility
{
    // 复用 UTF8 NoBOM 编码实例（避免重复创建）
    private static readonly Encoding _utf8Encoding = new UTF8Encoding(false);

    /// <summary>
    /// 计算字符串的 MD5 值（核心方法，对标 Java/.NET Framework 逻辑）
    /// 使用 ArrayPool 降低内存开销
    /// </summary>
    /// <param name="input">待计算的字符串（可为 null/空）</param>
    /// <param name="returnBase64">是否返回 Base64 格式（否则返回小写十六进制）</param>
    /// <returns>MD5 字符串；空输入返回 string.Empty（对标 Java/.NET Fx）</returns>
    public static string ComputeMd5(string? input, bool returnBase64 = false)
    {
        // 空输入直接返回空字符串（对标 Java/.NET Fx 逻辑）
        if (string.IsNullOrEmpty(input))
        {
            return string.Empty;
        }

        // 计算 UTF8 NoBOM 编码后的字节长度（精准计算，无多余空间）
        int byteCount = _utf8Encoding.GetByteCount(input);
        // Rented buffers may be longer than requested, so only the first written bytes are hashed.
        byte[] byteArray = ArrayPool<byte>.Shared.Rent(byteCount);
        try
        {
            int written = _utf8Encoding.GetBytes(input, 0, input.Length, byteArray, 0);
            return ComputeMd5(byteArray.AsSpan(0, written), returnBase64);
        }
        finally
        {
            // Returned in finally so the buffer goes back to the pool even when hashing throws;
            // the content is not cleared.
            ArrayPool<byte>.Shared.Return(byteArray);
        }
    }

    /// <summary>
    /// 计算字节数组的 MD5 值（底层核心方法）
    /// </summary>
    /// <param name="inputBytes">待计算的字节数组（可为 null/空）</param>
    /// <param name="returnBase64">是否返回 Base64 格式（否则返回小写十六进制）</param>
    /// <returns>MD5 字符串（小写十六进制/Base64），空输入返回 string.Empty</returns>
    public static string ComputeMd5(ReadOnlySpan<byte> inputBytes, bool returnBase64 = false)
    {
        // 空输入直接返回空字符串（对标 Java/.NET Fx 逻辑）
        if (inputBytes.IsEmpty)
        {
            // An empty span yields an empty string, not the hash of zero bytes.
            return string.Empty;
        }

        // 线程安全地计算哈希值
        byte[] hashBytes = MD5.HashData(inputBytes);

        if (returnBase64)
        {
            // Base64 格式（标准）
            return Convert.ToBase64String(hashBytes);
        }
        else
        {
            // Hex output is 32 lowercase characters, e.g. 16 hash bytes become "d41d8cd9..."-style
            // text.
            return Convert.ToHexString(hashBytes).ToLowerInvariant();
        }
    }

    /// <summary>
    /// 验证字符串的 MD5 是否匹配（支持时间恒定比较，防时序攻击）
    /// </summary>
    /// <param name="input">待验证的原始字符串</param>
    /// <param name="expectedMd5">预期的 MD5 值（十六进制时不区分大小写）</param>
    /// <param name="isBase64">预期 MD5 是否为 Base64 格式</param>
    /// <returns>匹配返回 true，否则 false</returns>
    public static bool VerifyMd5(string input, string expectedMd5, bool isBase64 = false)
    {
        // 预期值为空时的特殊处理（对标 Java 逻辑）
        if (string.IsNullOrEmpty(expectedMd5))
        {
            // An empty expected value matches only a null or empty input, mirroring ComputeMd5
            // returning an empty string for those.
            return string.IsNullOrEmpty(input);
        }

        // 计算实际 MD5（默认小写十六进制，对标 Java）
        string actualMd5 = ComputeMd5(input, isBase64);
        // Hex comparison ignores case by lowering the expected value; Base64 stays case-sensitive
        // because its letters carry meaning.
        string expected = isBase64 ? expectedMd5 : expectedMd5.ToLowerInvariant();

        // 时间恒定字符串比较（防止时序攻击，仅当长度一致时执行）
        return CryptographicOperations.FixedTimeEquals(
            _utf8Encoding.GetBytes(actualMd5),
            _utf8Encoding.GetBytes(expected));
    }
}
