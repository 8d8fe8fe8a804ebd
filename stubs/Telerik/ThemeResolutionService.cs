// Stand-in for Telerik UI for WinForms (ThemeResolutionService), which is not served: records theme names, paints nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Telerik.WinControls
{
    /// <summary>Loads themes and selects the application's theme.</summary>
    public static class ThemeResolutionService
    {
        private static readonly HashSet<string> _themes = new HashSet<string>();
        private static string _applicationThemeName;

        /// <summary>The current theme; must have been loaded before.</summary>
        public static string ApplicationThemeName
        {
            get => _applicationThemeName;
            set
            {
                if (!_themes.Contains(value))
                {
                    throw new ArgumentException($"Theme '{value}' was not loaded.", nameof(value));
                }
                _applicationThemeName = value;
            }
        }

        /// <summary>Reads the caller's manifest resource and records the theme under its file name ("A.b.Name.tssp" -> "Name").</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadPackageResource(string resourceName)
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    throw new ArgumentException($"Resource '{resourceName}' not found in {assembly.GetName().Name}.", nameof(resourceName));
                }
                stream.CopyTo(Stream.Null);
            }
            string name = Path.GetFileNameWithoutExtension(resourceName);
            _themes.Add(name.Substring(name.LastIndexOf('.') + 1));
        }
    }
}
