/*
 * Backs a diagnostics window with two output text boxes: textBoxOutput3 can be cleared or saved as
 * a file chosen in a save dialog, while textBoxOutput can only be cleared.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;   
using System.IO;
using System.ComponentModel;

namespace MWLS_PC
{
    /// <summary>
    /// Interaction logic for DiagWindow.xaml
    /// </summary>
    public partial class DiagWindow : Window
    {
        public DiagWindow()
        {
            InitializeComponent();
        }

        #region GENERAL CONTROL LOGIC


        private void buttonClr_Click(object sender, RoutedEventArgs e) {
            textBoxOutput3.Clear();
        }

        private void button_Click(object sender, RoutedEventArgs e) {
            string output = textBoxOutput3.Text;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Text Files(*.txt)|*.txt|All(*.*)|*";
            // ShowDialog returns a nullable bool, so comparing it with true writes the file only
            // when the user confirms, and not when the dialog is cancelled.
            if (saveFileDialog.ShowDialog() == true)
                File.WriteAllText(saveFileDialog.FileName, output);
        }

        private void buttonClr2_Click(object sender, RoutedEventArgs e) {
            textBoxOutput.Clear();
        }

        private void Window_Closing(object sender, CancelEventArgs e) {
            // Hidden rather than closed, so it can be shown again with its text kept.
            e.Cancel = true;
            Hide();
        }
        #endregion
    }
}
