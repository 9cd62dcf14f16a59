namespace FuzzyString
{
    /// <summary>
    /// Defines the comparison options for the different algorithms provided through FuzzyString.
    /// </summary>
    public enum FuzzyStringComparisonOptions
    {
        /// <summary>
        /// Represents the HammingDistance algorithm provided through FuzzyString.
        /// </summary>
        UseHammingDistance,

        /// <summary>
        /// Represents the JaccardDistance algorithm provided through FuzzyString.
        /// </summary>
        UseJaccardDistance,

        /// <summary>
        /// Represents the JaroDistance algorithm provided through FuzzyString.
        /// </summary>
        UseJaroDistance,

        /// <summary>
        /// Represents the JaroWinkler algorithm provided through FuzzyString.
        /// </summary>
        UseJaroWinklerDistance,

        /// <summary>
        /// Represents the LevenshteinDistance algorithm provided through FuzzyString.
        /// </summary>
        UseLevenshteinDistance,

        /// <summary>
        /// Represents the LongestCommonSubsequence algorithm provided through FuzzyString.
        /// </summary>
        UseLongestCommonSubsequence,

        /// <summary>
        /// Represents the LongestCommonSubstring algorithm provided through FuzzyString.
        /// </summary>
        UseLongestCommonSubstring,

        /// <summary>
        /// Represents the NormalizedLevenshteinDistance algorithm provided through FuzzyString.
        /// </summary>
        UseNormalizedLevenshteinDistance,

        /// <summary>
        /// Represents the OverlapCoefficient algorithm provided through FuzzyString.
        /// </summary>
        UseOverlapCoefficient,

        /// <summary>
        /// Represents the RatcliffObershelpSimilarity algorithm provided through FuzzyString.
        /// </summary>
        UseRatcliffObershelpSimilarity,

        /// <summary>
        /// Represents the SorensenDiceDistance algorithm provided through FuzzyString.
        /// </summary>
        UseSorensenDiceDistance,

        /// <summary>
        /// Represents the TanimotoCoefficient algorithm provided through FuzzyString.
        /// </summary>
        UseTanimotoCoefficient,

        /// <summary>
        /// Represents case-sensitive string comparison.
        /// </summary>
        CaseSensitive
    }
}
