// Example of Dallerex.Localization: texts added to a DefaultTextProvider and read back by tag.
using System;
using Dallerex.Localization;

static class LocalizationExample
{
    static void Main()
    {
        DefaultTextProvider texts = new DefaultTextProvider();
        texts.AddText("menu.file", "File");
        texts.AddText("menu.file", "Datei");
        texts.AddText("menu.edit", "Bearbeiten");
        foreach (string tag in new[] { "menu.file", "menu.edit", "menu.view" })
            Console.WriteLine(tag + ": " + texts.Get(tag));
    }
}
