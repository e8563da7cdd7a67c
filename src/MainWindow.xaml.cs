/*
 * Logs changes from four channel controls to a diagnostics window and, on load, opens a connection
 * window that lists the serial ports it finds. One DiagWindow is created in the constructor and
 * reused: channel events append lines to its third output box, and the diagnostics button shows
 * and focuses that same instance.
 */
using System;
using System.Windows;
using System.IO.Ports;

namespace MWLS_PC
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        DiagWindow diag;

        public MainWindow()
        {
            InitializeComponent();
            diag = new DiagWindow();
            UserControl1[] channels = { Channel1, Channel2, Channel3, Channel4 };
            for (int i = 0; i < channels.Length; i++)
            {
                // Declaring name inside the loop gives each lambda its own label, so for i = 2 the
                // label is "Channel 3: ".
                string name = "Channel " + (i + 1) + ": ";
                channels[i].ValueChanged += value => diaglog(name + value + "%");
                channels[i].OnOffChanged += value => diaglog(name + (value ? "ON" : "OFF"));
            }
        }

        private void diaglog(string line)
        {
            diag.textBoxOutput3.AppendText(line + Environment.NewLine);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Connect_Window comms = new Connect_Window();
            comms.Show();
            string[] ports = SerialPort.GetPortNames();
            if (ports.Length > 0)
            {
                comms.setcomm = "COM ports: " + string.Join(", ", ports);
            }
            else
            {
                comms.setcomm = "No COM port found";
            }
        }

        private void buttonDiag_Click(object sender, RoutedEventArgs e)
        {
            diag.Show();
            diag.Activate();
        }
    }
}
