// Stand-in for NP.Avalonia.Visuals' theme loader, which no registry serves: a resource dictionary
// that merges in the resources of its selected theme.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace NP.Avalonia.Visuals.ThemingAndL10N
{
    public class ThemeInfo
    {
        public string? Id { get; set; }
        public string? ResourceUrl { get; set; }
    }

    public class ThemeLoader : ResourceDictionary
    {
        private string? _selectedThemeId;

        public ThemeLoader()
        {
            // XAML may fill Themes after SelectedThemeId, so either change loads the theme.
            Themes.CollectionChanged += (_, _) => LoadSelectedTheme();
        }

        public string? Name { get; set; }

        public ObservableCollection<ThemeInfo> Themes { get; } = new();

        public string? SelectedThemeId
        {
            get => _selectedThemeId;
            set
            {
                _selectedThemeId = value;
                LoadSelectedTheme();
            }
        }

        private void LoadSelectedTheme()
        {
            var theme = Themes.FirstOrDefault(t => t.Id == SelectedThemeId);
            if (theme?.ResourceUrl == null)
                return;
            MergedDictionaries.Clear();
            MergedDictionaries.Add((IResourceProvider)AvaloniaXamlLoader.Load(new Uri(theme.ResourceUrl)));
        }
    }
}
