// A plain stand-in for the Windows Phone emulator: starts an app the way the phone does, draws its screen as text
// and takes typed input lines (README.md lists them).
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

public static class Emulator
{
    // The events that the app's code raised and that the phone runs after it returns.
    internal static readonly Queue<Action> Queued = new Queue<Action>();

    public static int Main(string[] args)
    {
        var utf8 = new UTF8Encoding(false);
        return Run(args[0], new StreamReader(Console.OpenStandardInput(), utf8), new StreamWriter(Console.OpenStandardOutput(), utf8) { AutoFlush = true });
    }

    public static int Run(string app, TextReader input, TextWriter screen)
    {
        Queued.Clear();
        if (!Survives(() => Start(app), screen))
            return 1;
        Draw(screen);
        string line;
        while ((line = input.ReadLine()) != null && (line != "back" || Application.Current.Frame.CanGoBack))
        {
            if (!Survives(() => Do(line, screen), screen))
                return 1;
            Draw(screen);
        }
        return Survives(PhoneApplicationService.Current.Close, screen) ? 0 : 1;
    }

    static void Start(string app)
    {
        Activator.CreateInstance(Assembly.Load(app).GetTypes().First(t => t.IsSubclassOf(typeof(Application))));
        PhoneApplicationService.Current.Launch();
        var manifest = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Properties", "WMAppManifest.xml"));
        var page = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
        Application.Current.Frame.Navigate(new Uri(page, UriKind.Relative));
    }

    // NAME TEXT puts TEXT into the text box NAME in place of what it held; NAME alone empties it. tap TEXT taps the
    // application bar's button or menu item TEXT; back is the back key, which closes the app on its first page.
    static void Do(string line, TextWriter screen)
    {
        var page = Application.Current.Frame.Content;
        var words = line.Split(new[] { ' ' }, 2);
        var text = words.Length > 1 ? words[1] : "";
        if (line == "back")
            Application.Current.Frame.GoBack();
        else if (words[0] == "tap")
        {
            var item = page.ApplicationBar?.Items.FirstOrDefault(i => i.Text == text);
            if (item != null)
                item.Tap();
            else
                screen.WriteLine("no button or menu item " + text);
        }
        else if (page.FindName(words[0]) is TextBox box)
            box.Text = text;
        else
            screen.WriteLine("no text box " + words[0]);
    }

    // Runs a step of the app's, then the events it queued, at most 1000 before the screen is drawn, as the phone draws
    // while events keep coming; an exception that its UnhandledException leaves unhandled is printed and closes the app.
    static bool Survives(Action step, TextWriter screen)
    {
        try
        {
            step();
            for (var n = 0; n < 1000 && Queued.Count > 0; n++)
                Queued.Dequeue()();
            return true;
        }
        catch (Exception exception)
        {
            var inner = exception is TargetInvocationException ? exception.InnerException : exception;
            if (Application.Current != null && Application.Current.Handles(inner))
                return true;
            screen.WriteLine(inner);
            return false;
        }
    }

    static void Draw(TextWriter screen)
    {
        if (Application.Current.RootVisual == null)
            screen.WriteLine("(the screen is blank)");
        Draw(Application.Current.RootVisual, screen);
        screen.WriteLine("----");
    }

    static void Draw(object element, TextWriter screen)
    {
        if (element is TextBlock block)
            screen.WriteLine(block.Text);
        else if (element is TextBox box)
            screen.WriteLine("[" + box.Name + "] " + box.Text);
        else if (element is Panel panel)
            panel.Children.ForEach(child => Draw(child, screen));
        else if (element is PhoneApplicationFrame frame)
            Draw(frame.Content, screen);
        else if (element is PhoneApplicationPage page)
        {
            Draw(page.Content, screen);
            foreach (var item in page.ApplicationBar?.Items ?? Enumerable.Empty<ApplicationBarMenuItem>())
                screen.WriteLine("(" + item.Text + ")");
        }
    }
}
