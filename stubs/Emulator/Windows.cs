// A plain stand-in for Silverlight's System.Windows on Windows Phone 7: only the types and members that the app
// and its XAML use. Nothing is drawn; the Emulator prints the screen as text.
using Microsoft.Phone.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public FrameworkElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // The first frame that the app made, which the Emulator navigates to the app's first page.
        internal PhoneApplicationFrame Frame;

        internal bool Handles(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            Fill(component, component, Xaml(Assembly.Load(parts[0]), parts[1]));
        }

        // The x:Class of the app's XAML at path, or null where the app has no XAML there.
        internal static Type ClassOf(string path)
        {
            var assembly = Current.GetType().Assembly;
            var xaml = Xaml(assembly, path);
            return xaml == null ? null : assembly.GetType(xaml.Attribute(X + "Class").Value);
        }

        static XElement Xaml(Assembly assembly, string path)
        {
            var stream = assembly.GetManifestResourceStream(path.TrimStart('/'));
            return stream == null ? null : XElement.Load(stream);
        }

        // Events hook the root's methods, string properties are set, x:Name registers the element with the root;
        // what has no such member here only draws, and is skipped.
        static void Fill(object root, object target, XElement element)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes())
            {
                var e = type.GetEvent(attribute.Name.LocalName);
                var property = type.GetProperty(attribute.Name.LocalName);
                if (e != null)
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, root, attribute.Value));
                else if (property != null && property.PropertyType == typeof(string))
                    property.SetValue(target, attribute.Value);
                if (attribute.Name == X + "Name")
                    ((FrameworkElement)root).names[attribute.Value] = target;
            }
            var content = (ContentPropertyAttribute)Attribute.GetCustomAttribute(type, typeof(ContentPropertyAttribute));
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                var property = type.GetProperty(dot < 0 ? content?.Name ?? "" : child.Name.LocalName.Substring(dot + 1));
                if (property == null)
                    continue;
                foreach (var item in dot < 0 ? new[] { child } : child.Elements())
                {
                    var value = Activator.CreateInstance(typeof(Application).Assembly.GetTypes().First(t => t.Name == item.Name.LocalName));
                    Fill(root, value, item);
                    if (property.GetValue(target) is IList list)
                        list.Add(value);
                    else
                        property.SetValue(target, value);
                }
            }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class FrameworkElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        /// <summary>
        /// Unset, Name is null in this stub, unlike Silverlight, where it defaults to an empty
        /// string.
        /// </summary>
        public string Name { get; set; }

        public object FindName(string name)
        {
            names.TryGetValue(name, out var element);
            return element;
        }
    }
}

namespace System.Windows.Markup
{
    // Names the property that a XAML element's children go to.
    public class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace System.Windows.Controls
{
    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class TextBlock : FrameworkElement
    {
        /// <summary>
        /// Unset, Text is null in this stub, unlike Silverlight, where it defaults to an empty
        /// string.
        /// </summary>
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        string text = "";

        // As in Silverlight, a new text raises TextChanged after the code that set it has returned.
        public string Text
        {
            get => text;
            set
            {
                if (value == text)
                    return;
                text = value;
                Emulator.Queued.Enqueue(() => TextChanged?.Invoke(this, new TextChangedEventArgs()));
            }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        // Nothing is drawn, so there is no caret or selection to move.
        public void Select(int start, int length) { }
    }

    public class TextChangedEventArgs : EventArgs { }

    [ContentProperty("Content")]
    public class Page : FrameworkElement
    {
        public FrameworkElement Content { get; set; }
        public NavigationService NavigationService { get; internal set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame) { this.frame = frame; }

        public bool Navigate(Uri source) => frame.Navigate(source);
    }

    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs { }
}
