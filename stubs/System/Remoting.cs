// Stand-in for the .NET Framework namespace System.Runtime.Remoting.Messaging (not the real library): the game only names it in a using.
namespace System.Runtime.Remoting.Messaging
{
    internal static class Placeholder { }
}
