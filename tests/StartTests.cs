using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Material.Icons.Avalonia;
using Xunit;

namespace OrientalNumber.Tests;

public class StartTests
{
    [AvaloniaFact]
    public void MainWindowOpensWithInputNumpadAndGrid()
    {
        var window = new MainWindow();
        window.Show();

        Assert.Equal("Afroepsysteem", window.Title);
        Assert.NotNull(window.Find<TextBox>("Input"));
        var numbers = window.Find<DataGrid>("Numbers")!;
        Assert.Equal(new object[] { "Afhaalnummer", "Tijd" }, numbers.Columns.Select(c => c.Header));
        var buttons = window.GetVisualDescendants().OfType<Button>().ToList();
        Assert.Equal(new[] { "0", "00", "1", "2", "3", "4", "5", "6", "7", "8", "9" },
            buttons.Select(b => b.Tag as string).OfType<string>().Order());
        Assert.Equal(3, buttons.Count(b => b.Content is MaterialIcon));
        // The Card style's brush comes from the theme that App's ThemeLoader loads.
        Assert.NotNull(window.GetVisualDescendants().OfType<Border>().First(b => b.Classes.Contains("Card")).Background);
    }
}
