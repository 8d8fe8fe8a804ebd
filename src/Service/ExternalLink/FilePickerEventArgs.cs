/*
 * Carries the starting path for a file-picker event; the path may be null.
 */
using System;

namespace MegaTron.Service.ExternalLink
{
    public class FilePickerEventArgs : EventArgs
    {
        public string DefaultPath { get; set; }

        public FilePickerEventArgs(string defaultPath)
        {
            DefaultPath = defaultPath;
        }
    }
}
