/*
 * A plain class, not derived from Command, with no fields and no attribute.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	public class Rewards
	{
		public Rewards()
		{
		}
	}
}
