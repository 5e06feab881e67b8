namespace Dorrevia.Framework
{
    public class ActiveAlarms
    {
        /// <summary>
        /// Starts null. Whoever fills it must allocate the five-register array.
        /// </summary>
        public int[] registerValue;         //data holder for 5 registers
    }
}
