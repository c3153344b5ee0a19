namespace QuizBowlMatch.Model
{
    public delegate void OnUpdate();
}
