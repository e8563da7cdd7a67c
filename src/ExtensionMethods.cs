/*
 * Adds a Refresh extension that synchronously runs an empty delegate at Render priority on the
 * element's dispatcher, so queued rendering gets processed first.
 */
using System.Windows;
using System.Windows.Threading;
using System;

namespace MWLS_PC
{

    public static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate () { };

        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
