/*
 * Declension cases numbered zero to five, in the order listed.
 */
namespace Synero.LanguageEditor.Forms
{
    #region enums
    public enum EDeclinations
    {
        Nominatival = 0,
        Genitive = 1,
        Dative = 2,
        Accusative = 3,
        Ablative = 4,
        Prepositive = 5
    };
    #endregion
}
