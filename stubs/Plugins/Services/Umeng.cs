// Stand-in for the Umeng analytics SDK: GA is its analytics entry; no call of it is made, so it
// records nothing.
namespace Umeng
{
	public static class GA
	{
	}
}
