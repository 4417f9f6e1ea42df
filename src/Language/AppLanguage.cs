/*
 * Offers static access to an IGalbeniaLanguageBase that is resolved once from the IoC container
 * when the class is first used. InitLang selects a language key, "CN" by default, and GetText
 * reads text through that same instance.
 */
using Galbenia.Dependency;

namespace Galbenia.Language
{
   public static class AppLanguage
    {
        private static IGalbeniaLanguageBase _galbeniaLanguageBase;
        static AppLanguage()
        {
            _galbeniaLanguageBase = IocManager.Instance.Resolve<IGalbeniaLanguageBase>();
        }

        /// <summary>
        /// 初始化语言
        /// </summary>
        /// <param name="langKey"></param>
        public static void InitLang(string langKey = "CN")
        {
            _galbeniaLanguageBase.InitLang(langKey);
        }

        /// <summary>
        /// 获取文本信息
        /// </summary>
        /// <param name="langId">语言Id</param>
        /// <param name="defalutText">默认信息</param>
        /// <returns></returns>
        public static string GetText(string langId,string defalutText="")
        {
            var text = _galbeniaLanguageBase.GetLangStr(langId);
            // A null or empty lookup result falls back to the caller's default text, which is an
            // empty string when none is given.
            if (!string.IsNullOrEmpty(text))
                return text;
            return defalutText;
        }



    }
}
