using System;
using System.Linq;
using System.Text;

namespace Shared.Utils
{
    public class StringUtils
    {
        public static bool AtoI(string str, out int value)
        {
            bool success = int.TryParse(str, out value);
            return success;
        }

        /// <summary>
        /// Converts the integer into a string and appends it in a string builder to avoid
        /// allocating strings
        /// </summary>
        /// <param name="stringBuilder"></param>
        /// <param name="value"></param>
        public static void AppendInt(ref StringBuilder stringBuilder, int value)
        {
            // Math.Abs throws on int.MinValue, so that input is not supported.
            bool isNegative = value < 0;

            // Figure out what power of 10 we're on the ones digit of.
            int numPowersOf10 = 0;
            int tempValue = Math.Abs(value);
            int valueMask = 1;
            while (tempValue > 0)
            {
                numPowersOf10++;
                tempValue /= 10;
                valueMask *= 10;
            }
            // After the loop the mask is one power too high; for 352 it reaches 1000 and this
            // brings it back to 100.
            valueMask /= 10;

            // Zero has no digits in the counting loop, so it is written separately.
            if (value == 0)
            {
                stringBuilder.Append('0');
            }
            else
            {
                if (isNegative)
                {
                    // Negative integer
                    stringBuilder.Append('-');
                }

                // Loop through getting the digits out, going from left to right
                int tempAbsValue = Math.Abs(value);
                for (int pow = 0; pow < numPowersOf10; pow++)
                {
                    // Each pass takes the leading digit and removes it: 352 gives 3, then 5, then
                    // 2.
                    int curValue = tempAbsValue / valueMask;
                    System.Diagnostics.Debug.Assert((curValue >= 0) && (curValue < 10));
                    char curChar = (char)('0' + curValue);
                    stringBuilder.Append(curChar);
                    tempAbsValue -= valueMask * curValue;
                    valueMask /= 10;
                }
            }
        }
    }
}
