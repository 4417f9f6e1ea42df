namespace Galbenia.Language
{
    /// <summary>
    /// Language texts behind AppLanguage; the library's caller registers its own implementation.
    /// </summary>
    public interface IGalbeniaLanguageBase
    {
        /// <summary>
        /// 初始化语言
        /// </summary>
        void InitLang(string langKey);

        /// <summary>
        /// 获取文本信息
        /// </summary>
        string GetLangStr(string langId);
    }
}
