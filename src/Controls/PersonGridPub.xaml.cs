using System.Windows;
using System.Windows.Controls;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for PersonGridPub.xaml
    /// </summary>
    public partial class PersonGridPub : UserControl
    {
        public PersonGridPub()
        {
            InitializeComponent();
        }
    }
}
