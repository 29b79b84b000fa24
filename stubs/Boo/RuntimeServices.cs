// Stand-in for Boo.Lang (the UnityScript runtime): the one helper the converted scripts call; its namespace also makes `using Boo.Lang;` resolve.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}
	}
}
