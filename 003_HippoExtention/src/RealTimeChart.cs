/*
 * Declares a class without an access modifier, so it is internal to its assembly; its only member
 * is an empty constructor.
 */
using System.Xml.Serialization;
using Hippo.Charts;

namespace Hippo.Extention
{
    class RealTimeChart
    {
        public RealTimeChart()
        { }
    }
}
