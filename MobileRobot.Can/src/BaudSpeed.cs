/*
 * Lists the bus speeds the adapter supports and tags each one with a display name and four timing
 * strings through a field attribute. Code that needs a speed's timings can read the
 * BaudSpeedAttribute from the enum field by reflection and take its Timings array.
 */
namespace MobileRobot.Can
{
    /******************************************************************************************************************************
    ******************************************************************************************************************************/
    /** BaudSpeed 
    *******************************************************************************************************************************/
    public enum BaudSpeed
    {
        /// <summary>
        /// Members carry no explicit values, so they are numbered from 0 in declaration order:
        /// Baud_10 is 0, Baud_500 is 8 and Baud_1000 is 10. Reordering or inserting rows changes
        /// these numbers.
        /// </summary>
        [BaudSpeedAttribute("10 Baud", "49-0-5-7", "49-0-7-5", "49-2-7-3", "49-4-7-1")] Baud_10,
        [BaudSpeedAttribute("20 Baud", "24-0-5-7", "24-0-7-5", "24-2-7-3", "24-4-7-1")] Baud_20,
        [BaudSpeedAttribute("33 Baud", "14-0-5-7", "14-0-7-5", "14-2-7-3", "14-4-7-1")] Baud_33,
        [BaudSpeedAttribute("50 Baud", "9-0-5-7",   "9-0-7-5",  "9-2-7-3",  "9-4-7-1")] Baud_50,
        [BaudSpeedAttribute("83 Baud", "5-0-5-7",   "5-0-7-5",  "5-2-7-3",  "5-4-7-1")] Baud_83,
        [BaudSpeedAttribute("100 Baud", "4-0-5-7",  "4-0-7-5",  "4-2-7-3",  "4-4-7-1")] Baud_100,
        [BaudSpeedAttribute("125 Baud", "3-0-5-7",  "3-0-7-5",  "3-2-7-3",  "3-4-7-1")] Baud_125,
        [BaudSpeedAttribute("250 Baud", "1-0-5-7",  "1-0-7-5",  "1-2-7-3",  "1-4-7-1")] Baud_250,
        [BaudSpeedAttribute("500 Baud","0-0-5-7",   "0-0-7-5",  "0-2-7-3",  "0-4-7-1")] Baud_500,
        [BaudSpeedAttribute("800 Baud","0-0-2-4",   "0-0-3-3",  "0-0-4-2",  "0-4-1-1")] Baud_800,
        [BaudSpeedAttribute("1000 Baud","0-0-1-3",  "0-0-2-2",  "0-0-3-1",  "0-3-1-0")] Baud_1000,
    }

    /******************************************************************************************************************************
    ******************************************************************************************************************************/
    /** BaudSpeedAttribute: the speed's name and four bit timings of the adapter, such as "3-0-5-7"
    *******************************************************************************************************************************/
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class BaudSpeedAttribute : System.Attribute
    {
        /// <summary>
        /// Always holds exactly four entries, filled once by the constructor and never replaced
        /// afterwards.
        /// </summary>
        private string[] _timings;

        public string[] Timings
        {
            get { return _timings; }
        }

        /// <summary>
        /// Each use on a field must pass a name and exactly four timing strings, because no other
        /// constructor exists.
        /// </summary>
        public BaudSpeedAttribute(string name, string timing1, string timing2, string timing3, string timing4)
        {
            // The array keeps the argument order, so Timings[1] of Baud_125 is "3-0-7-5" and
            // Timings[3] is "3-4-7-1".
            _timings = new string[] { timing1, timing2, timing3, timing4 };
        }
    }
}
