/*
 * Integer constraint-type codes that UploadManager compares against a task's ConstraintType.
 * Values outside 2 to 7 have no constant here.
 */
namespace MSProjectCore
{
    public class ConstraintTypes
    {
        //доступные типы ограничения
        public const int MustStartOn = 2;
        public const int MustFinishOn = 3;
        public const int StartNoEarlerThan = 4;
        public const int StartNoLaterThen = 5;
        public const int FinishNoEarlerThen = 6;
        public const int FinishNoLaterThen = 7;
    }
}
