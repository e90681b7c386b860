/*
 * Activation modes numbered from 1 to 8, so the default value 0 matches no named member.
 */
namespace garteNex.Enums
{
    public enum MpdActivationType
    {
        Switched = 1,
        Go_To_Level = 2,
        Go_To_Level_Ovveride = 3,
        Go_To_Level_Timer = 4,
        Step_Up = 5,
        Raise = 6,
        Step_Down = 7,
        Lower = 8
    }
}
