// Stand-in for the Silverlight runtime, the browser plug-in that hosts the application: what src/
// calls, a XAML loader and the host's part (Start, Run).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly Dictionary<string, string[]> Namespaces = new Dictionary<string, string[]>
        {
            { "http://schemas.microsoft.com/winfx/2006/xaml/presentation", new[] { "System.Windows", "System.Windows.Controls" } },
            { "http://schemas.telerik.com/2008/xaml/presentation", new[] { "Telerik.Windows.Controls", "Telerik.Windows.Controls.DragDrop" } },
        };

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;

        /// <summary>
        /// Nothing in this stub ever raises Exit, unlike Silverlight, which raises it when the
        /// application shuts down.
        /// </summary>
        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // The plug-in raises Startup once it has created the application.
        public void Start()
        {
            this.Run(() => this.Startup?.Invoke(this, new StartupEventArgs()));
        }

        // Runs one piece of the application's code, as the plug-in does for each input, then what
        // it queued on the dispatcher.
        public void Run(Action code)
        {
            try
            {
                code();
            }
            catch (Exception exception)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                this.UnhandledException?.Invoke(this, args);
                if (!args.Handled)
                {
                    throw;
                }
            }
            Queue<Action> queued = Deployment.Current.Dispatcher.Queued;
            while (queued.Count > 0)
            {
                this.Run(queued.Dequeue());
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf("component/") + 10)))
            {
                Fill(component, XElement.Load(stream), component as FrameworkElement);
            }
        }

        // Sets the element's attributes on target and adds its children; x:Name goes into root.
        static void Fill(object target, XElement element, FrameworkElement root)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string[] name = attribute.Name.LocalName.Split('.');
                if (attribute.Name == Xaml + "Name")
                {
                    root.Names[attribute.Value] = target;
                }
                else if (name.Length == 2)
                {
                    // An attached property, such as Grid.Column, is set through its owner's setter.
                    XNamespace owner = attribute.Name.Namespace == XNamespace.None ? element.GetDefaultNamespace() : attribute.Name.Namespace;
                    MethodInfo setter = Resolve(owner, name[0]).GetMethod("Set" + name[1]);
                    setter.Invoke(null, new[] { target, Convert.ChangeType(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (attribute.Name.Namespace != Xaml)
                {
                    PropertyInfo property = target.GetType().GetProperty(name[0]);
                    // A {Binding Path} value is kept here as a bare property path and copied from
                    // DataContext only when a DataContext is set, whereas Silverlight bindings
                    // also parse further settings and follow change notifications from the source.
                    if (attribute.Value.StartsWith("{Binding "))
                    {
                        ((FrameworkElement)target).Bindings[property] = attribute.Value.Substring(9).TrimEnd('}');
                    }
                    else
                    {
                        property.SetValue(target, Convert.ChangeType(attribute.Value, property.PropertyType));
                    }
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    // A property element, such as Grid.ColumnDefinitions, fills that collection.
                    foreach (XElement item in child.Elements())
                    {
                        ((IList)target.GetType().GetProperty(name[1]).GetValue(target)).Add(Create(item, root));
                    }
                }
                else
                {
                    FrameworkElement content = (FrameworkElement)Create(child, root);
                    content.Parent = (FrameworkElement)target;
                    content.Parent.Children.Add(content);
                }
            }
        }

        static object Create(XElement element, FrameworkElement root)
        {
            object target = Activator.CreateInstance(Resolve(element.Name.Namespace, element.Name.LocalName));
            Fill(target, element, root);
            return target;
        }

        static Type Resolve(XNamespace xmlns, string name)
        {
            return Namespaces[xmlns.NamespaceName].Select(space => typeof(Application).Assembly.GetType(space + "." + name)).First(type => type != null);
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class UIElement
    {
        // Attached values, such as Grid.Column, and handlers that other owners keep here.
        internal readonly Dictionary<string, object> AttachedValues = new Dictionary<string, object>();
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        internal readonly Dictionary<PropertyInfo, string> Bindings = new Dictionary<PropertyInfo, string>();
        internal readonly List<FrameworkElement> Children = new List<FrameworkElement>();
        internal FrameworkElement Parent;
        object dataContext;

        // An element without its own DataContext inherits its parent's.
        public object DataContext
        {
            get { return this.dataContext ?? this.Parent?.DataContext; }
            set
            {
                this.dataContext = value;
                this.UpdateBindings();
            }
        }

        /// <summary>
        /// Names are stored only on the root element given to LoadComponent, so in this stub
        /// FindName on any other element returns null, whereas Silverlight looks the name up in the
        /// element's whole namescope.
        /// </summary>
        public object FindName(string name)
        {
            return this.Names.GetValueOrDefault(name);
        }

        void UpdateBindings()
        {
            object context = this.DataContext;
            foreach (KeyValuePair<PropertyInfo, string> binding in this.Bindings)
            {
                binding.Key.SetValue(this, context?.GetType().GetProperty(binding.Value).GetValue(context));
            }
            this.Children.ForEach(child => child.UpdateBindings());
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Dispatcher
    {
        internal readonly Queue<Action> Queued = new Queue<Action>();

        // Queued work runs after the current piece of code has returned (see Application.Run).
        public void BeginInvoke(Action action)
        {
            this.Queued.Enqueue(action);
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
    }

    public class Grid : FrameworkElement
    {
        public string Background { get; set; }

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        public static void SetColumn(UIElement element, int value)
        {
            element.AttachedValues["Grid.Column"] = value;
        }
    }

    public class ColumnDefinition
    {
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    // The page's script engine: the script is written to standard error.
    public class HtmlWindow
    {
        /// <summary>
        /// Eval here only writes the script to standard error and returns nothing, whereas
        /// Silverlight runs it in the page's script engine and returns its result.
        /// </summary>
        public void Eval(string code)
        {
            Console.Error.WriteLine(code);
        }
    }
}
