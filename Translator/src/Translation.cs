/*
 * Shared translation library of ClientMap and DriverManager. A translation file is a CSV beside the
 * assembly (SetRelativePath / SetTranslationFile) separated by ';': a header row "Key;<language>;...",
 * then one row a key with its text in each language. Texts mark line breaks as [n]. A key with no
 * text translates to the key itself. TranslateControls looks controls and menu items up by Name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Translator
{
    public delegate void Log(string AMessage);

    /// <summary>
    /// The callers show no difference between the types, so every type looks a key up the same way.
    /// </summary>
    public enum TranslationType
    {
        Basic,
        Hint,
        EventNotification,
        Tooltip,
        Vehicle
    }

    /// <summary>
    /// The result of Translate: usable as a string or through TextValue.
    /// </summary>
    public class TranslatedText
    {
        public string TextValue { get; private set; }

        public TranslatedText(string ATextValue)
        {
            TextValue = ATextValue;
        }

        public static implicit operator string(TranslatedText AText)
        {
            return AText.TextValue;
        }

        public override string ToString()
        {
            return TextValue;
        }
    }

    public static class Translation
    {
        private const char Separator = ';';

        private static Log FLogger;
        private static string FRelativePath = string.Empty;
        private static string FTranslationFile = string.Empty;
        private static Dictionary<string, string> FTexts = new Dictionary<string, string>();

        public static void SetLogger(Log ALogger)
        {
            FLogger = ALogger;
        }

        public static void SetRelativePath(string APath)
        {
            FRelativePath = APath;
        }

        public static void SetTranslationFile(string AFileName)
        {
            FTranslationFile = AFileName;
        }

        private static void DoLog(string AMessage)
        {
            if (FLogger != null)
                FLogger("[TRANSLATION] " + AMessage);
        }

        /// <summary>
        /// Reads the translation file's rows, the header first; null (logged) when it cannot be read.
        /// </summary>
        private static string[] ReadRows()
        {
            string LFile = Path.Combine(Path.GetDirectoryName(typeof(Translation).Assembly.Location), FRelativePath, FTranslationFile);
            try
            {
                return File.ReadAllLines(LFile);
            }
            catch (Exception e)
            {
                DoLog(string.Format("Cannot read '{0}': {1}", LFile, e.Message));
                return null;
            }
        }

        public static bool LoadAvailableLanguages(out List<string> ALanguages)
        {
            ALanguages = new List<string>();
            string[] LRows = ReadRows();
            if (LRows == null || LRows.Length == 0)
                return false;

            string[] LHeader = LRows[0].Split(Separator);
            for (int i = 1; i < LHeader.Length; i++)
                ALanguages.Add(LHeader[i].Trim());
            return ALanguages.Count > 0;
        }

        public static bool LoadTranslationFor(string ALanguage)
        {
            string[] LRows = ReadRows();
            if (LRows == null || LRows.Length == 0)
                return false;

            int LColumn = Array.FindIndex(LRows[0].Split(Separator), h => h.Trim() == ALanguage);
            if (LColumn < 1)
            {
                DoLog(string.Format("Language '{0}' is not in '{1}'.", ALanguage, FTranslationFile));
                return false;
            }

            Dictionary<string, string> LTexts = new Dictionary<string, string>();
            for (int i = 1; i < LRows.Length; i++)
            {
                string[] LCells = LRows[i].Split(Separator);
                if (LCells.Length > LColumn && LCells[LColumn] != string.Empty)
                    LTexts[LCells[0]] = LCells[LColumn];
            }
            FTexts = LTexts;
            DoLog(string.Format("Loaded {0} texts for '{1}'.", LTexts.Count, ALanguage));
            return true;
        }

        public static string TranslateText(string AKey)
        {
            string LText;
            return AKey != null && FTexts.TryGetValue(AKey, out LText) ? LText : AKey;
        }

        public static TranslatedText Translate(string AKey)
        {
            return new TranslatedText(TranslateText(AKey));
        }

        public static TranslatedText Translate(string AKey, TranslationType AType)
        {
            return Translate(AKey);
        }

        public static string TranslateWithNewLine(string AKey, TranslationType AType)
        {
            return TranslateText(AKey).Replace("[n]", Environment.NewLine);
        }

        /// <summary>
        /// Gives the control, its children and the items of its menus the text their Name has.
        /// </summary>
        public static void TranslateControls(this Control AControl)
        {
            string LText;
            if (FTexts.TryGetValue(AControl.Name, out LText))
                AControl.Text = LText;

            if (AControl is ToolStrip)
                TranslateItems(((ToolStrip)AControl).Items);
            foreach (Control LChild in AControl.Controls)
                TranslateControls(LChild);
        }

        private static void TranslateItems(ToolStripItemCollection AItems)
        {
            string LText;
            foreach (ToolStripItem LItem in AItems)
            {
                if (FTexts.TryGetValue(LItem.Name, out LText))
                    LItem.Text = LText;
                if (LItem is ToolStripDropDownItem)
                    TranslateItems(((ToolStripDropDownItem)LItem).DropDownItems);
            }
        }
    }
}
