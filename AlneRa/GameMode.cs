/*
 * Lists the three modes ConnectionManager tracks and switches the simulator between.
 */
namespace AlneRa
{
    public enum GameMode
    {
        Playing,
        MissionEditing,
        MissionTesting
    }
}
