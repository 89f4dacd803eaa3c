// Stand-in for the ORM runtime, which cannot be had here.
namespace Telerik.OpenAccess.Util
{
    public interface IObjectScopeProvider
    {
    }
}
