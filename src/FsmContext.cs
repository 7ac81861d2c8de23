/*
 * Bundles four public mutable fields with no logic: a flag, two integers and a Lexer.
 */
namespace evrilix.Reporting
{
	internal class FsmContext
	{
		public bool Return;
		public int NextState;
		public Lexer L;
		public int StateStack;
	}
}
