// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the project only imports the namespace,
// so an empty type lets that import compile.
namespace Facebook.Unity
{
	public static class FB
	{
	}
}
