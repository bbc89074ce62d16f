/*
 * Defines comparison kinds, each pinned to an explicit integer from 1 to 14, so casting between
 * OperType and int always gives these fixed numbers.
 */
namespace disk_DBUtility
{
    public enum OperType
    {
        /// <summary>
        /// No member has the value 0, so default(OperType) matches none of the named members.
        /// </summary>
        Equals = 1,
        NotEquals = 2,
        Contains = 3,
        /// <summary>
        /// >
        /// </summary>
        GreaterThan = 4,
        /// <summary>
        /// <
        /// </summary>
        LessThan = 5,
        NotContains = 6,
        StartContains = 7,
        EndContains = 8,
        NotStartContains = 9,
        NotEndContains = 10,
        isNull = 11,
        isNotNull = 12,
        /// <summary>
        /// >=
        /// </summary>
        GreaterThanAndEquals = 13,
        /// <summary>
        /// <=
        /// </summary>
        LessThanAndEquals = 14
    }
}
