using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.Resources;


namespace MWLS_PC
{
    /// <summary>
    /// Interaction logic for Connect_Window.xaml
    /// </summary>
    public partial class Connect_Window
    {
        public Connect_Window()
        {
            InitializeComponent();
            // Only the status label is shown. The port list and Connect button start hidden.
            comboBoxComm.Visibility = Visibility.Hidden;
            buttonConnect.Visibility = Visibility.Hidden;
        }
        
        public string setcomm
        {
            // Throws if Content was ever set to null.
            get { return CommLabel.Content.ToString(); }
            set {
                CommLabel.Content = value;
                CommLabel.Refresh();// call refresh to ensure immediate visibility
            }
        }
                
        private void Comms_Loaded(object sender, RoutedEventArgs e) {
           
        }

        // Show comm port options
        private void ShowCommPortOptions() {
            // actually nothing needed here       
        }

        private void buttonConnect_Click(object sender, RoutedEventArgs e) {

        }
    }
}
