namespace FuzzyString
{
    /// <summary>
    /// Defines the comparison tolerances provided through FuzzyString.
    /// </summary>
    public enum FuzzyStringComparisonTolerance
    {
        /// <summary>
        /// Represents a strong comparison tolerance requiring FuzzyString.Equals to report a similarity greater than .85.
        /// </summary>
        Strong,

        /// <summary>
        /// Represents the normal comparison tolerance requiring FuzzyString.Equals to report a similarity greater than .7
        /// </summary>
        Normal,

        /// <summary>
        /// Represents a weak comparison tolerance requiring FuzzyString.Equals to report a simularity greater than .55
        /// </summary>
        Weak,

        /// <summary>
        /// Represents a manual comparison tolerance explicitly defined using one of the overloads of FuzzyString.Equals
        /// </summary>
        Manual
    }
}
