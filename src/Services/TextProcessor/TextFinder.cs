/*
 * Drives find and replace for the main editor. Toggle and Open keep replaceUIEnabled in step with
 * the panel after Panel.Init(0). Find searches the editor text from the end of the current
 * selection with the case mode in Options, wraps to the start once, and selects the hit.
 * ReplaceAll replaces every exact occurrence in the whole text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Panel = TypePal.Modules.MainForm.Panel;

namespace TypePal.Services.TextProcessor
{
    internal static class TextFinder
    {
        /// <summary>
        /// The flag means the panel should be open.
        /// </summary>
        private static void SetReplaceUIEnabled(bool isEnabled)
        {
            replaceUIEnabled = isEnabled;
        }
        internal static void Toggle()
        {
            Panel.Init(0);
            // The flag, not the panel itself, decides whether this call opens or closes the panel.
            bool isEnabled = !replaceUIEnabled;
            SetReplaceUIEnabled(isEnabled);
            if (isEnabled)
            {
                Panel.Open();
                Kernel.mainForm.finderBox.Focus();
                return;
            }
            Panel.Close();
        }
        internal static void Open()
        {
            SetReplaceUIEnabled(true);
            Panel.Init(0);
            Panel.Open();
            Kernel.mainForm.finderBox.Focus();
        }
        internal static void Find(string keyword)
        {
            RichTextBox RichTextBox = Kernel.textBox;
            // Starting after the selection makes a repeated Find move on to the next hit instead
            // of finding the selected one again.
            int startIndex = RichTextBox.SelectionStart + RichTextBox.SelectionLength;
            int index = FindIndex(keyword, RichTextBox.Text, startIndex, Options);
            // 如果没有找到匹配项，并且当前位置不是文本的开头，则从文本开头开始查找
            if (index == -1 && startIndex > 0)
            {
                index = FindIndex(keyword, RichTextBox.Text, 0, Options);
            }
            if (index != -1)
            {
                // 选中找到的文本
                RichTextBox.SelectionStart = index;
                RichTextBox.SelectionLength = keyword.Length;
            }
            else
            {
                // 如果没有找到匹配项，则显示提示信息
                MessageBox.Show("未找到匹配项。", "查找结果", MessageBoxButtons.OK, MessageBoxIcon.Information);
                RichTextBox.SelectionLength = 0;
            }
            RichTextBox.Focus();
        }
        internal static int FindIndex(string keyword, string text, int startIndex, Dictionary<string, object> options)
        {
            // Options holds objects, so the boxed entry is tested with Equals(true); any other
            // value means case-insensitive.
            StringComparison comparisonType = options["caseSensitive"].Equals(true) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

            // Tries each start position up to the last one where the keyword still fits. For "abc"
            // in "xxabc" from 0 it checks 0 to 2 and returns 2; a keyword longer than the text
            // finds nothing.
            for (int searchIndex = startIndex; searchIndex <= text.Length - keyword.Length; searchIndex++)
            {
                if (string.Compare(text, searchIndex, keyword, 0, keyword.Length, comparisonType) == 0)
                {
                    return searchIndex; // 返回找到的索引
                }
            }
            return -1; // 如果没有找到，返回-1
        }
        internal static void ReplaceAll(string keyword, string replacement)
        {
            RichTextBox RichTextBox = Kernel.textBox;
            // string.Replace is ordinal and case-sensitive whatever Options says. The caret then
            // goes to the start of the text.
            RichTextBox.Text = RichTextBox.Text.Replace(keyword, replacement);
            RichTextBox.SelectionStart = 0;
            RichTextBox.SelectionLength = 0;
            RichTextBox.Focus();
        }
        internal static bool replaceUIEnabled = false;
        internal static Dictionary<string, object> Options = new()
        {
            { "caseSensitive", false }
        };
    }
}
