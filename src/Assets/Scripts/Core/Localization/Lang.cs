namespace Assets.Scripts.Core.Localization
{
    /// <summary>
    /// Translates a text key into the current language (Localisator.Localisation). Callers write
    /// either Lang.Transl("play") or "play".Transl(). Keys are matched exactly, case included.
    /// </summary>
    public static class Lang
    {
        public static string Transl(this string key)
        {
            return Localisator.Translate(key);
        }
    }
}
