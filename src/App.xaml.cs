/*
 * Bootstraps the Silverlight application. The constructor hooks the startup, exit and
 * unhandled-exception events and puts the Telerik drag-and-drop manager in automatic mode before
 * the XAML is loaded. Startup shows MainPage as the root visual. When no debugger is attached, an
 * unhandled exception is marked handled and is then thrown again as a JavaScript Error in the host
 * page.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;
using Telerik.Windows.Controls.DragDrop;

namespace SilverlightApplication9
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;
            RadDragAndDropManager.ExecutionMode = DragExecutionMode.Automatic;
            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual =new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {


            // With a debugger attached, the exception is left unhandled so the debugger still sees
            // it.
            if (!Debugger.IsAttached)
            {
                e.Handled = true;
                // The report runs later on the UI dispatcher, after this handler has returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF pairs become a literal \n, so the
                // text can sit inside the double-quoted script string below without ending it
                // early.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

                // Any failure while building or evaluating the script is swallowed by the empty
                // catch.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }

    }
}
