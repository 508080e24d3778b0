/*
 * String constants naming the punch activity kinds Work, Meal, Break and Transfer.
 */
namespace BrideLor
{
    public class PunchActivityTypes
    {
        public const string Work = "Work";
        public const string Meal = "Meal";
        public const string Break = "Break";
        public const string Transfer = "Transfer";
    }
}
