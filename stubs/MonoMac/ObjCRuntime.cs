// Stand-in for MonoMac (classic API): MonoMac.ObjCRuntime, and the namespaces the program imports without using.
namespace MonoMac.ObjCRuntime
{
    public class Selector
    {
        public Selector(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace MonoMac.CoreGraphics { internal static class Namespace { } }

namespace MonoMac.CoreFoundation { internal static class Namespace { } }

namespace MonoMac.Security { internal static class Namespace { } }
