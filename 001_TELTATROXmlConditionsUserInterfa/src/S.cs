using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsUserInterfaceKit;

/// <summary>
/// Provides string-based resources and utility methods for retrieving localized strings or string literal information.
/// </summary>
internal abstract class S : StringManager
{
    /// <summary>
    /// Retrieves a string resource based on the specified identifier and current language settings.
    /// </summary>
    /// <param name="id">The integer identifier of the string resource to retrieve.</param>
    /// <param name="s">A fallback string to display if the requested resource is not found.</param>
    /// <returns>
    /// The localized string resource corresponding to the specified identifier. If the resource is not found,
    /// the method returns the provided fallback string.
    /// </returns>
    public static string Get(int id, string s) { return Get(typeof(S), id, s); }

    /// <summary>
    /// Retrieves a string value from resources based on the provided language identifier,
    /// resource identifier, and a fallback string.
    /// </summary>
    /// <param name="langs">The list of language identifiers for localization.</param>
    /// <param name="id">The string identifier within the resources.</param>
    /// <param name="s">The fallback string to return if the resource is not found.</param>
    /// <returns>The localized string corresponding to the given identifier and language list, or the fallback string if the resource is not found.</returns>
    public static string Get(StringList langs, int id, string s) { return Get(langs, typeof(S), id, s); }

    /// <summary>
    /// Retrieves a string resource based on the specified identifier and fallback string.
    /// </summary>
    /// <param name="id">The identifier of the string resource to retrieve.</param>
    /// <param name="s">The fallback string to return if the requested resource cannot be found.</param>
    /// <returns>The localized string corresponding to the specified identifier, or the fallback string if the resource does not exist.</returns>
    public static string GetSL(int id, string s) { return GetSL(typeof(S), id, s); }

    /// <summary>
    /// The class is abstract with a protected constructor, so it serves only as a static accessor
    /// and is never instantiated directly.
    /// </summary>
    protected S() { }
}
