/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
namespace AssemblyCSharp
{
	public class DialogPhase
	{
		public DialogPhase ()
		{
		}
	}
}
