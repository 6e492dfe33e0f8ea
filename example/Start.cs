#:project ../src/SilverlightApplication9.csproj
// Does the plug-in's part: creates App, starts it, drags the users whose ids are given from the left
// grid onto the right one, and prints what the page then shows.
using SilverlightApplication9;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

App app = new App();
app.Start();
MainPage page = (MainPage)app.RootVisual;
RadGridView left = (RadGridView)page.FindName("GrdDragEntidades");
RadGridView right = (RadGridView)page.FindName("GrdConvocados");
if (args.Length > 0)
{
    left.SelectedItems.AddRange(left.ItemsSource.Cast<User>().Where(user => args.Contains(user.Id.ToString())));
    app.Run(() =>
    {
        TreeListViewDragCue cue = (TreeListViewDragCue)RadDragAndDropManager.DoDragDrop(left, right).DragCue;
        Console.WriteLine("Cue: " + cue + "; drop possible: " + cue.IsDropPossible);
    });
}
Print("Left grid", left);
Print("Right grid", right);

static void Print(string title, RadGridView grid)
{
    Console.WriteLine(title + ":");
    foreach (User user in grid.ItemsSource)
    {
        Console.WriteLine($"  {user.Id}  {user.UserName}  last login {user.LastLoginDate:yyyy-MM-dd}  active {user.Active}  approved {user.Approved}");
    }
}
