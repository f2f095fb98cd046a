// Stand-in for the FullSerializer library (not its code): DrawLine.cs names the namespace and calls nothing in it.
namespace FullSerializer { }
