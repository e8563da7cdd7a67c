// Stand-in for the outside exception viewer window, which no package registry serves.
// It shows the message and the exception's full text so that App's handler shows the real error.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Exceptions.Viewer
{
    public class ExceptionViewer : Window
    {
        public ExceptionViewer(string message, Exception e)
        {
            Title = message;
            Width = 700;
            Height = 450;
            Content = new TextBox
            {
                Text = message + Environment.NewLine + Environment.NewLine + e.ToString(),
                IsReadOnly = true,
                TextWrapping = TextWrapping.Wrap,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto
            };
        }
    }
}
