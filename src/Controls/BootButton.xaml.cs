/*
 * Disconnects the networked contestant bound to the clicked button. The PersonsData comes from the
 * button's DataContext, and a contestant without a network user is left alone.
 */
using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Controls
{
    public partial class BootButton : UserControl
    {
        public BootButton()
        {
            InitializeComponent();
            BtnBoot.Click += BtnBoot_Click;
        }

        void BtnBoot_Click(object sender, RoutedEventArgs e)
        {
            // The as-cast gives null when the button is bound to something other than PersonsData,
            // and the check below then makes the click do nothing.
            PersonsData person = ((Button)sender).DataContext as PersonsData;
            if (person != null && person.mNetworkUser != null)
            {
                person.mNetworkUser.Disconnect();
            }
        }

        private void Boot_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
