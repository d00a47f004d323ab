using System;
using TypePal.Services.View;

namespace TypePal.Services.TextProcessor
{
    internal static class Main
    {
        /// <summary>
        /// The format action's steps in order, each only while its setting is on. The text comes
        /// with line breaks as "\n". An old signature is removed first, so formatting twice adds
        /// only one.
        /// </summary>
        internal static string Run(string text)
        {
            string before = Config.Get("articleSignature_before");
            string after = Config.Get("articleSignature_after");
            text = RunOnConfig("articleSignature", text, t => { ArticleSignature.Remove(ref t, before, after); return t; });
            text = RunOnConfig("clearStartEndNoise", text, t => { ClearStartEndNoise.Action(ref t); return t; });
            text = RunOnConfig("removeWordCountLineBreaks", text, t => { RemoveWordCountLineBreaks.Action(ref t); return t; });
            text = RunOnConfig("trimParagraphSpaces", text, t => { TrimParagraphSpaces.Action(ref t, Config.Get("trimParagraphSpacesChars"), Config.GetStatus("switchParaIndent")); return t; });
            text = RunOnConfig("MergeLineBreaks", text, t => { MergeLineBreaks.Action(ref t, Config.GetInt("MergeLineBreaksStyle")); return t; });
            text = RunOnConfig("addSpacesInEmptyLines", text, t => { TrimParagraphSpaces.AddSpacesInEmptyLines(ref t); return t; });
            text = RunOnConfig("PunctuatorFix", text, t => { PunctuatorFixer.Action(ref t); return t; });
            text = RunOnConfig("QuotesFix", text, t => { PunctuatorFixer.QuotesFix(ref t); return t; });
            text = RunOnConfig("fixTildeToDash", text, t => { PunctuatorFixer.FixTildeToDash(ref t); return t; });
            text = RunOnConfig("HalfFullCharTrans", text, t => Utils.HalfFullCharTrans.Replace(Config.GetStatus("HalfFullCharTrans_ToFull"), t, Config.GetInt("HalfFullCharTransType")));
            return RunOnConfig("articleSignature", text, t => { ArticleSignature.Action(ref t, before, after); return t; });
        }

        private static string RunOnConfig(string key, string text, Func<string, string> action)
        {
            // "!" skips the action; otherwise it runs while the setting is on, on the text so far.
            if (key == "!" || !Config.GetStatus(key)) return text;
            return action(text);
        }
    }
}
