// Replaces the maker's library of the namespace PELDEBEX.Client.Language, which is not to be had:
// it formats the text it is given and translates nothing.
namespace PELDEBEX.Client.Language
{
    public static class LanguageService
    {
        public static string GetString(string text, params object[] args)
        {
            return string.Format(text, args);
        }
    }
}
