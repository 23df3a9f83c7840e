/*
 * Builds a semicolon-separated CSV in a temp folder, with a key column and one column per
 * language, and points Translation at it. It then checks the language list, loading a language,
 * key lookups with their fallbacks, and translating a form's control tree, including nested menu
 * items, first into one language and then back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Translator;
using Xunit;

namespace Tests
{
    public class TranslatorTests
    {
        [Fact]
        public void LoadsALanguageFromCsvAndTranslatesKeysAndControls()
        {
            string dir = Path.Combine(Path.GetTempPath(), "translator-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // The header names the languages; "twoLines" carries a [n] marker and "empty" has no
            // German text.
            File.WriteAllLines(Path.Combine(dir, "Test.csv"), new[] {
                "Key;English;Deutsch", "okBtn;OK;Gut", "fileMnu;File;Datei", "openMnu;Open;Öffnen", "twoLines;a[n]b;", "empty;x;" });
            Translation.SetRelativePath(dir);
            Translation.SetTranslationFile("Test.csv");

            Assert.True(Translation.LoadAvailableLanguages(out var languages));
            Assert.Equal(new[] { "English", "Deutsch" }, languages);
            // Latin is not a column, so loading it fails.
            Assert.False(Translation.LoadTranslationFor("Latin"));
            Assert.True(Translation.LoadTranslationFor("Deutsch"));

            string text = Translation.Translate("okBtn", TranslationType.Hint);
            Assert.Equal("Gut", text);
            Assert.Equal("missingKey", Translation.Translate("missingKey").TextValue);
            Assert.Equal("empty", Translation.TranslateText("empty"));

            // The form's name is not in the file, so its title stays unchanged.
            var form = new Form { Name = "unknownFrm", Text = "Title" };
            var panel = new Panel();
            var ok = new Button { Name = "okBtn", Text = "OK" };
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem { Name = "fileMnu" };
            // The separator takes index 0, which puts openMnu at DropDownItems[1].
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(new ToolStripMenuItem { Name = "openMnu" });
            menu.Items.Add(file);
            panel.Controls.Add(ok);
            form.Controls.Add(panel);
            form.Controls.Add(menu);
            form.TranslateControls();
            Assert.Equal(new[] { "Title", "Gut", "Datei", "Öffnen" }, new[] { form.Text, ok.Text, file.Text, file.DropDownItems[1].Text });

            Assert.True(Translation.LoadTranslationFor("English"));
            // In English the [n] marker becomes Environment.NewLine.
            Assert.Equal("a" + Environment.NewLine + "b", Translation.TranslateWithNewLine("twoLines", TranslationType.EventNotification));
            Translation.TranslateControls(form);
            Assert.Equal("OK", ok.Text);
            Directory.Delete(dir, true);
        }
    }
}
