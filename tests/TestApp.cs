/*
 * Gives the headless test runner an App on Avalonia's headless platform, so windows open without a
 * display.
 */
using Avalonia;
using Avalonia.Headless;

[assembly: AvaloniaTestApplication(typeof(OrientalNumber.Tests.TestApp))]

namespace OrientalNumber.Tests;

public class TestApp
{
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
}
