/*
 * Drives MainWindow without a screen by raising click and key events, then checks the input box,
 * the numbers grid and the customer display. xUnit builds a new class instance per test, so each
 * test gets its own freshly shown window. Helpers find controls by name, digit buttons by Tag,
 * action buttons by Material icon kind and the correction button by caption, always through
 * Single, so a missing or duplicated button fails the test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Material.Icons;
using Material.Icons.Avalonia;
using Xunit;

namespace OrientalNumber.Tests;

public class MainWindowTests
{
    private readonly MainWindow Window = new();

    /// <summary>
    /// Showing the window builds its visual tree, which the button and row lookups search.
    /// </summary>
    public MainWindowTests() => Window.Show();

    private string? Input => Window.Find<TextBox>("Input")!.Text;

    private DataGrid Numbers => Window.Find<DataGrid>("Numbers")!;

    /// <summary>
    /// Reads the grid's bound records as number strings; an unbound grid gives an empty list
    /// instead of null.
    /// </summary>
    private List<string?> Rows => Numbers.ItemsSource?.Cast<Record>().Select(r => r.number).ToList() ?? new();

    private IEnumerable<Button> Buttons => Window.GetVisualDescendants().OfType<Button>();

    /// <summary>
    /// Raises Click directly, running the button's handlers without any pointer input.
    /// </summary>
    private static void Click(Button button) => button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

    private void Type(params string[] tags)
    {
        // Each tag must match exactly one button; "00" is its own button, not two presses of "0".
        foreach (var tag in tags)
            Click(Buttons.Single(b => b.Tag as string == tag));
    }

    private void Press(MaterialIconKind kind) =>
        Click(Buttons.Single(b => (b.Content as MaterialIcon)?.Kind == kind));

    private void Correct() => Click(Buttons.Single(b => b.Content as string == "Corrigeren"));

    /// <summary>
    /// KeyDown starts at the window itself, so only handlers on the window see it, not ones on the
    /// TextBox.
    /// </summary>
    private void Key(Key key) =>
        Window.RaiseEvent(new KeyEventArgs { RoutedEvent = InputElement.KeyDownEvent, Key = key });

    private void Confirm(string number)
    {
        // Example: "42" presses tag "4" then tag "2"; a three-character number would send its last
        // two characters as one tag.
        Type(number[..1], number[1..]);
        Press(MaterialIconKind.KeyboardReturn);
    }

    [AvaloniaFact]
    public void MainWindowOpensWithInputNumpadAndGrid()
    {
        Assert.Equal("Afroepsysteem", Window.Title);
        Assert.NotNull(Window.Find<TextBox>("Input"));
        Assert.Equal(new object[] { "Afhaalnummer", "Tijd" }, Numbers.Columns.Select(c => c.Header));
        Assert.Equal(new[] { "0", "00", "1", "2", "3", "4", "5", "6", "7", "8", "9" },
            Buttons.Select(b => b.Tag as string).OfType<string>().Order());
        // Three icon buttons, matching the three kinds Press uses in these tests.
        Assert.Equal(3, Buttons.Count(b => b.Content is MaterialIcon));
        // The Card style's brush comes from the theme that App's ThemeLoader loads.
        Assert.NotNull(Window.GetVisualDescendants().OfType<Border>().First(b => b.Classes.Contains("Card")).Background);
    }

    [AvaloniaFact]
    public void NumpadTypesBacksAndClears()
    {
        Type("4", "2");
        Assert.Equal("42", Input);
        Type("00");
        Assert.Equal("4200", Input);
        Press(MaterialIconKind.KeyboardBackspace);
        Assert.Equal("420", Input);
        Press(MaterialIconKind.CloseOutline);
        Assert.Equal("", Input);
    }

    [AvaloniaFact]
    public void KeyboardTypesConfirmsAndCorrects()
    {
        Key(Avalonia.Input.Key.D4);
        Key(Avalonia.Input.Key.NumPad2);
        Key(Avalonia.Input.Key.D7);
        Assert.Equal("427", Input);
        Key(Avalonia.Input.Key.Back);
        Assert.Equal("42", Input);
        // Enter confirms "42"; Escape then clears "1"; OemMinus removes the only row.
        Key(Avalonia.Input.Key.Enter);
        Assert.Equal(new[] { "42" }, Rows);
        Key(Avalonia.Input.Key.D1);
        Key(Avalonia.Input.Key.Escape);
        Assert.Equal("", Input);
        Key(Avalonia.Input.Key.OemMinus);
        Assert.Empty(Rows);
    }

    [AvaloniaFact]
    public void ConfirmPutsTheNewestOnTopWithItsTime()
    {
        Confirm("42");
        Confirm("17");
        Assert.Equal(new[] { "17", "42" }, Rows);
        Assert.Equal(0, Numbers.SelectedIndex);
        // RunJobs lets the grid create its rows before they are searched.
        Dispatcher.UIThread.RunJobs();
        var row = Numbers.GetVisualDescendants().OfType<DataGridRow>().Single(r => (r.DataContext as Record)?.number == "17");
        // The stored timestamp keeps today's date, not the minutes in the month field.
        Assert.StartsWith(System.DateTime.Now.ToString("yyyy-MM-dd "), ((Record)row.DataContext!).timestamp);
        // The Tijd column shows only two-digit hours and minutes.
        Assert.Matches(new Regex(@"^\d\d:\d\d$"), ((TextBlock)Numbers.Columns[1].GetCellContent(row)!).Text);
    }

    [AvaloniaFact]
    public void ConfirmRejectsAnEntryThatIsNotTwoCharacters()
    {
        Confirm("42");
        Type("7");
        Press(MaterialIconKind.KeyboardReturn);
        // A one-character entry is cleared and adds no row.
        Assert.Equal("", Input);
        Assert.Equal(new[] { "42" }, Rows);
    }

    [AvaloniaFact]
    public void CorrectRemovesTheSelectedRowAndSelectsTheNewest()
    {
        // Correct on an empty grid must not throw and leaves it empty.
        Correct();
        Assert.Empty(Rows);
        Confirm("11");
        Confirm("22");
        Confirm("33");
        // Example: rows 33, 22, 11 with index 1 selected; Correct removes 22 and selection returns
        // to index 0.
        Numbers.SelectedIndex = 1;
        Correct();
        Assert.Equal(new[] { "33", "11" }, Rows);
        Assert.Equal(0, Numbers.SelectedIndex);
    }

    [AvaloniaFact]
    public void CustomerWindowShowsTheLatestFiveAndClearsTheRest()
    {
        var customer = new CustomerWindow();
        string?[] Slots() => Enumerable.Range(1, 5).Select(i => customer.Find<TextBlock>("Complete" + i)!.Text).ToArray();

        // Six records fill the five slots in list order; a later two-record list blanks the other
        // three slots.
        customer.SetComplete(new[] { "66", "55", "44", "33", "22", "11" }.Select(n => new Record { number = n }).ToList());
        Assert.Equal(new[] { "66", "55", "44", "33", "22" }, Slots());
        customer.SetComplete(new List<Record> { new() { number = "77" }, new() { number = "66" } });
        Assert.Equal(new[] { "77", "66", "", "", "" }, Slots());
    }
}
