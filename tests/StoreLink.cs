using System.Text.RegularExpressions;

namespace Game.Tests;

/// <summary>
/// A store link the game opened: a store details page for a package id, whose referrer carries one
/// analytics tag three times, as utm_source, utm_medium and utm_content.
/// </summary>
static class StoreLink
{
    static readonly Regex Link = new Regex(
        @"^url: https://play\.google\.com/store/apps/details\?id=[A-Za-z]\w*(\.\w+)+&referrer=utm_source%3D(?<tag>\w+)%26utm_medium%3D\k<tag>%26utm_content%3D\k<tag>$",
        RegexOptions.Multiline);

    /// <summary>Asserts that the output opened such a link, its tag a value, not the name of the field that holds it, ending in the screen's own suffix.</summary>
    public static void Opened(string output, string suffix)
    {
        Match link = Link.Match(output);
        Assert.True(link.Success, "no store link opened:\n" + output);
        string tag = link.Groups["tag"].Value;
        Assert.DoesNotContain("AnalyticsTag", tag);
        Assert.EndsWith("_" + suffix, tag);
    }
}
