/*
 * Returns unit texts for current, power and voltage, each taken from Misc.UnitStrWithTag for that
 * unit type. The safe-limit and forced-termination getters call the value getters. All three
 * groups therefore give the same text for a quantity, and a change to a value getter changes the
 * other two.
 */
namespace PridaLix
{
    /// <summary>
    /// Unit texts for the GB test project sheet, from the editor's display units
    /// (Misc.UnitStrWithTag), and the two quantities chosen for its forced termination.
    /// </summary>
    public static class BuildTestVarLib
    {
        /// <summary>
        /// These are public shared state. No method here reads or writes them.
        /// </summary>
        public static int _iValue1ForForceTerminate;
        public static int _iValue2ForForceTerminate;

        public static string Get_DimValForCur()
        {
            return Misc.UnitStrWithTag(EnumUnitType.eUnit_Curr);
        }

        public static string Get_DimValForPower()
        {
            return Misc.UnitStrWithTag(EnumUnitType.eUnit_Power);
        }

        public static string Get_DimValForVoltage()
        {
            return Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
        }

        /// <summary>
        /// This group and the forced-termination group below forward to the value getters rather
        /// than asking Misc directly.
        /// </summary>
        public static string Get_DimSafeLimitForCur()
        {
            return Get_DimValForCur();
        }

        public static string Get_DimSafeLimitForPower()
        {
            return Get_DimValForPower();
        }

        public static string Get_DimSafeLimitForVoltage()
        {
            return Get_DimValForVoltage();
        }

        public static string Get_DimForceTerminateForCur()
        {
            return Get_DimValForCur();
        }

        public static string Get_DimForceTerminateForPower()
        {
            return Get_DimValForPower();
        }

        public static string Get_DimForceTerminateForVoltage()
        {
            return Get_DimValForVoltage();
        }
    }
}
