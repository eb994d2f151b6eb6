/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace Hippo.Utility
{
	public class ErrorReport
	{
		public ErrorReport()
		{
		}
	}
}
