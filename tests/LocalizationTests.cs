/*
 * Checks that the default text provider keeps the last text added for a tag and returns a marked
 * tag for one it never received.
 */
using Dallerex.Localization;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void TextProviderReturnsLastTextAndMarksMissingTags()
    {
        TextProviderBase provider = new DefaultTextProvider();
        ((DefaultTextProvider)provider).AddText("menu.file", "File");
        ((DefaultTextProvider)provider).AddText("menu.file", "Datei");

        Assert.Equal("Datei", provider.Get("menu.file"));
        Assert.Equal("***menu.edit", provider.Get("menu.edit"));
    }
}
