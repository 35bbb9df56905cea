// Stand-in for the CnControls touch-controls package: the game only imports its namespace and calls nothing in it.
namespace CnControls
{
	public static class CnInputManager
	{
	}
}
