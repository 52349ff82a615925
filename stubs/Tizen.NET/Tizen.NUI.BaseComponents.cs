// Stand-in for the Tizen platform: views are a tree of property holders that nothing draws; the
// "show" command prints them.
namespace Tizen.NUI.BaseComponents
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using Tizen.NUI.Binding;

    public class View : BindableObject, IDisposable
    {
        private int heightSpecification;

        public string Name { get; set; }

        public string StyleName { get; set; }

        public bool ThemeChangeSensitive { get; set; }

        public Vector4 CornerRadius { get; set; }

        public int WidthSpecification { get; set; }

        public int HeightSpecification
        {
            get
            {
                return this.heightSpecification;
            }

            set
            {
                this.heightSpecification = value;
                if (value >= 0)
                {
                    this.SizeHeight = value;
                }
            }
        }

        public float SizeHeight { get; set; }

        public Color BackgroundColor { get; set; }

        public Extents Padding { get; set; }

        public Shadow BoxShadow { get; set; }

        public LinearLayout Layout { get; set; }

        public Size2D MaximumSize { get; set; }

        internal List<View> Children { get; } = new List<View>();

        internal override object InheritedBindingContext
        {
            get
            {
                return this.Parent?.BindingContext;
            }
        }

        protected bool Disposed { get; private set; }

        private View Parent { get; set; }

        public void Add(View child)
        {
            child.Parent = this;
            this.Children.Add(child);
            child.OnBindingContextChanged();
        }

        public void Remove(View child)
        {
            child.Parent = null;
            this.Children.Remove(child);
        }

        public void Dispose()
        {
            this.Dispose(DisposeTypes.Explicit);
        }

        internal IEnumerable<View> Tree()
        {
            return this.Children.SelectMany(child => child.Tree()).Prepend(this);
        }

        internal override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (View child in this.Children)
            {
                child.OnBindingContextChanged();
            }
        }

        /// <summary>
        /// Only records the flag, while the platform also releases the view's native object.
        /// </summary>
        protected virtual void Dispose(DisposeTypes type)
        {
            this.Disposed = true;
        }
    }

    public class TextLabel : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextLabel));

        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }

            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public string FontFamily { get; set; }

        public PropertyMap FontStyle { get; set; }
    }

    public class ImageView : View
    {
        public static readonly BindableProperty ResourceUrlProperty = BindableProperty.Create(nameof(ResourceUrl), typeof(string), typeof(ImageView));

        public string ResourceUrl
        {
            get
            {
                return (string)this.GetValue(ResourceUrlProperty);
            }

            set
            {
                this.SetValue(ResourceUrlProperty, value);
            }
        }
    }
}
