// Stand-in for MS Project's object model (Microsoft.Office.Interop.MSProject): only the members
// the add-in calls, with MS Project's own names and numeric values. Not Microsoft's interop assembly.
namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// The task fields a plan's table may show: the fixed ones the sample plans use and the custom
    /// Text, Number and Flag fields.
    /// </summary>
    public enum PjField
    {
        /// <summary>
        /// Only these task fields are defined here, while MS Project's PjField has hundreds more.
        /// </summary>
        pjTaskName = 188743694,
        pjTaskDuration = 188743709,
        pjTaskStart = 188743715,
        pjTaskFinish = 188743716,
        pjTaskText1 = 188743731,
        pjTaskText2 = 188743734,
        pjTaskText3 = 188743737,
        pjTaskText4 = 188743740,
        pjTaskText5 = 188743743,
        pjTaskText6 = 188743746,
        pjTaskText7 = 188743747,
        pjTaskText8 = 188743748,
        pjTaskText9 = 188743749,
        pjTaskText10 = 188743750,
        pjTaskText11 = 188743997,
        pjTaskText12 = 188743998,
        pjTaskText13 = 188743999,
        pjTaskText14 = 188744000,
        pjTaskText15 = 188744001,
        pjTaskText16 = 188744002,
        pjTaskText17 = 188744003,
        pjTaskText18 = 188744004,
        pjTaskText19 = 188744005,
        pjTaskText20 = 188744006,
        pjTaskText21 = 188744007,
        pjTaskText22 = 188744008,
        pjTaskText23 = 188744009,
        pjTaskText24 = 188744010,
        pjTaskText25 = 188744011,
        pjTaskText26 = 188744012,
        pjTaskText27 = 188744013,
        pjTaskText28 = 188744014,
        pjTaskText29 = 188744015,
        pjTaskText30 = 188744016,
        pjTaskNumber1 = 188743767,
        pjTaskNumber2 = 188743768,
        pjTaskNumber3 = 188743769,
        pjTaskNumber4 = 188743770,
        pjTaskNumber5 = 188743771,
        pjTaskNumber6 = 188743982,
        pjTaskNumber7 = 188743983,
        pjTaskNumber8 = 188743984,
        pjTaskNumber9 = 188743985,
        pjTaskNumber10 = 188743986,
        pjTaskNumber11 = 188743987,
        pjTaskNumber12 = 188743988,
        pjTaskNumber13 = 188743989,
        pjTaskNumber14 = 188743990,
        pjTaskNumber15 = 188743991,
        pjTaskNumber16 = 188743992,
        pjTaskNumber17 = 188743993,
        pjTaskNumber18 = 188743994,
        pjTaskNumber19 = 188743995,
        pjTaskNumber20 = 188743996,
        pjTaskFlag1 = 188743752,
        pjTaskFlag2 = 188743753,
        pjTaskFlag3 = 188743754,
        pjTaskFlag4 = 188743755,
        pjTaskFlag5 = 188743756,
        pjTaskFlag6 = 188743757,
        pjTaskFlag7 = 188743758,
        pjTaskFlag8 = 188743759,
        pjTaskFlag9 = 188743760,
        pjTaskFlag10 = 188743761,
        pjTaskFlag11 = 188743972,
        pjTaskFlag12 = 188743973,
        pjTaskFlag13 = 188743974,
        pjTaskFlag14 = 188743975,
        pjTaskFlag15 = 188743976,
        pjTaskFlag16 = 188743977,
        pjTaskFlag17 = 188743978,
        pjTaskFlag18 = 188743979,
        pjTaskFlag19 = 188743980,
        pjTaskFlag20 = 188743981
    }

    public enum PjConstraintType
    {
        pjASAP = 0,
        pjALAP = 1,
        pjMSO = 2,
        pjMFO = 3,
        pjSNET = 4,
        pjSNLT = 5,
        pjFNET = 6,
        pjFNLT = 7,
    }

    public enum PjTaskLinkType
    {
        pjFinishToFinish = 0,
        pjFinishToStart = 1,
        pjStartToFinish = 2,
        pjStartToStart = 3,
    }

    public enum PjResourceTypes
    {
        pjResourceTypeWork = 0,
        pjResourceTypeMaterial = 1,
        pjResourceTypeCost = 2,
    }

    public enum PjTaskTimescaledData
    {
        /// <summary>
        /// Only work is defined here, while MS Project also has cost and other timescaled task
        /// data.
        /// </summary>
        pjTaskTimescaledWork = 0,
    }

    public enum PjTimescaleUnit
    {
        /// <summary>
        /// Only days is defined here, while MS Project's timescale units run from years down to
        /// minutes.
        /// </summary>
        pjTimescaleDays = 4,
    }

    public enum PjPoolOpen
    {
        /// <summary>
        /// Only the prompt option is defined here, while MS Project has other pool-opening options.
        /// </summary>
        pjPromptPool = 0,
    }
}
