/*
 * Publishes the number of connected player devices to the window that lists them. The listener
 * thread sets NumConnected after each new connection, once an instance exists; the constructor
 * makes the newest instance reachable through gConnViewModel.
 */
using System.ComponentModel;

namespace QuizBowlMatch.ViewModel
{
    class ConnViewModel : INotifyPropertyChanged
    {
        public static ConnViewModel gConnViewModel;

        private int mNumConnected;

        public event PropertyChangedEventHandler PropertyChanged;

        public ConnViewModel()
        {
            gConnViewModel = this;
        }

        public int NumConnected
        {
            get { return mNumConnected; }
            set
            {
                if (mNumConnected == value)
                    return;
                mNumConnected = value;
                OnPropertyChanged("NumConnected");
            }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
