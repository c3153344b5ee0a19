using System.Windows;

namespace QuizBowlMatch
{
    /// <summary>
    /// Starts the program with the operator window; closing it ends the program.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
