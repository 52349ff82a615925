// Stand-in for the Tizen platform: nothing is drawn. The application reads the device's events from
// standard input, one command a line, and "show" prints the window and its views instead.
namespace Tizen.NUI
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Globalization;
    using global::System.Linq;
    using global::System.Xml.Linq;
    using Tizen.Applications;
    using Tizen.NUI.BaseComponents;
    using Tizen.NUI.Components;
    using Tizen.NUI.Xaml;

    public enum ThemeOptions
    {
        PlatformThemeEnabled,
    }

    public enum DisposeTypes
    {
        Explicit,
    }

    public enum HorizontalAlignment
    {
        Center,
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
    }

    public static class LayoutParamPolicies
    {
        public const int MatchParent = -1;
    }

    /// <summary>
    /// Each overload returns its argument unchanged, where the platform converts scale-independent
    /// pixels to pixels for the display.
    /// </summary>
    public static class SpExtensions
    {
        public static int SpToPx(this int sp)
        {
            return sp;
        }

        public static Extents SpToPx(this Extents sp)
        {
            return sp;
        }

        public static Size2D SpToPx(this Size2D sp)
        {
            return sp;
        }
    }

    public class NUIApplication : Application
    {
        /// <summary>
        /// The theme option is ignored here.
        /// </summary>
        public NUIApplication(ThemeOptions option)
        {
        }

        public void Run(string[] args)
        {
            this.OnCreate();
            string line;
            while (!this.Exited && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Command(line.Split(' ', 2));
                }
                catch (FormatException)
                {
                    Console.WriteLine("bad argument: " + line);
                }
            }

            this.OnTerminate();
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnTerminate()
        {
        }

        private static void Command(string[] words)
        {
            string argument = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "key":
                    Window.Instance.Press(argument);
                    break;
                case "select":
                    Select(int.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "install":
                    PackageManager.Install(ApplicationInfo.Parse(argument));
                    break;
                case "uninstall":
                    PackageManager.Uninstall(argument);
                    break;
                case "theme":
                    ThemeManager.ChangePlatformTheme(argument);
                    break;
                case "resize":
                    int[] size = argument.Split(' ').Select(number => int.Parse(number, CultureInfo.InvariantCulture)).ToArray();
                    Window.Instance.Resize(size.Length == 2 ? new Size2D(size[0], size[1]) : throw new FormatException());
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + string.Join(" ", words));
                    break;
            }
        }

        private static void Select(int index)
        {
            CollectionView grid = Window.Instance.Children.SelectMany(view => view.Tree()).OfType<CollectionView>().First();
            List<object> items = grid.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (index < 0 || index >= items.Count)
            {
                throw new FormatException();
            }

            grid.SelectedItem = items[index];
        }

        private static void Show()
        {
            Window window = Window.Instance;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "window {0}x{1} at {2},{3} theme {4}", window.WindowSize.Width, window.WindowSize.Height, window.WindowPosition.X, window.WindowPosition.Y, ThemeManager.AppliedTheme?.Id));
            foreach (View view in window.Children)
            {
                Show(view, 0);
            }
        }

        private static void Show(View view, int depth)
        {
            string line = new string(' ', depth * 2) + view.GetType().Name;
            line += Field("name", view.Name) + Field("style", view.StyleName);
            line += Field("height", view.SizeHeight == 0 ? null : view.SizeHeight.ToString(CultureInfo.InvariantCulture));
            line += Field("text", (view as TextLabel)?.Text) + Field("url", (view as ImageView)?.ResourceUrl);
            line += Field("shadow", view.BoxShadow?.Color.ToString());
            Console.WriteLine(line);
            foreach (View child in view.Children)
            {
                Show(child, depth + 1);
            }
        }

        private static string Field(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : " " + name + "=" + value;
        }
    }

    public class Key
    {
        public enum StateType
        {
            Down,
            Up,
        }

        public string KeyPressedName { get; internal set; }

        public StateType State { get; internal set; }
    }

    public class Window
    {
        public static Window Instance { get; } = new Window();

        public event EventHandler<KeyEventArgs> KeyEvent;

        public event EventHandler<ResizedEventArgs> Resized;

        /// <summary>
        /// Setting position or size only stores the value here, whereas the platform also moves or
        /// resizes the window.
        /// </summary>
        public Position2D WindowPosition { get; set; }

        public Size2D WindowSize { get; set; }

        public Size2D Size
        {
            get
            {
                return this.WindowSize;
            }
        }

        public Color BackgroundColor { get; set; }

        internal List<View> Children { get; } = new List<View>();

        /// <summary>
        /// Empty here; the platform changes the window's transparency.
        /// </summary>
        public void SetTransparency(bool transparent)
        {
        }

        public void Add(View view)
        {
            this.Children.Add(view);
        }

        internal void Press(string name)
        {
            this.KeyEvent?.Invoke(this, new KeyEventArgs { Key = new Key { KeyPressedName = name, State = Key.StateType.Down } });
            this.KeyEvent?.Invoke(this, new KeyEventArgs { Key = new Key { KeyPressedName = name, State = Key.StateType.Up } });
        }

        internal void Resize(Size2D size)
        {
            this.WindowSize = size;
            this.Resized?.Invoke(this, new ResizedEventArgs());
        }

        public class KeyEventArgs : EventArgs
        {
            public Key Key { get; internal set; }
        }

        public class ResizedEventArgs : EventArgs
        {
        }
    }

    public class Position2D
    {
        public Position2D(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }

    public class Size2D
    {
        public Size2D(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public class Extents
    {
        /// <summary>
        /// The arguments are dropped, so an Extents carries no values, unlike the platform's.
        /// </summary>
        public Extents(ushort start, ushort end, ushort top, ushort bottom)
        {
        }
    }

    public class Color
    {
        public static readonly Color Transparent = new Color(0, 0, 0, 0);

        public Color(float r, float g, float b, float a)
        {
            this.R = r;
            this.G = g;
            this.B = b;
            this.A = a;
        }

        public float R { get; }

        public float G { get; }

        public float B { get; }

        public float A { get; }

        public override string ToString()
        {
            return string.Join(",", new[] { this.R, this.G, this.B, this.A }.Select(part => part.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public class Vector2
    {
        /// <summary>
        /// Both components are dropped here, unlike the platform's vector.
        /// </summary>
        public Vector2(float x, float y)
        {
        }
    }

    public class Vector4
    {
        /// <summary>
        /// All four components are dropped here, unlike the platform's vector.
        /// </summary>
        public Vector4(float x, float y, float z, float w)
        {
        }
    }

    public class Shadow
    {
        /// <summary>
        /// Only the colour is kept; blur radius and offset are dropped, unlike the platform's
        /// shadow.
        /// </summary>
        public Shadow(float blurRadius, Color color, Vector2 offset)
        {
            this.Color = color;
        }

        public Color Color { get; }
    }

    public class PropertyValue
    {
        public PropertyValue(string value)
        {
        }
    }

    public class PropertyMap
    {
        /// <summary>
        /// Nothing is stored, unlike the platform's map, which keeps each key with its value.
        /// </summary>
        public PropertyMap Add(string key, PropertyValue value)
        {
            return this;
        }
    }

    public class LinearLayout
    {
        public enum Orientation
        {
            Vertical,
        }

        public Extents Padding { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public Orientation LinearOrientation { get; set; }
    }

    public class Theme
    {
        /// <summary>
        /// Reads only the root's Id attribute, while the platform also loads the file's styles.
        /// </summary>
        public Theme(string path)
        {
            try
            {
                this.Id = (string)XDocument.Load(path, LoadOptions.SetLineInfo).Root.Attribute("Id");
            }
            catch (global::System.Xml.XmlException e)
            {
                throw new XamlParseException(e.Message, new LineInfo(e.LineNumber, e.LinePosition));
            }
        }

        public string Id { get; }
    }

    public class ThemeChangedEventArgs : EventArgs
    {
        public string ThemeId { get; internal set; }

        public string PlatformThemeId { get; internal set; }

        public bool IsPlatformThemeChanged { get; internal set; }
    }

    public static class ThemeManager
    {
        public static event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        public static string PlatformThemeId
        {
            get
            {
                return Device.Information.GetValueOrDefault("platform-theme");
            }
        }

        internal static Theme AppliedTheme { get; private set; }

        /// <summary>
        /// Only records the theme, whereas the platform applies its styles to the views.
        /// </summary>
        public static void ApplyTheme(Theme theme)
        {
            AppliedTheme = theme;
        }

        internal static void ChangePlatformTheme(string id)
        {
            Device.Information["platform-theme"] = id;
            ThemeChanged?.Invoke(null, new ThemeChangedEventArgs { IsPlatformThemeChanged = true, PlatformThemeId = id, ThemeId = AppliedTheme?.Id });
        }
    }
}
