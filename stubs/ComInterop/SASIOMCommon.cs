// Stand-in for the server's client library SASIOMCommon: the session control interface that
// Workspace_1_1Class implements. Nothing in the parts calls a member of it.
namespace SASIOMCommon
{
	public interface ISessionControl
	{
	}
}
