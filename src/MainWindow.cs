/*
 * Runs an operator window where two-digit pickup numbers are typed with an on-screen numpad or the
 * keyboard, kept in a newest-first history shown in a grid, and mirrored to a customer window when
 * a second screen exists. The constructor opens that customer window. Confirming a number checks
 * its length, prepends a record, replaces the grid's items with a fresh snapshot, sends the newest
 * entries to the customer window and plays a matching sound file. Removing the selected row
 * rebuilds the grid and the customer view the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;

namespace OrientalNumber;

public class MainWindow : Window
{
    /// <summary>
    /// Stays null when only one screen is present, so every customer-facing step checks it first.
    /// </summary>
    private CustomerWindow Customer;
    /// <summary>
    /// Newest first: index 0 is always the most recently confirmed number.
    /// </summary>
    private List<Record> NumbersList = new List<Record>();

    public MainWindow()
    {
        InitializeComponent();

        if (Screens.All.Count > 1)
        {
            // Uses the first non-primary screen and sizes the customer window to cover its full
            // bounds.
            var secondaryscreen = Screens.All.Where(Screen => !Screen.IsPrimary).FirstOrDefault();
            Customer = new CustomerWindow();
            Customer.Position = new PixelPoint(secondaryscreen.Bounds.X, secondaryscreen.Bounds.Y);
            Customer.Width = secondaryscreen.Bounds.Width;
            Customer.Height = secondaryscreen.Bounds.Height;
            Customer.Show();
        }
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }

    private void AddNumberToNumpad(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        // The button's Tag holds the text it types; a button without a Tag appends nothing.
        this.Find<TextBox>("Input").Text += ((Avalonia.Controls.Button)sender).Tag?.ToString();
    }

    private async void SelectPriceList(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var Result = await StorageProvider.OpenFilePickerAsync(new Avalonia.Platform.Storage.FilePickerOpenOptions());
        // The picker returns an empty list when cancelled; only the first chosen file is used, and
        // only if a customer window exists.
        if (Result != null && Result.Count > 0 && Customer != null)
        {
            Customer.FindControl<Image>("Pricelist").Source = new Avalonia.Media.Imaging.Bitmap(Result[0].Path.LocalPath);
        }
    }

    private void ConfirmInput(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var Input = this.Find<TextBox>("Input");
        string TempNumber = Input.Text ?? "";
        Input.Text = "";
        // Only the length is checked, so "7" is rejected and "07" accepted; the box is already
        // cleared, so rejected input must be typed again.
        if (TempNumber.Length != 2)
        {
            new Platform.GUI.Messages.Alert()
                .WithMessage("Afhaalnummer dient uit 2 cijfers te bestaan.")
                .Show();
        }
        else
        {
            var Record = new Record()
            {
                number = TempNumber,
                timestamp = new Moment.Moment().ToString("YYYY-MM-DD HH:mm:ss"),
            };
            var NumbersGrid = this.Find<DataGrid>("Numbers");
            NumbersList.Insert(0, Record);
            // Assigning a new array makes the grid show the changed list; selecting row 0
            // highlights the newest number.
            NumbersGrid.ItemsSource = NumbersList.ToArray();
            NumbersGrid.SelectedIndex = 0;
            UpdateCustomerScreen();
            PlaySound(TempNumber);
        }
    }

    private void ClearInput(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        this.Find<TextBox>("Input").Text = "";
    }

    private void BackspaceInput(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var Input = this.Find<TextBox>("Input");
        if (!string.IsNullOrEmpty(Input.Text))
        {
            Input.Text = Input.Text.Substring(0, Input.Text.Length - 1);
        }
    }

    private void CorrectRule(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var NumbersGrid = this.Find<DataGrid>("Numbers");
        if (NumbersGrid.SelectedIndex >= 0)
        {
            // SelectedIndex maps straight into NumbersList because ItemsSource is always a same-order
            // snapshot of it.
            NumbersList.RemoveAt(NumbersGrid.SelectedIndex);
            NumbersGrid.ItemsSource = NumbersList.ToArray();
            // Selection returns to the newest row rather than a neighbour of the removed one; an
            // empty list leaves it unset.
            if (NumbersList.Count > 0)
            {
                NumbersGrid.SelectedIndex = 0;
            }
            UpdateCustomerScreen();
        }
    }

    public void HandleKeyPressEvent(object? Sender, Avalonia.Input.KeyEventArgs Args)
    {
        // Assumed handled up front; the default branch undoes this so other keys keep their normal
        // routing.
        Args.Handled = true;
        switch(Args.Key)
        {
            case Avalonia.Input.Key.D0:
            case Avalonia.Input.Key.NumPad0:
                AddTextToInputRule("0");
                break;
            case Avalonia.Input.Key.D1:
            case Avalonia.Input.Key.NumPad1:
                AddTextToInputRule("1");
                break;
            case Avalonia.Input.Key.D2:
            case Avalonia.Input.Key.NumPad2:
                AddTextToInputRule("2");
                break;
            case Avalonia.Input.Key.D3:
            case Avalonia.Input.Key.NumPad3:
                AddTextToInputRule("3");
                break;
            case Avalonia.Input.Key.D4:
            case Avalonia.Input.Key.NumPad4:
                AddTextToInputRule("4");
                break;
            case Avalonia.Input.Key.D5:
            case Avalonia.Input.Key.NumPad5:
                AddTextToInputRule("5");
                break;
            case Avalonia.Input.Key.D6:
            case Avalonia.Input.Key.NumPad6:
                AddTextToInputRule("6");
                break;
            case Avalonia.Input.Key.D7:
            case Avalonia.Input.Key.NumPad7:
                AddTextToInputRule("7");
                break;
            case Avalonia.Input.Key.D8:
            case Avalonia.Input.Key.NumPad8:
                AddTextToInputRule("8");
                break;
            case Avalonia.Input.Key.D9:
            case Avalonia.Input.Key.NumPad9:
                AddTextToInputRule("9");
                break;
            case Avalonia.Input.Key.Enter:
                // The called handlers ignore their sender and args, so nulls are passed.
                ConfirmInput(null, null);
                break;
            case Avalonia.Input.Key.Back:
                BackspaceInput(null, null);
                break;
            case Avalonia.Input.Key.Escape:
            case Avalonia.Input.Key.Delete:
                // Same effect as ClearInput.
                this.Find<TextBox>("Input").Text = "";
                break;
            case Avalonia.Input.Key.Subtract:
            case Avalonia.Input.Key.OemMinus:
                CorrectRule(null, null);
                break;
            default:
                Args.Handled = false;
                break;
        }
    }

    private void AddTextToInputRule(string text)
    {
        this.Find<TextBox>("Input").Text += text;
    }

    private void UpdateCustomerScreen()
    {
        if(Customer != null)
        {
            // Sends only the five newest records; with eight entries, the three oldest are not
            // shown to customers.
            Customer.SetComplete(NumbersList.Take(5).ToList());
        }
    }

    private void PlaySound(String number)
    {
        // The path is relative to the working directory: "07" looks for Sound/07.wav, and a
        // missing file plays nothing.
        String file = "Sound/" + number + ".wav";
        if (File.Exists(file))
        {
            (new System.Media.SoundPlayer(file)).Play();
        }
    }
}
