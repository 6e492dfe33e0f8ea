// Replacement for Telerik's RadControls for Silverlight, written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadGridView : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }

        public List<object> SelectedItems { get; } = new List<object>();
    }

    public class TreeListViewDragCue
    {
        public string DisplayMemberPath { get; set; }

        public IEnumerable ItemsSource { get; set; }

        public bool IsDropPossible { get; set; }

        // Shows the DisplayMemberPath value of each item, comma-separated.
        public override string ToString()
        {
            return string.Join(", ", this.ItemsSource.Cast<object>().Select(item => item.GetType().GetProperty(this.DisplayMemberPath).GetValue(item)));
        }
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragExecutionMode
    {
        Automatic,
    }

    public enum DragStatus
    {
        DropPossible,
        DropImpossible,
        DropComplete,
        DragComplete,
        DragCancel,
    }

    public class ArrowCue
    {
    }

    public class DragDropOptions
    {
        public UIElement Source { get; set; }

        public UIElement Destination { get; set; }

        public object Payload { get; set; }

        public object DragCue { get; set; }

        public object ArrowCue { get; set; }

        public DragStatus Status { get; set; }
    }

    public class DragDropEventArgs : EventArgs
    {
        public DragDropOptions Options { get; set; }
    }

    public class DragDropQueryEventArgs : DragDropEventArgs
    {
        public bool QueryResult { get; set; }
    }

    public static class RadDragAndDropManager
    {
        public static DragExecutionMode ExecutionMode { get; set; }

        public static void SetAllowDrag(UIElement element, bool value)
        {
            element.AttachedValues["AllowDrag"] = value;
        }

        public static void SetAllowDrop(UIElement element, bool value)
        {
            element.AttachedValues["AllowDrop"] = value;
        }

        public static void AddDragQueryHandler(UIElement element, EventHandler<DragDropQueryEventArgs> handler)
        {
            Add(element, "DragQuery", handler);
        }

        public static void AddDragInfoHandler(UIElement element, EventHandler<DragDropEventArgs> handler)
        {
            Add(element, "DragInfo", handler);
        }

        public static void AddDropQueryHandler(UIElement element, EventHandler<DragDropQueryEventArgs> handler)
        {
            Add(element, "DropQuery", handler);
        }

        public static void AddDropInfoHandler(UIElement element, EventHandler<DragDropEventArgs> handler)
        {
            Add(element, "DropInfo", handler);
        }

        public static ArrowCue GenerateArrowCue()
        {
            return new ArrowCue();
        }

        // What a mouse drag from source, let go over destination, sets going.
        public static DragDropOptions DoDragDrop(UIElement source, UIElement destination)
        {
            DragDropOptions options = new DragDropOptions { Source = source };
            if (!Allows(source, "AllowDrag") || !Query(source, "DragQuery", options))
            {
                return options;
            }
            options.Destination = destination;
            bool possible = Allows(destination, "AllowDrop") && Query(destination, "DropQuery", options) && Query(source, "DragQuery", options);
            Inform(destination, "DropInfo", options, possible ? DragStatus.DropPossible : DragStatus.DropImpossible);
            if (possible)
            {
                Inform(destination, "DropInfo", options, DragStatus.DropComplete);
            }
            Inform(source, "DragInfo", options, possible ? DragStatus.DragComplete : DragStatus.DragCancel);
            return options;
        }

        static void Add(UIElement element, string key, Delegate handler)
        {
            element.AttachedValues[key] = Delegate.Combine(element.AttachedValues.GetValueOrDefault(key) as Delegate, handler);
        }

        static bool Allows(UIElement element, string key)
        {
            return element.AttachedValues.GetValueOrDefault(key) as bool? == true;
        }

        static bool Query(UIElement element, string key, DragDropOptions options)
        {
            // Queries run with Options.Status still at its default, DropPossible, because nothing
            // here sets a query status first; RadControls sets query values such as DragQuery or
            // DropDestinationQuery before raising these events.
            DragDropQueryEventArgs args = new DragDropQueryEventArgs { Options = options };
            (element.AttachedValues.GetValueOrDefault(key) as EventHandler<DragDropQueryEventArgs>)?.Invoke(element, args);
            return args.QueryResult;
        }

        static void Inform(UIElement element, string key, DragDropOptions options, DragStatus status)
        {
            options.Status = status;
            (element.AttachedValues.GetValueOrDefault(key) as EventHandler<DragDropEventArgs>)?.Invoke(element, new DragDropEventArgs { Options = options });
        }
    }
}
