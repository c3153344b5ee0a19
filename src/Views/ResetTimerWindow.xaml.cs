namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Asks whether the round clock should be reset to the time typed in; OK returns true. It is
    /// the confirmation window as it is, under the name its caller uses.
    /// </summary>
    public class ResetTimerWindow : ConfirmWindow
    {
        public ResetTimerWindow(string message) : base(message)
        {
            Title = "Reset Timer";
        }
    }
}
