// A dialog on the host's screen (alert, action sheet, permission prompt) waiting for the user.
using System;
using System.Collections.Generic;

namespace AndroidHost
{
    internal sealed class Dialog
    {
        internal Dialog(string title, string message)
        {
            Title = title;
            Message = message;
        }

        internal string Title { get; }
        internal string Message { get; }
        internal List<(string Label, Action Answer)> Buttons { get; } = new List<(string, Action)>();
        /// <summary>What the back key does; null leaves the dialog open.</summary>
        internal Action OnBack { get; set; }

        internal void Add(string label, Action answer)
        {
            if (label != null)
                Buttons.Add((label, answer));
        }
    }
}
