/*
 * The tests start the application through the stub host and check the users the page loads, what a
 * drag between the two grids does, and how an unhandled error reaches the page.
 * Application.Current, Deployment.Current and its dispatcher queue are statics, and
 * Console.SetError changes standard error for the whole process, so every test shares them.
 */
using System;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Xunit;

namespace SilverlightApplication9.Tests
{
    // One class, so that the tests, which share the host's statics, run one at a time.
    public class AppTests
    {
        /// <summary>
        /// Application.Run raises Startup and then drains the dispatcher queue, so work deferred
        /// with BeginInvoke has run before the page is returned.
        /// </summary>
        static MainPage Start()
        {
            App app = new App();
            app.Start();
            return (MainPage)app.RootVisual;
        }

        [Fact]
        public void StartShowsTheSampleUsersOnTheLeftAndNoneOnTheRight()
        {
            MainPage page = Start();
            User[] users = ((RadGridView)page.FindName("GrdDragEntidades")).ItemsSource.Cast<User>().ToArray();

            Assert.Equal(Enumerable.Range(0, 10), users.Select(user => user.Id));
            Assert.Equal(("User 3", false, true), (users[3].UserName, users[3].Active, users[3].Approved));
            Assert.Equal(("User 4", true, false), (users[4].UserName, users[4].Active, users[4].Approved));
            Assert.Empty(((RadGridView)page.FindName("GrdConvocados")).ItemsSource);
        }

        [Fact]
        public void DragMovesTheSelectedUsersOnlyOntoTheRightGrid()
        {
            MainPage page = Start();
            RadGridView left = (RadGridView)page.FindName("GrdDragEntidades");
            RadGridView right = (RadGridView)page.FindName("GrdConvocados");
            User[] users = left.ItemsSource.Cast<User>().ToArray();
            left.SelectedItems.Add(users[3]);
            left.SelectedItems.Add(users[1]);

            // A drop back onto the left grid must change nothing: ten users stay on the left and
            // the right grid stays empty.
            RadDragAndDropManager.DoDragDrop(left, left);
            Assert.Equal(10, left.ItemsSource.Cast<User>().Count());
            Assert.Empty(right.ItemsSource);

            TreeListViewDragCue cue = (TreeListViewDragCue)RadDragAndDropManager.DoDragDrop(left, right).DragCue;
            // The right grid keeps selection order, users[3] before users[1], which is also why
            // the cue reads "User 3, User 1".
            Assert.Equal(new[] { users[3], users[1] }, right.ItemsSource.Cast<User>());
            Assert.Empty(left.ItemsSource.Cast<User>().Intersect(right.ItemsSource.Cast<User>()));
            Assert.Equal("User 3, User 1", cue.ToString());
            Assert.True(cue.IsDropPossible);
        }

        [Fact]
        public void UnhandledErrorIsReportedToThePage()
        {
            App app = new App();
            StringWriter error = new StringWriter();
            // HtmlWindow.Eval writes to standard error, so capturing it shows the script the
            // application sends to the page.
            Console.SetError(error);

            app.Run(() => throw new InvalidOperationException("with \"x\" and\r\n"));

            // The message's double quotes arrive as single quotes and its trailing carriage return
            // and line feed as an escaped \n.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application with 'x' and\\n", error.ToString());
        }
    }
}
