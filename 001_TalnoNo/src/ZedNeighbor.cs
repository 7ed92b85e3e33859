/*
 * Pairs a territory index with a population count, both stored unchanged in public fields by the
 * constructor.
 */
namespace TalnoNo
{
    class ZedNeighbor
    {
        #region Properties

        public int territoryIndex;

        public int population;

        #endregion


        #region Constructor

        public ZedNeighbor(int index, int pop)
        {
            territoryIndex = index;
            population = pop;
        }

        #endregion
    }
}
