// Stand-in for the Tizen platform: a binding copies the named property of the binding context,
// which views inherit from their parents, and copies it again when the context raises
// PropertyChanged for it.
namespace Tizen.NUI.Binding
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Linq;
    using global::System.Windows.Input;

    public enum BindingMode
    {
        OneWay,
    }

    public class BindableProperty
    {
        private BindableProperty()
        {
        }

        internal object DefaultValue { get; private set; }

        internal Action<BindableObject, object, object> PropertyChanged { get; private set; }

        internal Func<BindableObject, object> DefaultValueCreator { get; private set; }

        /// <summary>
        /// The name, both types and the binding mode are dropped here, while the platform keeps
        /// them.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay, Action<BindableObject, object, object> propertyChanged = null, Func<BindableObject, object> defaultValueCreator = null)
        {
            return new BindableProperty { DefaultValue = defaultValue, PropertyChanged = propertyChanged, DefaultValueCreator = defaultValueCreator };
        }
    }

    public class BindableObject
    {
        private readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        private readonly Dictionary<BindableProperty, string> bindings = new Dictionary<BindableProperty, string>();
        private object bindingContext;
        private INotifyPropertyChanged watchedContext;

        public object BindingContext
        {
            get
            {
                return this.bindingContext ?? this.InheritedBindingContext;
            }

            set
            {
                this.bindingContext = value;
                this.OnBindingContextChanged();
            }
        }

        internal virtual object InheritedBindingContext
        {
            get
            {
                return null;
            }
        }

        public object GetValue(BindableProperty property)
        {
            if (this.values.TryGetValue(property, out object value))
            {
                return value;
            }

            return property.DefaultValueCreator != null ? property.DefaultValueCreator(this) : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            object oldValue = this.GetValue(property);
            this.values[property] = value;
            if (!Equals(oldValue, value))
            {
                property.PropertyChanged?.Invoke(this, oldValue, value);
            }
        }

        /// <summary>
        /// The path is looked up as a single public property of the context, with no dotted paths,
        /// unlike the platform's binding paths.
        /// </summary>
        public void SetBinding(BindableProperty property, string path)
        {
            this.bindings[property] = path;
            this.OnBindingContextChanged();
        }

        internal virtual void OnBindingContextChanged()
        {
            if (this.watchedContext != null)
            {
                this.watchedContext.PropertyChanged -= this.OnContextPropertyChanged;
            }

            this.watchedContext = this.bindings.Count > 0 ? this.BindingContext as INotifyPropertyChanged : null;
            if (this.watchedContext != null)
            {
                this.watchedContext.PropertyChanged += this.OnContextPropertyChanged;
            }

            foreach (KeyValuePair<BindableProperty, string> binding in this.bindings)
            {
                this.Apply(binding.Key, binding.Value);
            }
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (KeyValuePair<BindableProperty, string> binding in this.bindings.Where(binding => binding.Value == e.PropertyName).ToList())
            {
                this.Apply(binding.Key, binding.Value);
            }
        }

        private void Apply(BindableProperty property, string path)
        {
            object context = this.BindingContext;
            var source = context?.GetType().GetProperty(path);
            if (source != null)
            {
                this.SetValue(property, source.GetValue(context));
            }
        }
    }

    public class Command : ICommand
    {
        private readonly Action<object> execute;

        public Command(Action<object> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// Handlers are discarded in this stub, so no subscriber is ever told of a change; the
        /// platform's Command keeps them for ChangeCanExecute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
            }

            remove
            {
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }

    public class DataTemplate
    {
        private readonly Func<object> loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate;
        }

        internal object CreateContent()
        {
            return this.loadTemplate();
        }
    }
}
