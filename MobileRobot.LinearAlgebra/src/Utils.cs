/*
 * Provides small shared helpers: cyclic array indexing used by the polygon code, a '.'-decimal
 * number format for ToString, and an angle reduction.
 */
using System;
using System.Globalization;

namespace MobileRobot.LinearAlgebra
{
    public class Utils
    {
       /// <summary>
       /// Wraps an index by at most one length in either direction: i = 2, length 3, offset 1 gives
       /// 0, and i = 0, offset −1 gives 2. Offsets with magnitude of length or more are not fully
       /// wrapped.
       /// </summary>
       public static int ArrayOffset(int i, int length, int offset)
       {
           int tmp;

           if (offset == 0)
               return i;
           if (offset > 0)
           {
               // Positive offset
               tmp = i + offset;
               return (tmp >= length) ? tmp - length : tmp;
           }
           if (offset < 0)
           {
               // Negative offset
               tmp = i + offset;
               return (tmp < 0) ? tmp + length : tmp;
           }
           return 0;
       }

        /// <summary>
        /// A new NumberFormatInfo on each call.
        /// </summary>
        public static NumberFormatInfo NumberProvider
        {
            get
            {

                NumberFormatInfo nf = new NumberFormatInfo();
                nf.NumberDecimalSeparator = ".";
                return nf;
            }
        }

        /// <summary>
        /// Only reduces angles whose magnitude exceeds 2π; truncation keeps the sign, so 7 becomes
        /// about 0.717 and −7 becomes about −0.717.
        /// </summary>
        public static double UpdateAngle(double angle)
        {
            if (Math.Abs(angle) > 2.0 * Math.PI)
            {
                int s = (int)(angle / (2.0 * Math.PI));
                return angle - (2.0 * Math.PI * s);
            }
            return angle; 
        }
    }
}
