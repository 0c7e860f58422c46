// Stand-in for the alert of PlatformAPI.Avalonia, which no registry serves: a small window with the
// message and a close button, its texts from the nl_NL resources.
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;

namespace Platform.GUI.Messages
{
    public class Alert
    {
        private string Message = "";

        public Alert WithMessage(string message)
        {
            Message = message;
            return this;
        }

        public void Show() => new PlatformAPI.Avalonia.AlertWindow(Message).Show();
    }
}

namespace PlatformAPI.Avalonia
{
    public class AlertWindow : Window
    {
        public AlertWindow(string message)
        {
            var close = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            close.Bind(ContentProperty, this.GetResourceObservable("AlertClose"));
            close.Click += (_, _) => Close();
            this.Bind(TitleProperty, this.GetResourceObservable("AlertTitle"));
            SizeToContent = SizeToContent.WidthAndHeight;
            Content = new StackPanel
            {
                Margin = new Thickness(20),
                Spacing = 10,
                Children = { new TextBlock { Text = message }, close },
            };
        }
    }
}
