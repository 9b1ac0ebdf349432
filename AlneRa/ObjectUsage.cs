/*
 * Names the usage categories an object can have.
 */
namespace AlneRa
{
    public enum ObjectUsage
    {
        /// <summary>
        /// Value zero, so it is the default for unset fields.
        /// </summary>
        Any,
        Scenery,
        Mission,
        Vegetation,
        ProceduralBuilding,
        SimObject,
        Animated,
    }
}
