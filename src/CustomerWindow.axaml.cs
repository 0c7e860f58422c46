/*
 * Shows up to five completed numbers in a window whose layout is loaded from XAML; SetComplete
 * fills them from the start of a record list.
 */
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace OrientalNumber;

public class CustomerWindow : Window
{  
    public CustomerWindow()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public void SetComplete(List<Record> List)
    {
        // Missing slots get an empty string, which clears numbers from an earlier call; a list of
        // two fills Complete1–2 and blanks 3–5.
        this.Find<TextBlock>("Complete1").Text = List.Count >= 1 ? List[0].number : "";
        this.Find<TextBlock>("Complete2").Text = List.Count >= 2 ? List[1].number : "";
        this.Find<TextBlock>("Complete3").Text = List.Count >= 3 ? List[2].number : "";
        this.Find<TextBlock>("Complete4").Text = List.Count >= 4 ? List[3].number : "";
        this.Find<TextBlock>("Complete5").Text = List.Count >= 5 ? List[4].number : "";
    }
}
