/*
 * Names five person states; their values run 0 to 4.
 */
namespace QuizBowlMatch.Model
{
    public enum PERSON_STATE
    {
        PS_NONE,
        PS_WAITING,
        PS_CONFIRMING,
        PS_READY,
        PS_ABSENT
    }
}
