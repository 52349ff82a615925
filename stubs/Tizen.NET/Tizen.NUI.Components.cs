// Stand-in for the Tizen platform: the collection view holds its header and one view a data item,
// made from its template with the item as binding context, and made anew when the items change.
namespace Tizen.NUI.Components
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Collections.Specialized;
    using Tizen.NUI.BaseComponents;
    using Tizen.NUI.Binding;

    public enum ItemSelectionMode
    {
        Single,
    }

    /// <summary>
    /// Carries no previous or current selection here, unlike the platform's arguments.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public class ItemsLayouter
    {
    }

    public class GridLayouter : ItemsLayouter
    {
    }

    public class ScrollableBase : View
    {
        public enum Direction
        {
            Vertical,
        }

        public Direction ScrollingDirection { get; set; }
    }

    public class RecyclerViewItem : View
    {
    }

    public class DefaultTitleItem : RecyclerViewItem
    {
        /// <summary>
        /// Only the style name is stored, and no theme style is applied to the item as the platform
        /// does.
        /// </summary>
        public DefaultTitleItem(string style)
        {
            this.StyleName = style;
            this.Label = new TextLabel();
            this.Add(this.Label);
        }

        public TextLabel Label { get; }

        public string Text
        {
            get
            {
                return this.Label.Text;
            }

            set
            {
                this.Label.Text = value;
            }
        }
    }

    public class CollectionView : ScrollableBase
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CollectionView), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var view = (CollectionView)bindable;
            view.Unsubscribe(oldValue);
            if (newValue is INotifyCollectionChanged source)
            {
                source.CollectionChanged += view.OnCollectionChanged;
            }

            view.CreateItems();
        });

        private readonly List<View> items = new List<View>();
        private RecyclerViewItem header;
        private object selectedItem;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ItemsSourceProperty);
            }

            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        public DataTemplate ItemTemplate { get; set; }

        public ItemsLayouter ItemsLayouter { get; set; }

        public ItemSelectionMode SelectionMode { get; set; }

        public RecyclerViewItem Header
        {
            get
            {
                return this.header;
            }

            set
            {
                this.header = value;
                this.Add(value);
            }
        }

        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                if (!Equals(this.selectedItem, value))
                {
                    this.selectedItem = value;
                    this.SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (type == DisposeTypes.Explicit)
            {
                this.Unsubscribe(this.ItemsSource);
                this.RemoveItems();
            }

            base.Dispose(type);
        }

        private void Unsubscribe(object itemsSource)
        {
            if (itemsSource is INotifyCollectionChanged source)
            {
                source.CollectionChanged -= this.OnCollectionChanged;
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.CreateItems();
        }

        private void CreateItems()
        {
            this.RemoveItems();
            foreach (object data in this.ItemsSource ?? Array.Empty<object>())
            {
                var item = (View)this.ItemTemplate.CreateContent();
                item.BindingContext = data;
                this.items.Add(item);
                this.Add(item);
            }
        }

        private void RemoveItems()
        {
            foreach (View item in this.items)
            {
                this.Remove(item);
                item.Dispose();
            }

            this.items.Clear();
        }
    }
}
