/*
 * Sends any exception left unhandled on the UI dispatcher to a modal viewer dialog, then ends the
 * application once that dialog closes.
 */
using System;
using System.Windows;

namespace MWLS_PC
{
    public partial class App : Application
    {
        private App()
        {
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking it handled stops WPF's default crash, so the viewer can show; the Shutdown
            // call below still ends the app.
            e.Handled = true;
            Exceptions.Viewer.ExceptionViewer viewer = new Exceptions.Viewer.ExceptionViewer("An Exception error occurred in the application." , e.Exception);

            viewer.ShowDialog();
            Application.Current.Shutdown();
        }
    }
}
