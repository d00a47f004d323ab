using System;
using TypePal.Services.View;

namespace TypePal.Services.TextProcessor
{
    internal static class Main
    {
        private static void RunOnConfig(string key, Func<string, string> action)
        {
            // "!" skips the action; otherwise the action gets an empty string and its result is
            // discarded.
            if (key == "!") return;
            string text = "";
            action(text);
        }
    }
}
