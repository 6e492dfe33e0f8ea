/*
 * Moves users from the GrdDragEntidades grid to the GrdConvocados grid by drag and drop. The
 * constructor sets a MainViewModel as the data context, then registers drag handlers on the source
 * grid and drop handlers on the target grid. The drag query packs the selected rows as the payload
 * and builds the cue. When the drop completes, the payload is added to the target's list. When the
 * drag completes, the same items are removed from the source's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace SilverlightApplication9
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            DataContext = new MainViewModel();


            RadDragAndDropManager.AddDragQueryHandler(this.GrdDragEntidades, this.OnDragQuery);

            RadDragAndDropManager.AddDragInfoHandler(this.GrdDragEntidades, this.OnDragInfo);

            RadDragAndDropManager.AddDropQueryHandler(this.GrdConvocados, this.OnDropQuery);

            RadDragAndDropManager.AddDropInfoHandler(this.GrdConvocados, this.OnDropInfo);
        }

        public void OnDragQuery(object sender, DragDropQueryEventArgs args)
        {
            // A drag is allowed only when the destination is not the source.
            args.QueryResult = args.Options.Destination != args.Options.Source;

            // The payload and cue are built once per drag, on the first query that finds no cue.
            if (args.Options.DragCue == null)
            {
                // ToList copies the selection, so removing items from the source later does not
                // change the list being iterated.
                args.Options.Payload = this.GrdDragEntidades.SelectedItems.OfType<Object>().ToList();

                TreeListViewDragCue cue = new TreeListViewDragCue();
                // The cue lists each dragged item by its UserName.
                cue.DisplayMemberPath = "UserName";
                cue.ItemsSource = args.Options.Payload as IEnumerable<Object>;

                args.Options.DragCue = cue;

                args.Options.ArrowCue = RadDragAndDropManager.GenerateArrowCue();
            }
        }

        public void OnDragInfo(object sender, DragDropEventArgs args)
        {
            // Items leave the source only once the drag has fully completed.
            if (args.Options.Status == DragStatus.DragComplete)
            {
                foreach (Object obj in args.Options.Payload as System.Collections.IList)
                {
                    (this.GrdDragEntidades.ItemsSource as System.Collections.IList).Remove(obj);
                }
            }
        }

        public void OnDropInfo(object sender, DragDropEventArgs args)
        {
            // On DropComplete, each payload item is appended to the target grid's bound list.
            if (args.Options.Status == DragStatus.DropComplete)
            {
                foreach (Object obj in args.Options.Payload as System.Collections.IList)
                {
                    (this.GrdConvocados.ItemsSource as System.Collections.IList).Add(obj);
                }
            }


            // The cue's IsDropPossible follows the drop status, so the cue shows whether a drop is
            // possible at the current point.
            if (args.Options.Status == DragStatus.DropPossible)
            {
                (args.Options.DragCue as TreeListViewDragCue).IsDropPossible = true;
            }
            else if (args.Options.Status == DragStatus.DropImpossible)
            {
                ((TreeListViewDragCue)args.Options.DragCue).IsDropPossible = false;
            }
        }

        public void OnDropQuery(object sender, DragDropQueryEventArgs args)
        {
            // The target grid accepts any drop.
            args.QueryResult = true;

        }
    }
}
