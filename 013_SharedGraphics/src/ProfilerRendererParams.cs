/*
 * Plain property bag with no logic or defaults beyond the language's: metrics, two offsets, a
 * depth limit and a by-depth flag.
 */
namespace Shared.Graphics
{
	public class ProfilerRendererParams
	{
		public ProfilerRendererParams()
		{

		}

		public ProfilerMetrics Metrics
		{
			get;
			set;
		}

		public float XOffset
		{
			get;
			set;
		}

		public float YOffset
		{
			get;
			set;
		}

		public int MaxDepthLevel
		{
			get;
			set;
		}

        public bool ShowProfilerByDepth
        {
            get;
            set;
        }
	}
}
