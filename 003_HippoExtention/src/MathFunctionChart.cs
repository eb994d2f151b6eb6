/*
 * Declares a public class whose only member is an empty parameterless constructor, so it holds no
 * state.
 */
namespace Hippo.Extention
{
    public class MathFunctionChart
    { 
        public MathFunctionChart()
        { }

    }
}
