// Stand-in for plugin namespaces the scripts only name in using directives (the store, a maths
// library and a REST library); nothing in them is called.
namespace Soomla.Store
{
	public static class StoreInfo { }
}

namespace Unitilities.Math
{
	public static class MathNamespace { }
}

namespace Rest
{
	public static class RestNamespace { }
}
