/*
 * Empty serializable base class for saved data containers such as options.
 */
namespace TalnoNo
{
    using System;

    [Serializable]
    public class DataFormat
    {
        public DataFormat()
        {

        }
    }
}
