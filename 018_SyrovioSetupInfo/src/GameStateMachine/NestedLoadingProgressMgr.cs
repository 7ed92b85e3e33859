namespace Shared.GameStateMachine
{
    /// <summary>
    /// Loading progress that can be split into nested ranges: a child made with StartRange(parent,
    /// from, to) reports 0..100 of its own, which moves the parent from 'from' to 'to'. The statics
    /// accept a null manager (nothing is reported then).
    /// </summary>
    public class NestedLoadingProgressMgr : ILoadingProgressMgr
    {
        private readonly ILoadingProgressMgr parent;
        private readonly float rangeStart;
        private readonly float rangeEnd;
        private float percentage = 0.0f;

        /// <summary>
        /// A root manager, going from 0 to 100.
        /// </summary>
        public NestedLoadingProgressMgr()
            : this(null, 0.0f, 100.0f)
        {
        }

        private NestedLoadingProgressMgr(ILoadingProgressMgr parent, float rangeStart, float rangeEnd)
        {
            this.parent = parent;
            this.rangeStart = rangeStart;
            this.rangeEnd = rangeEnd;
        }

        public float FinishPercentage
        {
            get { return percentage; }
        }

        /// <summary>
        /// A child whose 0..100 maps to from..to of the parent; null if the parent is null.
        /// </summary>
        public static ILoadingProgressMgr StartRange(ILoadingProgressMgr parent, float from, float to)
        {
            if (parent == null)
                return null;

            ReportPercentage(parent, from);
            return new NestedLoadingProgressMgr(parent, from, to);
        }

        public static void ReportPercentage(ILoadingProgressMgr mgr, float percentage)
        {
            NestedLoadingProgressMgr nested = mgr as NestedLoadingProgressMgr;
            if (nested != null)
                nested.Report(percentage);
        }

        private void Report(float value)
        {
            percentage = System.Math.Max(0.0f, System.Math.Min(100.0f, value));
            ReportPercentage(parent, rangeStart + (rangeEnd - rangeStart) * percentage / 100.0f);
        }
    }
}
