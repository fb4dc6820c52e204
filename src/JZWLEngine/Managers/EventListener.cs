// Own code (the maker's missing framework): the plain event handler, given the dispatched arguments.
namespace JZWLEngine.Managers
{
	public delegate void EventListener(params object[] args);
}
